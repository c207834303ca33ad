// Le programme tel qu'il démarre : statiques neufs, serveur stand-in en mémoire, scène 0 construite par l'hôte.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Programme : IDisposable
{
	public readonly ServeurArenalux Serveur;
	public readonly Hote Hote;
	public readonly StringWriter Sortie = new StringWriter();

	static Programme()
	{
		string maison = Path.Combine(Path.GetTempPath(), "freesport3d-tests");
		Directory.CreateDirectory(maison);
		Environment.SetEnvironmentVariable("HOME", maison);
	}

	public Programme(string versionServeur = Scene0.VersionApplication)
	{
		Moteur.Vider();
		foreach (Type t in typeof(Global).Assembly.GetTypes()) t.TypeInitializer?.Invoke(null, null);
		Serveur = new ServeurArenalux(0, versionServeur);
		Hote = new Hote(Serveur.Url, Sortie);
	}

	public void Executer(params string[] lignes)
	{
		foreach (string l in lignes) Hote.Executer(l);
		Assert.DoesNotContain("EXCEPTION", Sortie.ToString());
	}

	public T Composant<T>(string chemin) { return Hote.Trouver(chemin).GetComponent<T>(); }

	public void Dispose()
	{
		Serveur.Dispose();
		Moteur.Vider();
	}
}
