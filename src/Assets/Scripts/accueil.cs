/*
 * Validates the home form into static project fields and asks savePHP to save the project. It then
 * opens the app by rebuilding both palissade rows and the track and requesting colours, grids,
 * posts and accessories. resultat, resultat2 and resultat3 hold the loaded rows. Each raffiche
 * method sends a row by its side number: 0 and 1 go to palissadeHaut and palissadeBas, 2 and 3 to
 * frontonGauche and frontonDroite.
 */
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
		// Both fields must parse as int, or no static changes and no save is requested. The postal
		// code is then kept as the typed text, not the parsed number.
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
		// A false bValider only adds the resend-code button; the app opens either way.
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

	//cote 0 palissadeHaut, 1 palissadeBas, 2 frontonGauche, 3 frontonDroite
	public void rafficherAccessoiresPalissade() {
		foreach (string[] acc in resultat3) {
			// Each row is {name, position, side} as text, and int.Parse throws on unreadable
			// numbers. For example, side 3 with position 5 calls
			// frontonDroite.ajoutAccessoire(name, 5).
			int cote = int.Parse(acc[2]);
			int position = int.Parse(acc[1]);
			if (dejaPose(acc[0], cote, position)) {
				continue;
			}
			if (cote < 2) {
				palissades()[cote].ajoutAccessoire(acc[0], position);
			} else {
				frontons()[cote - 2].ajoutAccessoire(acc[0], position);
			}
		}
	}

	// un projet ouvert sur une variante se charge deux fois (par son code, puis par la liste des variantes) :
	// un accessoire déjà posé depuis la dernière reconstruction de sa ligne ne l'est pas une seconde fois
	bool dejaPose(string nom, int cote, int position) {
		if (cote < 2) {
			palissade ligne = palissades()[cote];
			// On a palissade the name may sit in either the construction array or the
			// sitting/standing array at that position. On a fronton only the velo array is
			// checked.
			return ligne.tabAccessoiresConstruction[position] == nom || ligne.tabAccessoiresAssisDebout[position] == nom;
		}
		return frontons()[cote - 2].tabAccessoiresVelo[position] == nom;
	}

	public void rafficherGrillesPerso() {
		foreach (int[] grillePerso in resultat) {
			// Grid rows carry their side in column 1, while post rows carry it in column 2.
			if (grillePerso[1] < 2) {
				palissades()[grillePerso[1]].rafficheGrillePerso(grillePerso);
			} else {
				frontons()[grillePerso[1] - 2].rafficheGrillePerso(grillePerso);
			}
		}
	}

	public void rafficherPoteauxPerso() {
		foreach (int[] poteauPerso in resultat2) {
			if (poteauPerso[2] < 2) {
				palissades()[poteauPerso[2]].raffichePoteauPerso(poteauPerso);
			} else {
				frontons()[poteauPerso[2] - 2].raffichePoteauPerso(poteauPerso);
			}
		}
		// After all posts are placed, only palissadeHaut and frontonGauche refresh their info.
		palissadeHaut.majInfos();
		frontonGauche.majInfos();
	}

	palissade[] palissades() {
		return new palissade[] { palissadeHaut, palissadeBas };
	}

	fronton[] frontons() {
		return new fronton[] { frontonGauche, frontonDroite };
	}
}
