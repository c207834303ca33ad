/*
 * Colour picker for the court's parts. selectionnerObjet records which part is being edited and
 * fills the shared swatch toggles with that part's palette. changeCouleur, called with a swatch
 * index, applies that colour to the part's material and stores the index. Both methods update the
 * reminder swatch and the colour name through majRappelCouleur. Start sets the materials to their
 * initial palette entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class majUIcouleurs : MonoBehaviour {

	public GameObject panneauToggleCouleurs;

	/// <summary>
	/// Code of the selected part, written by selectionnerObjet and read by changeCouleur: 1
	/// terrain, 2 raquette, 3 poteaux, 4 grilles, 5 plastiques, 6 bois, 7 piste.
	/// </summary>
	public int objetSelec;

	public Material matPoteaux;
	public Material matEntretoises;
	public Material matGrilles;
	public Material matGrillesHautBut;
	public Material materiauPiste;

	public int indiceCouleurPiste;

	public Material materiauTerrain;

	public Material materiauRaquette;

	public Material materiauPF;
	public int indiceCouleurPF;

	public Material materiauBois;
	public int indiceCouleurBois;

	public Material materiauPlastique;
	public int indiceCouleurPlastique;

	/// <summary>
	/// Number of swatches shown for poteaux and grilles, all taken from tabCouleur.
	/// </summary>
	int nbCouleursMax = 12;

	/// <summary>
	/// Start colours these materials with tabCouleur entries 10 and 8, and the terrain and raquette
	/// materials with entry 4, so those materials match these stored indices.
	/// </summary>
	public int indiceCouleurPoteaux = 10;
	public int indiceCouleurGrilles = 8;

	public int indiceCouleurTerrain = 4;
	public int indiceCouleurRaquette = 4;

	public GameObject imageRappelCouleur;

	public fronton frontonGauche;

	public Text UITextCouleurchoisie;

	// Use this for initialization
	void Start () {

		materiauBois.color = Global.couleursBois [0];
		materiauPlastique.color = Global.couleursPlastique [0];
		materiauPF.color = Global.couleursPF [0];

		matGrilles.color = Global.tabCouleur [8];
		matGrillesHautBut.color = Global.tabCouleur [8];
		matPoteaux.color = Global.tabCouleur [10];
		// The spacers start with tabCouleur entry 9, made fully transparent while they are hidden.
		Color tempCouleur = Global.tabCouleur [9];
		if(!Global.bEntretoiseVisible)
			tempCouleur.a = 0;
		matEntretoises.color = tempCouleur;

		materiauTerrain.color = Global.couleursTerrain [4];
		materiauPiste.color = Global.couleursPiste [0];

		materiauRaquette.color = Global.couleursRaquette [4];

	}

	public void majCouleurs()
	{

	}

	public void selectionnerObjet(int indiceObjet)
	{
		objetSelec = indiceObjet;

		Toggle[] tabtoggleCouleur = panneauToggleCouleurs.transform.GetComponentsInChildren<Toggle> ();
		int i = 0;

		switch(indiceObjet)
		{
		
		case 2: // raquette

				// Every toggle is first hidden and disabled. Only the first N are shown again,
				// where N is the palette length, and i advances only for those, so toggle i shows
				// palette colour i. With 5 colours and 12 toggles, toggles 5 to 11 stay hidden.
				foreach (Toggle t in tabtoggleCouleur) {

					t.GetComponent<CanvasGroup> ().alpha = 0;
					t.interactable = false;
					if (i < Global.couleursRaquette.Length) {
						t.GetComponent<CanvasGroup> ().alpha = 1;
						t.interactable = true;
						t.transform.GetChild (1).GetComponent<Image> ().color = Global.couleursRaquette [i];
						
						i++;

					}
				}

			majRappelCouleur (Global.couleursRaquette [indiceCouleurRaquette], Global.sCouleursRaquette [indiceCouleurRaquette]);
			
			break;
	
		
		case 1: // terrain

				foreach (Toggle t in tabtoggleCouleur) {

					t.GetComponent<CanvasGroup> ().alpha = 0;
					t.interactable = false;
					if (i < Global.couleursTerrain.Length) {
						t.GetComponent<CanvasGroup> ().alpha = 1;
						t.interactable = true;
						t.transform.GetChild (1).GetComponent<Image> ().color = Global.couleursTerrain [i];
						i++;

					}
				}

			majRappelCouleur (Global.couleursTerrain [indiceCouleurTerrain], Global.sCouleursTerrain [indiceCouleurTerrain]);
			
			break;
		
		// Poteaux and grilles share the general palette; only the index used for the reminder
		// differs.
		case 3: // poteaux
		case 4: // grilles


				foreach (Toggle t in tabtoggleCouleur){

					t.GetComponent<CanvasGroup> ().alpha = 0;
					t.interactable = false;
					if (i < nbCouleursMax) {
						t.GetComponent<CanvasGroup> ().alpha = 1;
						t.interactable = true;
						t.transform.GetChild (1).GetComponent<Image> ().color = Global.tabCouleur[i];
						i++;

					}
				}
			
			if (indiceObjet == 3) 
			{

				majRappelCouleur (Global.tabCouleur [indiceCouleurPoteaux], Global.tabNomCouleur [indiceCouleurPoteaux]);

			} 
			else 
			{

				majRappelCouleur (Global.tabCouleur [indiceCouleurGrilles], Global.tabNomCouleur [indiceCouleurGrilles]);

			}

			break;

		case 5: // plastiques

				foreach (Toggle t in tabtoggleCouleur) {

					t.GetComponent<CanvasGroup> ().alpha = 0;
					t.interactable = false;
					if (i < Global.couleursPlastique.Length) {
						t.GetComponent<CanvasGroup> ().alpha = 1;
						t.interactable = true;
						// Plastique swatches show the icon palette, while changeCouleur gives the
						// material couleursPlastique. The visible count comes from
						// couleursPlastique, so the icon array needs at least that many entries.
						// Bois works the same way.
						t.transform.GetChild (1).GetComponent<Image> ().color = Global.couleursPlastiqueIcones [i];
						i++;

					}
				}

			majRappelCouleur (Global.couleursPlastiqueIcones [indiceCouleurPlastique], Global.sCouleursPlastique [indiceCouleurPlastique]);
			
			break; 

		case 6: // bois

				foreach (Toggle t in tabtoggleCouleur) {

					t.GetComponent<CanvasGroup> ().alpha = 0;
					t.interactable = false;
					if (i < Global.couleursBois.Length) {
						t.GetComponent<CanvasGroup> ().alpha = 1;
						t.interactable = true;
						t.transform.GetChild (1).GetComponent<Image> ().color = Global.couleursBoisIcones [i];
						i++;

					}
				}

			majRappelCouleur (Global.couleursBoisIcones [indiceCouleurBois], Global.sCouleursBois [indiceCouleurBois]);
			
			break;

		case 7: // piste

			foreach (Toggle t in tabtoggleCouleur) {

				t.GetComponent<CanvasGroup> ().alpha = 0;
				t.interactable = false;
				if (i < Global.couleursPiste.Length) {
					t.GetComponent<CanvasGroup> ().alpha = 1;
					t.interactable = true;
					t.transform.GetChild (1).GetComponent<Image> ().color = Global.couleursPiste [i];
					i++;

				}
			}

			majRappelCouleur (Global.couleursPiste [indiceCouleurPiste], Global.sCouleursPiste [indiceCouleurPiste]);

			break;

		// Any other code is handled like terrain.
		default: // terrain

				foreach (Toggle t in tabtoggleCouleur) {

					t.GetComponent<CanvasGroup> ().alpha = 0;
					t.interactable = false;
					if (i < Global.couleursTerrain.Length) {
						t.GetComponent<CanvasGroup> ().alpha = 1;
						t.interactable = true;
						t.transform.GetChild (1).GetComponent<Image> ().color = Global.couleursTerrain [i];
						i++;

					}
				}
			

			majRappelCouleur (Global.couleursTerrain [indiceCouleurTerrain], Global.sCouleursTerrain [indiceCouleurTerrain]);
			
			break;
		}	
	}

	public void changeCouleur(int indiceCouleur)
	{

		// Defaults for an objetSelec outside 1 to 7. In that case no material changes, and the
		// reminder shows couleursRaquette[0] with empty text.
		Color couleurChoisie = Global.couleursRaquette [0];
		string texteCouleurChoisie = string.Empty;

		switch (objetSelec) {
			
		case 2: // raquette
			
			couleurChoisie = Global.couleursRaquette [indiceCouleur];
			texteCouleurChoisie = Global.sCouleursRaquette [indiceCouleur];
			// indiceCouleur must be a valid index into both the chosen palette and its name array.
			// The stored index is reused by selectionnerObjet for the reminder.
			indiceCouleurRaquette = indiceCouleur;
			materiauRaquette.color = couleurChoisie;

			frontonGauche.majLignesTerrain ();

			break;
			
		case 1: // terrain
			
			couleurChoisie = Global.couleursTerrain [indiceCouleur];
			texteCouleurChoisie = Global.sCouleursTerrain [indiceCouleur];
			indiceCouleurTerrain = indiceCouleur;
			materiauTerrain.color = couleurChoisie;

			frontonGauche.majLignesTerrain ();

			break;
			
		case 3: // poteaux

			couleurChoisie = Global.tabCouleur[indiceCouleur];
			texteCouleurChoisie = Global.tabNomCouleur [indiceCouleur];
			indiceCouleurPoteaux = indiceCouleur;
			matPoteaux.color = couleurChoisie;
			// The spacers follow the post colour, with alpha 0 while Global.bEntretoiseVisible is
			// false.
			Color tempCouleur = couleurChoisie;

			if(!Global.bEntretoiseVisible)
				tempCouleur.a = 0;

			matEntretoises.color = tempCouleur;
			
			break;

		case 4: // grilles

			couleurChoisie = Global.tabCouleur[indiceCouleur];
			texteCouleurChoisie = Global.tabNomCouleur [indiceCouleur];
			indiceCouleurGrilles = indiceCouleur;
			// With grille type 3, the main grille material keeps its colour; the upper goal grille
			// material changes in every case.
			if (Global.typeGrille != 3)
			{
				matGrilles.color = couleurChoisie;
			}
			matGrillesHautBut.color = couleurChoisie;
			
			break;

		case 5: // plastique
			
			couleurChoisie = Global.couleursPlastique [indiceCouleur];
			texteCouleurChoisie = Global.sCouleursPlastique [indiceCouleur];
			indiceCouleurPlastique = indiceCouleur;
			materiauPlastique.color = couleurChoisie;
			// The reminder shows the icon colour rather than the material colour.
			couleurChoisie = Global.couleursPlastiqueIcones [indiceCouleur];
			break;
			
		case 6: // bois
			
			couleurChoisie = Global.couleursBois [indiceCouleur];
			texteCouleurChoisie = Global.sCouleursBois [indiceCouleur];
			indiceCouleurBois = indiceCouleur;
			materiauBois.color = couleurChoisie;
			couleurChoisie = Global.couleursBoisIcones [indiceCouleur];

			break;

		case 7: // piste
			
			couleurChoisie = Global.couleursPiste [indiceCouleur];
			texteCouleurChoisie = Global.sCouleursPiste [indiceCouleur];
			indiceCouleurPiste = indiceCouleur;
			materiauPiste.color = couleurChoisie;

			// The track also swaps its texture, taken from texturePiste at the same index.
			materiauPiste.mainTexture = Global.texturePiste[indiceCouleur];

			break;
			
	}
		
		majRappelCouleur (couleurChoisie, texteCouleurChoisie);
	}

	public void majRappelCouleur(Color couleurChoisie, string texteCouleurChoisie)
	{
		// Colours child 2 of the reminder image and sets the colour name text.
		imageRappelCouleur.transform.GetChild (2).GetComponent<Image> ().color = couleurChoisie;
		UITextCouleurchoisie.text = texteCouleurChoisie;
	}
}
