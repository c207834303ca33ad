// Stand-in for Unity's player: builds scene 0, runs the frames and turns each line of input into
// the user's action (call, type, click, drag, file, wait, show, dump; see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Drives the built scene one command at a time. Every report, including the echo of each command,
/// goes to the writer given at construction.
/// </summary>
public class Hote
{
	/// <summary>
	/// Frame allowance passed to Moteur.JusquAuRepos after the first build, after every command and
	/// after the drop in a drag.
	/// </summary>
	public const int ImagesMax = 3000;
	readonly TextWriter sortie;

	public Hote(string url, TextWriter sortie)
	{
		this.sortie = sortie;
		// le bureau et les images de l'utilisateur, comme sur le poste où tourne l'application
		string maison = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
		// CreateDirectory leaves an existing folder as it is, so repeated runs change nothing
		// here.
		Directory.CreateDirectory(Path.Combine(maison, "Desktop"));
		Directory.CreateDirectory(Path.Combine(maison, "Pictures"));
		// Journal is set before the first build so that messages written while the scene is built
		// reach the writer too. ConstruireNiveau ignores the level number it receives and rebuilds
		// scene 0 with the same address.
		Moteur.Journal = sortie;
		Moteur.ConstruireNiveau = n => Scene0.Construire(url);
		Scene0.Construire(url);
		Moteur.JusquAuRepos(ImagesMax);
	}

	// un objet par son chemin : noms séparés par '/', un enfant peut aussi être donné par son rang
	public static GameObject Trouver(string chemin)
	{
		// Slashes at both ends are dropped. A segment that parses as an integer is a child rank,
		// so "PanelAlertes/6" is the seventh child of PanelAlertes, and a child named only with
		// digits can be reached only by its rank.
		string[] noms = chemin.Trim('/').Split('/');
		GameObject go = GameObject.Find(noms[0]);
		// When GameObject.Find gives nothing, all objects under Moteur.Racines are searched
		// depth-first, parents before children, and the first with a matching name wins.
		if (go == null) go = Tous(Moteur.Racines).FirstOrDefault(o => o.name == noms[0]);
		for (int i = 1; i < noms.Length && go != null; i++)
		{
			Transform t = go.transform;
			// A rank at or past childCount yields null, which ends the loop and makes the whole
			// lookup return null.
			Transform e = int.TryParse(noms[i], out int n) ? (n < t.childCount ? t.GetChild(n) : null) : t.Find(noms[i]);
			go = e == null ? null : e.gameObject;
		}
		return go;
	}

	/// <summary>
	/// Lazy pre-order walk: each root is yielded before its descendants, and children are visited
	/// in transform order.
	/// </summary>
	static IEnumerable<GameObject> Tous(IEnumerable<GameObject> racines)
	{
		foreach (GameObject r in racines)
		{
			yield return r;
			foreach (GameObject e in Tous(r.transform.Cast<Transform>().Select(t => t.gameObject))) yield return e;
		}
	}

	public void Executer(string ligne)
	{
		ligne = ligne.Trim();
		// Blank lines and lines starting with '#' are skipped with no echo and no frames run.
		if (ligne.Length == 0 || ligne.StartsWith("#")) return;
		sortie.WriteLine("> " + ligne);
		// Only the first space separates the verb, so the arguments keep their inner spaces.
		string[] p = ligne.Split(new[] { ' ' }, 2);
		string reste = p.Length > 1 ? p[1].Trim() : string.Empty;
		try
		{
			switch (p[0])
			{
				case "call": Appeler(reste); break;
				case "type": Taper(reste); break;
				case "click": Objet(reste)?.SendMessage("OnClick"); break;
				case "drag": Glisser(reste); break;
				case "file":
					// A path is handed to the file browser as the chosen file; an empty argument
					// closes the browser instead.
					if (reste.Length > 0) UniFileBrowser.use.Choisir(reste);
					else UniFileBrowser.use.Fermer();
					break;
				case "wait":
					// Seconds become whole frames, rounded up. With a step of 0.02 s, "wait 0.05"
					// gives Ceiling(2.5) = 3 frames. The number must use '.' as its separator.
					int images = (int)Math.Ceiling(float.Parse(reste, CultureInfo.InvariantCulture) / Moteur.Pas);
					for (int i = 0; i < images; i++) Moteur.Image();
					break;
				case "show": Montrer(reste); break;
				case "dump": Decrire(reste); break;
				default: sortie.WriteLine("commande inconnue : " + p[0]); break;
			}
		}
		catch (TargetInvocationException e)
		{
			// Invoke in call wraps the method's own exception, so the inner one is reported. Any
			// other failure is reported by the next catch, and the run goes on with the next line.
			Exception ex = e.InnerException;
			sortie.WriteLine("EXCEPTION " + ex.GetType().Name + " : " + ex.Message + Environment.NewLine + ex.StackTrace);
		}
		catch (Exception e)
		{
			sortie.WriteLine("EXCEPTION " + e.GetType().Name + " : " + e.Message + Environment.NewLine + e.StackTrace);
		}
		// Runs after errors too, so every command is followed by Moteur.JusquAuRepos.
		Moteur.JusquAuRepos(ImagesMax);
	}

	GameObject Objet(string chemin)
	{
		GameObject go = Trouver(chemin);
		if (go == null) sortie.WriteLine("objet introuvable : " + chemin);
		return go;
	}

	// call <objet> <Composant>.<méthode> [argument]
	void Appeler(string reste)
	{
		// At most three parts: path, Component.method and an argument that may hold spaces. For
		// example, "call X C.m 12" gives component "C", method "m" and argument "12".
		string[] p = reste.Split(new[] { ' ' }, 3);
		GameObject go = Objet(p[0]);
		if (go == null) return;
		if (p.Length < 2 || !p[1].Contains('.'))
		{
			sortie.WriteLine("call <objet> <Composant>.<méthode> [argument]");
			return;
		}
		string nomComposant = p[1].Substring(0, p[1].LastIndexOf('.')), nomMethode = p[1].Substring(p[1].LastIndexOf('.') + 1);
		// Matched on the simple type name; the first matching component on the object is used.
		Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == nomComposant);
		if (c == null)
		{
			sortie.WriteLine("composant introuvable : " + nomComposant + " sur " + p[0]);
			return;
		}
		int nbArgs = p.Length > 2 ? 1 : 0;
		// Picked by name and parameter count only: one given argument means a one-parameter public
		// instance method, none means a parameterless one, and among same-count overloads the
		// first returned wins.
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == nomMethode && x.GetParameters().Length == nbArgs);
		if (m == null)
		{
			sortie.WriteLine("méthode introuvable : " + nomComposant + "." + nomMethode + " à " + nbArgs + " argument(s)");
			return;
		}
		object[] args = nbArgs == 0 ? new object[0] : new[] { Convertir(p[2], m.GetParameters()[0].ParameterType) };
		m.Invoke(c, args);
	}

	static object Convertir(string v, Type t)
	{
		if (t == typeof(string)) return v;
		// Anything other than "1", "true" in any letter case, or "on" becomes false.
		if (t == typeof(bool)) return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase) || v == "on";
		// Uses the invariant culture, so "30.8" gives 30.8 for a float parameter. A value that
		// cannot convert throws, and Executer reports it.
		return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
	}

	void Taper(string reste)
	{
		string[] p = reste.Split(new[] { ' ' }, 2);
		GameObject go = Objet(p[0]);
		if (go == null) return;
		// Everything after the path, spaces included; with nothing after it the field gets an
		// empty string.
		string texte = p.Length > 1 ? p[1] : string.Empty;
		InputField f = go.GetComponent<InputField>();
		if (f != null) f.text = texte;
		else if (go.GetComponent<Text>() != null) go.GetComponent<Text>().text = texte;
		else sortie.WriteLine("ni InputField ni Text : " + p[0]);
	}

	// drag <icône> <capteur> : glisser l'icône sur le bloc capteur et la lâcher
	void Glisser(string reste)
	{
		string[] p = reste.Split(' ');
		GameObject icone = Objet(p[0]);
		if (icone == null) return;
		// Messages follow a real drag: start on the icon, hover over the sensor, release, then
		// leave. The red box is reported once while hovering and again after frames have run.
		icone.SendMessage("OnDragStart");
		GameObject capteur = p.Length > 1 ? Objet(p[1]) : null;
		if (capteur != null)
		{
			// The path may name the block or a parent of it; the first capteurAccessoire found
			// there or below receives the messages.
			capteurAccessoire c = capteur.GetComponentInChildren<capteurAccessoire>();
			if (c != null) capteur = c.gameObject;
			capteur.SendMessage("OnDragOver", icone);
			sortie.WriteLine("boîte rouge : " + (Trouver("conteneurBoiteRouge(Clone)") != null ? "visible" : "absente"));
		}
		icone.SendMessage("OnDragEnd");
		if (capteur != null) capteur.SendMessage("OnDragOut", icone);
		Moteur.JusquAuRepos(ImagesMax);
		sortie.WriteLine("boîte rouge : " + (Trouver("conteneurBoiteRouge(Clone)") != null ? "visible" : "absente"));
	}

	public static string Valeur(GameObject go)
	{
		Text t = go.GetComponent<Text>();
		// Checked in this order, so a Text wins over a Toggle on the same object. A
		// non-interactable Toggle that is off gives "off (inactif)", and a Dropdown at index 1
		// with options A and B gives "1 [A | B]".
		if (t != null) return t.text;
		InputField f = go.GetComponent<InputField>();
		if (f != null) return f.text + (f.interactable ? string.Empty : " (inactif)");
		Toggle b = go.GetComponent<Toggle>();
		if (b != null) return (b.isOn ? "on" : "off") + (b.interactable ? string.Empty : " (inactif)");
		Dropdown d = go.GetComponent<Dropdown>();
		if (d != null) return d.value + " [" + string.Join(" | ", d.options.Select(o => o.text)) + "]";
		Button bt = go.GetComponent<Button>();
		if (bt != null) return bt.interactable ? "actif" : "inactif";
		CanvasGroup g = go.GetComponent<CanvasGroup>();
		if (g != null) return "alpha " + g.alpha.ToString(CultureInfo.InvariantCulture) + (g.interactable ? " interactif" : string.Empty) + (g.blocksRaycasts ? " bloque" : string.Empty);
		return go.activeInHierarchy ? "actif" : "inactif";
	}

	void Montrer(string chemin)
	{
		GameObject go = Objet(chemin);
		if (go != null) sortie.WriteLine(chemin + " = " + Valeur(go));
	}

	void Decrire(string chemin)
	{
		// Without a path only the roots are listed, one line each, without their children.
		if (chemin.Length == 0)
		{
			foreach (GameObject r in Moteur.Racines) sortie.WriteLine(Ligne(r, 0));
			return;
		}
		GameObject go = Objet(chemin);
		if (go != null) Decrire(go, 0);
	}

	void Decrire(GameObject go, int niveau)
	{
		sortie.WriteLine(Ligne(go, niveau));
		for (int i = 0; i < go.transform.childCount; i++) Decrire(go.transform.GetChild(i).gameObject, niveau + 1);
	}

	// nom, actif ou non, et les champs simples des composants du projet qui ne sont pas à leur valeur par défaut
	public static string Ligne(GameObject go, int niveau)
	{
		// Two spaces of indent per level, then the name; " -" marks an object whose own active
		// flag is off, whatever its parents.
		StringBuilder sb = new StringBuilder(new string(' ', niveau * 2)).Append(go.name);
		if (!go.activeSelf) sb.Append(" -");
		foreach (Component c in go.GetComponents<Component>())
		{
			Type t = c.GetType();
			// Only components from the assembly holding Global are described; the others are
			// skipped.
			if (t.Assembly != typeof(Global).Assembly) continue;
			sb.Append(" [").Append(t.Name);
			// A fresh instance of the same type gives the default value each field is compared
			// with.
			object neuf = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object v = f.GetValue(c);
				if (v is string[] tab)
				{
					// A string array is shown as soon as any element is non-null, compressed by
					// Suite.
					if (tab.Length > 0 && tab.Any(s => s != null)) sb.Append(' ').Append(f.Name).Append('=').Append(Suite(tab));
				}
				else if ((f.FieldType.IsPrimitive || f.FieldType == typeof(string)) && !Equals(v, f.GetValue(neuf)))
				{
					// Only primitive and string fields that differ from the fresh instance appear.
					sb.Append(' ').Append(f.Name).Append('=').Append(Convert.ToString(v, CultureInfo.InvariantCulture));
				}
			}
			sb.Append(']');
		}
		return sb.ToString();
	}

	// un tableau de cases en suites : [nom×n, ...]
	static string Suite(string[] tab)
	{
		List<string> parties = new List<string>();
		// Runs start at index 1, so element 0 is not in the output. For example, {x, null, "a",
		// "a", "b"} gives "[·, a×2, b]", with '·' standing for null.
		for (int i = 1; i < tab.Length;)
		{
			int j = i;
			while (j < tab.Length && tab[j] == tab[i]) j++;
			parties.Add((tab[i] ?? "·") + (j - i > 1 ? "×" + (j - i) : string.Empty));
			i = j;
		}
		// More than 24 runs are cut to the first 24, followed by "…".
		if (parties.Count > 24) parties = parties.Take(24).Append("…").ToList();
		return "[" + string.Join(", ", parties) + "]";
	}
}
