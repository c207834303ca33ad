// Stand-in for the UniFileBrowser plugin (Asset Store): the open-file window. The host answers the
// open window with the file the user picks (Choisir) or closes it (Fermer).
using System;
using UnityEngine;

public class UniFileBrowser
{
	public static UniFileBrowser use = new UniFileBrowser();

	Action<string> rappelOuverture;
	Action rappelFermeture;

	public bool fenetreOuverte { get { return rappelOuverture != null; } }

	public void OpenFileWindow(Action<string> callback)
	{
		rappelOuverture = callback;
		Debug.Log("UniFileBrowser : fenêtre d'ouverture de fichier");
	}

	public void SendWindowCloseMessage(Action callback) { rappelFermeture = callback; }

	public void Choisir(string chemin)
	{
		Action<string> r = rappelOuverture;
		rappelOuverture = null;
		if (r != null) r(chemin);
	}

	public void Fermer()
	{
		rappelOuverture = null;
		if (rappelFermeture != null) rappelFermeture();
	}
}
