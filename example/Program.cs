// Stand-in for Unity's player: dotnet run --project example [--url URL] [commands-file]
// Without --url the server stand-in starts on a free loopback port; commands come from the file
// or from standard input, one a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string url = null, fichier = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--url" && i + 1 < args.Length) url = args[++i];
			else fichier = args[i];
		}
		ServeurArenalux serveur = null;
		if (url == null)
		{
			serveur = new ServeurArenalux(0, Scene0.VersionApplication);
			url = serveur.Url;
			Console.WriteLine("serveur (stand-in) : " + url);
		}
		Hote hote = new Hote(url, Console.Out);
		Console.WriteLine("TexteVersion = " + Hote.Valeur(GameObject.Find("TexteVersion")));
		TextReader entree = fichier != null ? new StreamReader(fichier) : Console.In;
		string ligne;
		while ((ligne = entree.ReadLine()) != null) hote.Executer(ligne);
		if (serveur != null)
		{
			foreach (ServeurArenalux.Courrier c in serveur.Boite) Console.WriteLine("boîte d'envoi : " + c);
			serveur.Dispose();
		}
		return 0;
	}
}
