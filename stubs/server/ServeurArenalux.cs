// Stand-in for the Arenalux PHP server that savePHP and takeScreenshot call: an HTTP listener on
// 127.0.0.1 that keeps projects, their codes, their variants and each saved part in memory, and
// answers each .php path in the text that savePHP's coroutines split (/-/, //--//, ///, ---).
// Mail and SMS it cannot send go to an outbox (Boite). Start it in-process (new ServeurArenalux(0))
// or alone: dotnet run --project stubs/server -- --port N [--version V]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class ServeurArenalux : IDisposable
{
	public class Projet
	{
		public int id;
		public int idParent; // 0 pour un projet de base
		public string code;
		public string telephone, CP, ville, nom, societe;
		public DateTime date;
		// chaque partie enregistrée (piste, globales, couleurs...) : les valeurs dans l'ordre reçu
		public readonly Dictionary<string, List<string>> parties = new Dictionary<string, List<string>>();
	}

	public class Courrier
	{
		public string destinataire, texte;
		public override string ToString() { return destinataire + " : " + texte; }
	}

	readonly HttpListener ecoute = new HttpListener();
	readonly Thread fil;
	readonly object verrou = new object();
	readonly List<Projet> projets = new List<Projet>();
	readonly Dictionary<string, byte[]> fichiers = new Dictionary<string, byte[]>();
	readonly Random hasard = new Random();

	public string Version;
	public readonly string Url;
	readonly List<Courrier> boite = new List<Courrier>();

	// la boîte d'envoi : les courriels et SMS que le serveur aurait envoyés
	public List<Courrier> Boite { get { lock (verrou) return boite.ToList(); } }

	public ServeurArenalux(int port, string version)
	{
		Version = version;
		if (port == 0)
		{
			TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
			libre.Start();
			port = ((IPEndPoint)libre.LocalEndpoint).Port;
			libre.Stop();
		}
		Url = "http://127.0.0.1:" + port + "/";
		ecoute.Prefixes.Add(Url);
		ecoute.Start();
		fil = new Thread(Ecouter) { IsBackground = true };
		fil.Start();
	}

	public IList<Projet> Projets { get { lock (verrou) return projets.ToList(); } }

	public static void Main(string[] args)
	{
		int port = 8080;
		string version = "3.0";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			if (args[i] == "--version") version = args[i + 1];
		}
		using (ServeurArenalux s = new ServeurArenalux(port, version))
		{
			Console.WriteLine("Serveur Arenalux (stand-in) sur " + s.Url + " version " + version);
			int vus = 0;
			while (true)
			{
				Thread.Sleep(200);
				List<Courrier> b = s.Boite;
				for (; vus < b.Count; vus++) Console.WriteLine("boîte d'envoi : " + b[vus]);
			}
		}
	}

	void Ecouter()
	{
		while (ecoute.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = ecoute.GetContext(); }
			catch (Exception) { return; }
			try
			{
				byte[] reponse;
				lock (verrou) reponse = Repondre(ctx.Request);
				if (reponse == null) ctx.Response.StatusCode = 404;
				else ctx.Response.OutputStream.Write(reponse, 0, reponse.Length);
			}
			catch (Exception e)
			{
				ctx.Response.StatusCode = 500;
				Console.Error.WriteLine("serveur : " + e);
			}
			ctx.Response.Close();
		}
	}

	public void Dispose()
	{
		ecoute.Stop();
		ecoute.Close();
	}

	byte[] Repondre(HttpListenerRequest req)
	{
		string chemin = req.Url.AbsolutePath.TrimStart('/');
		if (chemin.StartsWith("uploads/")) return fichiers.TryGetValue(chemin.Substring(8), out byte[] f) ? f : null;
		Dictionary<string, string> champs = new Dictionary<string, string>();
		List<string> ordre = new List<string>();
		Dictionary<string, (string nom, byte[] octets)> envois = new Dictionary<string, (string, byte[])>();
		if (req.HasEntityBody) LireFormulaire(req, champs, ordre, envois);
		string texte = Texte(chemin, champs, ordre, envois);
		return texte == null ? null : Encoding.UTF8.GetBytes(texte);
	}

	string Texte(string chemin, Dictionary<string, string> c, List<string> ordre, Dictionary<string, (string nom, byte[] octets)> envois)
	{
		string Champ(string n) { return c.TryGetValue(n, out string v) ? v : string.Empty; }
		Projet projet = c.ContainsKey("id_projet") ? Trouver(Champ("id_projet")) : null;
		switch (chemin)
		{
			case "version.php":
				return Version;
			case "saveProject2.php":
			case "saveProjectDesktop2.php":
			{
				bool connu = projets.Exists(p => MemeTelephone(p.telephone, Champ("telephone")));
				Projet p = new Projet
				{
					id = projets.Count + 1, code = NouveauCode(), telephone = Champ("telephone"), CP = Champ("CP"),
					ville = Champ("ville"), nom = Champ("nom"), societe = Champ("societe"), date = DateTime.Now
				};
				projets.Add(p);
				return p.id + "///" + (connu ? "true" : "false") + "///" + p.code;
			}
			case "testCode2018.php":
			{
				Projet b = projets.Find(p => p.idParent == 0 && p.code == Champ("code"));
				if (b == null) return "FAIL";
				Projet derniere = projets.LastOrDefault(p => p.idParent == b.id) ?? b;
				return b.id + "---" + derniere.id;
			}
			case "recoverCode2.php":
			case "renvoiCodeProject2.php":
			{
				// le renvoi compte, comme saveProject2, les projets du téléphone ; la récupération y ajoute le code postal
				List<Projet> siens = projets.FindAll(p => p.idParent == 0 && MemeTelephone(p.telephone, Champ("telephone")) && (chemin == "renvoiCodeProject2.php" || p.CP == Champ("CP")));
				if (siens.Count == 0) return "FAIL";
				boite.Add(new Courrier { destinataire = Champ("telephone"), texte = "Vos codes FreeSport-3D : " + string.Join(", ", siens.Select(p => p.code)) });
				return "OK";
			}
			case "openProjet.php":
				if (projet == null) return "FAIL";
				return string.Join("/-/", projet.ville, projet.CP, projet.telephone, projet.nom, projet.societe, Variantes(Base(projet).id).Count);
			case "chercherVariantes.php":
			{
				List<Projet> v = Variantes(Entier(Champ("id_parent")));
				if (v.Count == 0) return "ERREUR";
				return "OK" + string.Concat(v.Select(p => "///" + p.id + "---" + p.date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)));
			}
			case "creerVariante.php":
			{
				Projet b = Trouver(Champ("id_parent"));
				if (b == null) return "ERREUR";
				b = Base(b);
				Projet p = new Projet
				{
					id = projets.Count + 1, idParent = b.id, code = b.code, telephone = Champ("telephone"), CP = Champ("CP"),
					ville = Champ("ville"), nom = Champ("nomU"), societe = b.societe, date = DateTime.Now
				};
				projets.Add(p);
				return "OK///" + p.id;
			}
			case "savePiste.php":
			case "saveGlobales.php":
			case "saveCouleurs.php":
				if (projet == null) return "FAIL";
				projet.parties[chemin.Substring(4)] = ordre.Where(n => n != "id_projet").Select(n => c[n]).ToList();
				return "OK";
			case "openPiste.php":
			case "openGlobales.php":
			case "openCouleurs.php":
			{
				if (projet == null) return "FAIL";
				string partie = chemin.Substring(4);
				if (projet.parties.TryGetValue(partie, out List<string> valeurs)) return string.Join("/-/", valeurs);
				return partie == "Couleurs.php" ? string.Empty : "FAIL";
			}
			case "saveGrilles.php":
				return Liste(projet, "Grilles", Champ("Grilles"), "perso", "palissadeFronton", "taille", "niveau", "indice", "bPareFiletSet");
			case "savePoteaux.php":
				return Liste(projet, "Poteaux", Champ("Poteaux"), "bDouble", "indice", "palissadeFronton", "bPareBallon");
			case "saveAccessoires.php":
				return Liste(projet, "Accessoires", Champ("Acc"), "nom", "position", "palissade");
			case "openGrilles.php":
			case "openPoteaux.php":
			case "openAccessoires.php":
			{
				if (projet == null) return "FAIL";
				return projet.parties.TryGetValue(chemin.Substring(4, chemin.Length - 8), out List<string> lignes) ? string.Concat(lignes) : string.Empty;
			}
			case "sendEmail.php":
			{
				string email = Champ("email");
				if (!email.Contains("@")) return "ERROR";
				boite.Add(new Courrier { destinataire = email, texte = "Votre multisport FreeSport-3D à " + Champ("Ville") + " (" + Champ("nom") + ") : " + Champ("imgURL") });
				return "OK";
			}
			case "upload_file.php":
			{
				if (!envois.TryGetValue("fileUpload", out var envoi)) return "ERROR";
				string nom = Uri.EscapeDataString(Path.GetFileName(envoi.nom));
				fichiers[nom] = envoi.octets;
				return Url + "uploads/" + nom;
			}
		}
		return null;
	}

	// une liste JSON d'objets gardée comme les lignes que l'ouverture renvoie, champs dans l'ordre donné
	string Liste(Projet projet, string partie, string json, params string[] champs)
	{
		if (projet == null) return "FAIL";
		List<string> lignes = new List<string>();
		using (JsonDocument doc = JsonDocument.Parse(json.Length == 0 ? "[]" : json))
		{
			if (doc.RootElement.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement e in doc.RootElement.EnumerateArray())
				{
					lignes.Add(string.Join("/-/", champs.Select(n => Valeur(e.GetProperty(n)))) + "//--//");
				}
			}
		}
		projet.parties[partie] = lignes;
		return "OK";
	}

	static string Valeur(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.True: return "1";
			case JsonValueKind.False: return "0";
			case JsonValueKind.String: return e.GetString();
			default: return e.GetRawText();
		}
	}

	Projet Trouver(string id) { int n = Entier(id); return projets.Find(p => p.id == n); }
	Projet Base(Projet p) { return p.idParent == 0 ? p : projets.Find(b => b.id == p.idParent); }
	List<Projet> Variantes(int idBase) { return projets.FindAll(p => p.idParent == idBase && idBase != 0); }
	// l'accueil envoie le téléphone comme un nombre (33 612345678), le rappel tel qu'il est tapé (33 0612345678) :
	// on compare sans le 0 qui commence le numéro national (après un indicatif de 1 à 3 chiffres)
	static bool MemeTelephone(string a, string b)
	{
		if (a.Length < b.Length) (a, b) = (b, a);
		return a == b || (a.Length == b.Length + 1 && Enumerable.Range(1, 3).Any(k => k < a.Length && a[k] == '0' && a.Remove(k, 1) == b));
	}

	static int Entier(string s) { return int.TryParse(s, out int n) ? n : -1; }

	string NouveauCode()
	{
		const string signes = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		string code;
		do
		{
			code = new string(Enumerable.Range(0, 6).Select(i => signes[hasard.Next(signes.Length)]).ToArray());
		}
		while (projets.Exists(p => p.code == code));
		return code;
	}

	static void LireFormulaire(HttpListenerRequest req, Dictionary<string, string> champs, List<string> ordre, Dictionary<string, (string, byte[])> envois)
	{
		byte[] corps;
		using (MemoryStream ms = new MemoryStream())
		{
			req.InputStream.CopyTo(ms);
			corps = ms.ToArray();
		}
		void Ajouter(string n, string v) { if (!champs.ContainsKey(n)) ordre.Add(n); champs[n] = v; }
		string type = req.ContentType ?? string.Empty;
		if (!type.StartsWith("multipart/form-data"))
		{
			foreach (string paire in Encoding.UTF8.GetString(corps).Split('&'))
			{
				if (paire.Length == 0) continue;
				string[] kv = paire.Split(new[] { '=' }, 2);
				Ajouter(Decoder(kv[0]), kv.Length > 1 ? Decoder(kv[1]) : string.Empty);
			}
			return;
		}
		string frontiere = "--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"');
		byte[] sep = Encoding.ASCII.GetBytes(frontiere);
		int pos = Chercher(corps, sep, 0);
		while (pos >= 0)
		{
			int debut = pos + sep.Length + 2;
			int suivant = Chercher(corps, sep, debut);
			if (suivant < 0) break;
			int finEntetes = Chercher(corps, Encoding.ASCII.GetBytes("\r\n\r\n"), debut);
			string entetes = Encoding.UTF8.GetString(corps, debut, finEntetes - debut);
			byte[] contenu = corps.Skip(finEntetes + 4).Take(suivant - 2 - finEntetes - 4).ToArray();
			string nom = Attribut(entetes, "name"), fichier = Attribut(entetes, "filename");
			if (fichier != null) envois[nom] = (fichier, contenu);
			else Ajouter(nom, Encoding.UTF8.GetString(contenu));
			pos = suivant;
		}
	}

	static string Decoder(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

	static string Attribut(string entetes, string nom)
	{
		int i = entetes.IndexOf(" " + nom + "=\"");
		if (i < 0) i = entetes.IndexOf(";" + nom + "=\"");
		if (i < 0) return null;
		int debut = i + nom.Length + 3;
		return entetes.Substring(debut, entetes.IndexOf('"', debut) - debut);
	}

	static int Chercher(byte[] donnees, byte[] motif, int depuis)
	{
		for (int i = depuis; i <= donnees.Length - motif.Length; i++)
		{
			int j = 0;
			while (j < motif.Length && donnees[i + j] == motif[j]) j++;
			if (j == motif.Length) return i;
		}
		return -1;
	}
}
