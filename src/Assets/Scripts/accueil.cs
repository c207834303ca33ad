using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class accueil : MonoBehaviour {

	public static string international = "33";
	public static int telephone = 0;
	public static string CodePostal = "0";
	public static string ville = "";
	public static string nomU = "";
	public static int bSociete = 0;
	public static int id_projet = 0;
	public static int id_parent = 0;
	public static int nb_variantes = 0;
	public static List<int> tabIdVariantes = new List<int>();
	public static List<string> tabDatesVariantes = new List<string>();

	public string version;

	//grilles, poteaux et accessoires du projet ouvert (savePHP)
	public List<int[]> resultat = new List<int[]>();
	public List<int[]> resultat2 = new List<int[]>();
	public List<string[]> resultat3 = new List<string[]>();

	public savePHP scriptPHP;
	public piste scriptPiste;
	public palissade palissadeHaut;
	public palissade palissadeBas;
	public fronton frontonGauche;
	public fronton frontonDroite;

	//formulaire de l'accueil
	public GameObject panneauAccueil;
	public InputField inputTelephone;
	public InputField inputCP;
	public InputField inputVille;
	public InputField inputNom;
	public Toggle toggleSociete;

	//bouton "nouveau projet"
	public void nouveauProjet() {
		int tel;
		int cp;
		if (!int.TryParse(inputTelephone.text, out tel) || !int.TryParse(inputCP.text, out cp)) {
			Debug.Log("Téléphone ou code postal invalide");
			return;
		}
		telephone = tel;
		CodePostal = inputCP.text;
		ville = inputVille.text;
		nomU = inputNom.text;
		bSociete = toggleSociete.isOn ? 1 : 0;
		scriptPHP.saveProject();
	}

	//le serveur a cree le projet ; bValider faux : ce telephone avait deja des projets
	public void validerInfos(bool bValider) {
		if (!bValider) {
			scriptPHP.btnRenvoiCode.SetActive(true);
		}
		Global.bNouveauProjet = true;
		ouvrirAppli();
	}

	public void ouvrirAppli() {
		panneauAccueil.SetActive(false);
		palissadeHaut.majLigne();
		palissadeBas.majLigne();
		scriptPiste.construirePiste();
		scriptPHP.openCouleurs();
		scriptPHP.openGrilles();
		scriptPHP.openPoteaux();
		scriptPHP.openAccessoires();
	}

	public void rafficherAccessoiresPalissade() {
		foreach (string[] acc in resultat3) {
			int position = int.Parse(acc[1]);
			switch (acc[2]) {
			case "0":
				palissadeHaut.ajoutAccessoire(acc[0], position);
				break;
			case "1":
				palissadeBas.ajoutAccessoire(acc[0], position);
				break;
			case "2":
				frontonGauche.ajoutAccessoire(acc[0], position);
				break;
			case "3":
				frontonDroite.ajoutAccessoire(acc[0], position);
				break;
			}
		}
	}

	public void rafficherGrillesPerso() {
		foreach (int[] grillePerso in resultat) {
			switch (grillePerso[1]) {
			case 0:
				palissadeHaut.rafficheGrillePerso(grillePerso);
				break;
			case 1:
				palissadeBas.rafficheGrillePerso(grillePerso);
				break;
			case 2:
				frontonGauche.rafficheGrillePerso(grillePerso);
				break;
			case 3:
				frontonDroite.rafficheGrillePerso(grillePerso);
				break;
			}
		}
	}

	public void rafficherPoteauxPerso() {
		foreach (int[] poteauPerso in resultat2) {
			switch (poteauPerso[2]) {
			case 0:
				palissadeHaut.raffichePoteauPerso(poteauPerso);
				break;
			case 1:
				palissadeBas.raffichePoteauPerso(poteauPerso);
				break;
			case 2:
				frontonGauche.raffichePoteauPerso(poteauPerso);
				break;
			case 3:
				frontonDroite.raffichePoteauPerso(poteauPerso);
				break;
			}
		}
		palissadeHaut.majInfos();
		frontonGauche.majInfos();
	}
}
