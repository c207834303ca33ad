// Le programme tel qu'il démarre : statiques neufs, serveur stand-in en mémoire, scène 0 construite par l'hôte.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each instance puts the game's static fields back to the values recorded at class load and clears
/// the engine before starting a new server and host. Dispose clears the engine again. This shared
/// global state is why test parallelization is turned off for the assembly.
/// </summary>
public sealed class Programme : IDisposable
{
	public readonly ServeurArenalux Serveur;
	public readonly Hote Hote;
	public readonly StringWriter Sortie = new StringWriter();

	/// <summary>
	/// Runs once, before the first instance. It points HOME at a folder under the temp directory,
	/// then records every static field of the game assembly except constants and readonly fields.
	/// Fields of open generic types are skipped because their values cannot be read without type
	/// arguments.
	/// </summary>
	static Programme()
	{
		string maison = Path.Combine(Path.GetTempPath(), "freesport3d-tests");
		Directory.CreateDirectory(maison);
		Environment.SetEnvironmentVariable("HOME", maison);
		foreach (Type t in typeof(Global).Assembly.GetTypes())
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition) initiaux[f] = Copie(f.GetValue(null));
			}
		}
	}

	// les statiques du jeu à leur valeur de départ, comme au lancement du programme
	static readonly Dictionary<FieldInfo, object> initiaux = new Dictionary<FieldInfo, object>();

	/// <summary>
	/// Arrays are shallow-cloned, so later writes to the live array do not reach the snapshot. Any
	/// other collection is replaced by a new empty instance of its type, so its contents are
	/// dropped. Any other value, null included, is returned as is.
	/// </summary>
	static object Copie(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is ICollection) return Activator.CreateInstance(v.GetType());
		return v;
	}

	public Programme(string versionServeur = Scene0.VersionApplication)
	{
		Moteur.Vider();
		// The copy is made again on restore, so a test that writes into a restored array leaves
		// the snapshot intact for the next test.
		foreach (KeyValuePair<FieldInfo, object> f in initiaux) f.Key.SetValue(null, Copie(f.Value));
		Serveur = new ServeurArenalux(0, versionServeur);
		Hote = new Hote(Serveur.Url, Sortie);
	}

	/// <summary>
	/// Sortie accumulates across calls, so once any command has logged an exception, this call and
	/// every later one fail. The message shows up to 1500 characters from the first occurrence.
	/// </summary>
	public void Executer(params string[] lignes)
	{
		foreach (string l in lignes) Hote.Executer(l);
		string s = Sortie.ToString();
		int i = s.IndexOf("EXCEPTION");
		Assert.True(i < 0, i < 0 ? null : s.Substring(i, Math.Min(1500, s.Length - i)));
	}

	// le formulaire de l'accueil rempli, puis son bouton "nouveau projet"
	public void NouveauProjet()
	{
		Executer("type InputTelephone 0612345678", "type InputCP 75001", "type InputVille Paris", "type InputNom Dupont", "call Accueil accueil.nouveauProjet");
	}

	public static string Texte(string chemin) { return Hote.Valeur(Hote.Trouver(chemin)); }

	public T Composant<T>(string chemin) { return Hote.Trouver(chemin).GetComponent<T>(); }

	public void Dispose()
	{
		Serveur.Dispose();
		Moteur.Vider();
	}
}
