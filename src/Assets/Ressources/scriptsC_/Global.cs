/*
 * Holds the shared state of a court configurator in static fields. Per-item widths and depths, the
 * colour palettes and the goal, fence, basket and protective-net settings are all static, so other
 * scripts read and write them without a reference to this object. Awake fills the size tables and
 * the 28-entry master palette, then attribCouleurs copies entries from it into the per-surface
 * lists. The public instance methods are UI callbacks that change those statics and then ask the
 * scene objects (palissade, fronton, but, grille, poteau) to rebuild themselves. restartGame and
 * chargerVariante put the statics back to their defaults, because static values outlive a scene
 * reload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml.Serialization;

public class Global : MonoBehaviour
{
	/// <summary>
	/// Dropdown whose selected index picks the project id out of accueil.tabIdVariantes in
	/// chargerVariante; its last option is handled differently from the others.
	/// </summary>
	public Dropdown dropVariantes;
	
	public static containerProduitsDevis listeProduitsDevis;
	public static bool bNouveauProjet = false;
	public static bool bAdmin = false;
	public static int nbSave = 0;
	
	public static bool bRechargeUI = true;
	public static bool bVolley = true;
	public static bool bButBresilienGauche = false;	
	public static bool bButBresilienDroite = false;	
	public static bool bCombineBresilienGauche = false;
	public static bool bCombineBresilienDroite = false;
	public static int largeurButBresilienDroite = 100;
	public static int largeurButBresilienGauche = 100;
	public static int angleType = 2;
	public static bool bAnglesDansPalissade = true;
	/// <summary>
	/// Widths keyed by object type name, filled in Awake; values are stored as boxed ints, so
	/// readers must cast them back.
	/// </summary>
	public static Hashtable tailleObjets = new Hashtable();
	/// <summary>
	/// Depths for the object types that need one, keyed and boxed in the same way as tailleObjets.
	/// </summary>
	public static Hashtable profondeurObjets = new Hashtable();
	public Camera cameraMain;
	public static bool etatEffacement = false;
	public static bool bPareFilet = false;
	/// <summary>
	/// Four default protective-net heights, one per side; razHauteurPB, restartGame and
	/// chargerVariante reset them to 0.
	/// </summary>
	public static int hauteurPareBallonDefaut0 = 0;
	public static int hauteurPareBallonDefaut1 = 0;
	public static int hauteurPareBallonDefaut2 = 0;
	public static int hauteurPareBallonDefaut3 = 0;
	public static bool bPlatine = true;
	public static int accessoireDepassePisteHaut = 0;
	public static int accessoireDepassePisteBas = 0;
	/// <summary>
	/// Default frame heights per side, indexed 0 and 1 for the upper and lower palissades and 2 and
	/// 3 for the left and right frontons, as CheckGrille3m reads them; a value of 3 there blocks
	/// the height-0 toggle for that side.
	/// </summary>
	public static int hauteurCadresDefaut0 = 1;
	public static int hauteurCadresDefaut1 = 1;
	public static int hauteurCadresDefaut2 = 2;
	public static int hauteurCadresDefaut3 = 2;
	public static bool bPanierBasketLateralGauche = false;
	public static bool bPanierBasketLateralDroite = false;
	public static int hauteurPanierBasketLateralGauche = 1;
	public static int hauteurPanierBasketLateralDroite = 0;
	public static bool bButPanierBasketPrincipalDroite = true;
	public static bool bButPanierBasketPrincipalGauche = true;
	public static bool bGrilleHauteButDroite = true;
	public static bool bGrilleHauteButGauche = true;
	public static bool bPanierBasketGauche = false;
	public static bool bPanierBasketDroite = false;
	public static int hauteurPanierBasketGauche = 0;
	public static int hauteurPanierBasketDroite = 0;
	public static int espaceBasket = 600;
	public static int typeGrille = 0;
	/// <summary>
	/// Currently selected grille; changeTypeGrille and changeHauteurGrille use it without a null
	/// check, so they require a selection.
	/// </summary>
	public static grille grilleSelec = null;
	public static poteau poteauSelec = null;

	public static bool bModePareBallon = false;
	public Texture map0;
	public Texture map1;
	public Texture map2;
	public Texture map3;
	public Texture map4;
	public Texture map5;
	public Texture map6;
	public Texture map7;
	/// <summary>
	/// Master palette: 0–12 hold the lane colours, 13–21 the ground colours, 22–23 the interior
	/// wood tones and 24–27 the plastic and inox colours. tabNomCouleur holds the label at the same
	/// index.
	/// </summary>
	public static Color[] tabCouleur = new Color[28];
	public static Texture[] tabTexture = new Texture[8];
	public static string[] tabNomCouleur = new string[28];

	/// <summary>
	/// Per-surface palettes built from the master palette by attribCouleurs; each colour array has
	/// a parallel name array of the same length.
	/// </summary>
	public static Color[] couleursPiste = new Color[8];
	public static Texture[] texturePiste = new Texture[8];
	public static string[] sCouleursPiste = new string[8];
	public static Color[] couleursTerrain = new Color[10];
	public static string[] sCouleursTerrain = new string[10];
	public static Color[] couleursRaquette = new Color[8];
	public static string[] sCouleursRaquette = new string[8];
	public static Color[] couleursPF = new Color[5];
	public static string[] sCouleursPF = new string[5];
	public static Color[] couleursBois = new Color[2];
	public static string[] sCouleursBois = new string[2];
	public static Color[] couleursBoisIcones = new Color[2];
	public static Color[] couleursPlastique = new Color[3];
	public static string[] sCouleursPlastique = new string[3];
	public static Color[] couleursPlastiqueIcones = new Color[3];
	public static Color couleurInox;
	public static string sCouleurInox;
	
	public GameObject alerteGrilleEditable;
	public GameObject alertePoteauEditable;
	public GameObject alerteGrilleTropGrande;
	
	/// <summary>
	/// Grille editing and poteau editing exclude each other: turning one on clears the other's
	/// selection (see changeGrilleEditable and changePoteauEditable).
	/// </summary>
	public static bool bGrillesEditables = false;
	public static bool bPoteauxEditables = false;
	
	public static int tailleAccessoireInsert = 2;
	public static bool bDragAccessoire = false;
	public static bool bDragAccessoireLache = false;
	public static int iAccessoirePalissade = 0;
	
	public palissade palissadeHaut;
	public palissade palissadeBas;
	public fronton frontonGauche;
	public fronton frontonDroite;
	public GameObject cameraUI;
	public GameObject cameraOculus;
	
	public Material matEntretoises;
	public Material matEntretoisesCacheVis;
	
	public static GameObject CapteurReceptionAccessoire = null;
	
	/// <summary>
	/// Goal fill settings for the left (butGauche…) and right (butDroite…) goals. The
	/// setRemplissage* methods write them and then ask the matching but to redraw.
	/// </summary>
	public static int butGaucheRemplissageCoteGauche = 2;
	public static int butGaucheRemplissageCoteDroite = 2;
	public static int butDroiteRemplissageCoteGauche = 2;
	public static int butDroiteRemplissageCoteDroite = 4;
	public static int butGaucheRemplissageHaut = 0;
	public static int butGaucheRemplissageBas = 0;
	public static int butDroiteRemplissageHaut = 0;
	public static int butDroiteRemplissageBas = 0;
	public static bool bPanneauOuvert = false;
	
	public CanvasGroup canvasGroupAfficherDim;
	public CanvasGroup canvasGroupAfficherMasquage;
	
	public Toggle ToggleAfficherPalissadesSeules;
	public Toggle ToggleAfficherFrontonsSeuls;
	public Toggle ToggleButBrGauche0;
	public Toggle ToggleButBrDroite0;
	
	//Variables.
	public static int coteTerrainChoisi = 2;
	/// <summary>
	/// Side of the goal being filled: 2 selects the left side, and any other value selects the
	/// right side, in setRemplissageCotesBut.
	/// </summary>
	int coteButChoisi = 2;
	public savePHP scriptPHP;
	public CanvasGroup canvaFooter;
	public CanvasGroup canvaPanneaux;
	public Button btnSauvegarder;
	
	public static bool bAccessoiresEffacables = false;
	
	public static bool bBloquerCamera = false;
	
	public static bool saveAndQuit = false;
	
	public bool bNouveauPasEnregistre = true;
	public static bool bBloquerNouveau = false;
	
	public static bool bEntretoiseVisible = false;
	
	public static bool bRemplirPiste = false;
	
	public static bool bAfficheFrontonsSeuls = false;
	public static bool bAfficheButsSeuls = false;

	// Use this for initialization
	void Awake () {
		// Static fields survive a scene reload, so the new-project flag and the save counter are
		// cleared each time this object wakes.
		bNouveauProjet = false;
		nbSave = 0;
		// Widths of the placeable objects in one shared unit; for example a 1.55 m grille is 155
		// and a 2 m one is 200.
		tailleObjets["poteau1"] = 10;
		tailleObjets["poteauVolley"] = 10;
		tailleObjets["poteauBut"] = 10;
		tailleObjets["grille1m"] = 100;
		tailleObjets["grille1m55"] = 155;
		tailleObjets["grille2m"] = 200;

		tailleObjets["butBresilien1m"] = 100;
		tailleObjets["butBresilien1m1"] = 100;
		tailleObjets["butBresilien1m20"] = 100;
		tailleObjets["butBresilien1m21"] = 100;
		tailleObjets["butBresilien2m"] = 200;
		tailleObjets["grilleAngleDroit"] = 110;
		tailleObjets["grilleAngleRond"] = 100;
		tailleObjets["grilleAngleRondBas"] = 100;
		tailleObjets["but"] = 310; //profondeur terrain réglementaire volley
		tailleObjets["accessoirePortail1m"] = 100;
		tailleObjets["accessoirePortail2m"] = 200;
		tailleObjets["accessoirePortail3m"] = 300;
		tailleObjets["accessoirePMR2m"] = 200;
		tailleObjets["accessoirePMR22m"] = 200;
		tailleObjets["poteauBasket"] = 10;
		tailleObjets["accessoireBanc"] = 200;
		tailleObjets["accessoireBanc2017"] = 200;
		tailleObjets["accessoireAppuiVelo"] = 100;
		tailleObjets["accessoirePoubelle"] = 50;
		tailleObjets["accessoireRackVelo"] = 100;
		
		// Depths are only set for the types listed here; a lookup for any other key returns null.
		profondeurObjets["butBresilien1m"] = 60;
		profondeurObjets["butBresilien1m1"] = 30;
		profondeurObjets["butBresilien1m20"] = 30;
		profondeurObjets["butBresilien1m21"] = 30;
		profondeurObjets["butBresilien2m"] = 100;
		profondeurObjets["accessoirePMR"] = 163;
		profondeurObjets["accessoirePMR2"] = 163;
		profondeurObjets["accessoireBanc"] = 80;
		profondeurObjets["accessoireBanc2017"] = 80;
		profondeurObjets["accessoirePoubelle"] = 80;
		
		//Textures.
		tabTexture[0] = map0;
		// Copies the eight inspector textures into the static array so that attribCouleurs can
		// pair them with lane colours.
		tabTexture[1] = map1;
		tabTexture[2] = map2;
		tabTexture[3] = map3;
		tabTexture[4] = map4;
		tabTexture[5] = map5;
		tabTexture[6] = map6;
		tabTexture[7] = map7;
		//Vous voulez modifier la gamme de couleurs ? Elles sont là.
		//Couleurs de piste.
		tabCouleur[0] = new Color (0.976f, 0.659f, 0.0f, 1.0f);
		// Each colour is set together with its display name at the same index; these two arrays
		// must stay the same length (28).
		tabNomCouleur[0] = "Jaune - RAL 1003";
		tabCouleur[1] = new Color (0.965f, 0.47f, 0.157f, 1.0f);
		tabNomCouleur[1] = "Orange - RAL 2003";
		tabCouleur[2] = new Color (0.655f, 0.161f, 0.125f, 1.0f);
		tabNomCouleur[2] = "Rouge - RAL 3000";
		tabCouleur[3] = new Color (0.42f, 0.11f, 0.137f, 1.0f);
		tabNomCouleur[3] = "Bordeaux - RAL 3004";
		tabCouleur[4] = new Color (0.000f, 0.310f, 0.486f, 1.0f);
		tabNomCouleur[4] = "Bleu - RAL 5010";
		tabCouleur[5] = new Color (0.000f, 0.490f, 0.690f, 1.0f); 
		tabNomCouleur[5] = "Bleu - RAL 5015";
		tabCouleur[6] = new Color (0.07f, 0.26f, 0.196f, 1.0f); 
		tabNomCouleur[6] = "Vert - RAL 6005";
		tabCouleur[7] = new Color (0.38f, 0.6f, 0.231f, 1.0f);
		tabNomCouleur[7] = "Vert - RAL 6018";
		tabCouleur[8] = new Color (0.31f, 0.325f, 0.345f, 1.0f);
		tabNomCouleur[8] = "Gris - RAL 7015";
		tabCouleur[9] = new Color (0.596f, 0.62f, 0.631f, 1.0f);
		tabNomCouleur[9] = "Gris - RAL 7040";
		tabCouleur[10] = new Color (0.945f, 0.925f, 0.882f, 1.0f);
		tabNomCouleur[10] = "Blanc - RAL 9010";
		tabCouleur[11] = new Color (0.153f, 0.161f, 0.169f, 1.0f);
		tabNomCouleur[11] = "Noir - RAL 9011";
		tabCouleur[12] = new Color (0.553f, 0.235f, 0.294f, 1.0f);
		tabNomCouleur[12] = "Red Indian - RAL 4002";
		//Couleur terrain.
		tabCouleur[13] = new Color (0.196f, 0.220f, 0.243f, 1.0f);
		// Ground colours, indices 13 to 21.
		tabNomCouleur[13] = "Enrobé gris";
		tabCouleur[14] = new Color (0.321f, 0.533f, 0.18f, 1.0f);
		tabNomCouleur[14] = "Gazon synthétique";
		tabCouleur[15] = new Color (0.016f, 0.404f, 0.459f, 1.0f);
		tabNomCouleur[15] = "Pacific Green";
		tabCouleur[16] = new Color (0.07f, 0.298f, 0.431f, 1.0f);
		tabNomCouleur[16] = "Blue Night";
		tabCouleur[17] = new Color (0.106f, 0.416f, 0.659f, 1.0f);
		tabNomCouleur[17] = "Ocean Blue";
		tabCouleur[18] = new Color (0.008f, 0.408f, 0.341f, 1.0f);
		tabNomCouleur[18] = "Mint Green";
		tabCouleur[19] = new Color (0.086f, 0.192f, 0.192f, 1.0f);
		tabNomCouleur[19] = "Green Stone";
		tabCouleur[20] = new Color (0.349f, 0.18f, 0.184f, 1.0f);
		tabNomCouleur[20] = "Red Rubis";
		tabCouleur[21] = new Color (0.694f, 0.533f, 0.329f, 1.0f);
		tabNomCouleur[21] = "Cream Toffee";
		//Couleur intérieur couvrant.
		tabCouleur[22] = new Color (0.823f, 0.823f, 0.823f, 1.0f);
		// Interior wood tones, indices 22 and 23.
		tabNomCouleur[22] = "Pin du nord";
		tabCouleur[23] = new Color (0.761f, 0.576f, 0.576f, 1.0f);
		tabNomCouleur[23] = "Sapelli";
		//Couleur Plastique.
		tabCouleur[24] = new Color (0.0f, 0.0f, 0.0f, 1.0f);
		// Plastic colours at 24 to 26; index 27 is kept apart as the inox colour.
		tabNomCouleur[24] = "Noir";
		tabCouleur[25] = new Color (0.361f, 0.361f, 0.361f, 1.0f);
		tabNomCouleur[25] = "Gris";
		tabCouleur[26] = new Color (0.223f, 0.118f, 0.118f, 1.0f);
		tabNomCouleur[26] = "Marron";
		tabCouleur[27] = new Color (0.776f, 0.808f, 0.823f, 1.0f);
		tabNomCouleur[27] = "Inox";

		bAfficheFrontonsSeuls = false;
		bAfficheButsSeuls = false;
		
		// Must run after the master palette is filled, since it copies from those entries.
		attribCouleurs();
	}

	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Builds each surface palette by picking entries from tabCouleur and tabNomCouleur, then
	/// applies the spacer visibility. The picks are not contiguous. The lane list starts with entry
	/// 12 and continues with entry i+14 for slot i (slot 3 gets entry 17). The ground list follows
	/// the order 13, 14, 15, 16, 17, 12, 18 to 21. The palissade/fronton list uses 13, 1, 5, 4, 3.
	/// Changing a palette means changing these index mappings, not the master table.
	/// </summary>
	private void attribCouleurs()
	{
		//On n'efface pas les lignes, elles servent si on met une gamme de couleurs autre.
		//Couleur piste.(8)
		couleursPiste[0] = tabCouleur[12];
		// Lane slot i also takes texture i, so the lane colour, texture and name arrays stay
		// aligned by index.
		texturePiste[0] = tabTexture[0];
		sCouleursPiste[0] = tabNomCouleur[12];
		couleursPiste[1] = tabCouleur[15];
		texturePiste[1] = tabTexture[1];
		sCouleursPiste[1] = tabNomCouleur[15];
		couleursPiste[2] = tabCouleur[16];
		texturePiste[2] = tabTexture[2];
		sCouleursPiste[2] = tabNomCouleur[16];
		couleursPiste[3] = tabCouleur[17];
		texturePiste[3] = tabTexture[3];
		sCouleursPiste[3] = tabNomCouleur[17];
		couleursPiste[4] = tabCouleur[18];
		texturePiste[4] = tabTexture[4];
		sCouleursPiste[4] = tabNomCouleur[18];
		couleursPiste[5] = tabCouleur[19];
		texturePiste[5] = tabTexture[5];
		sCouleursPiste[5] = tabNomCouleur[19];
		couleursPiste[6] = tabCouleur[20];
		texturePiste[6] = tabTexture[6];
		sCouleursPiste[6] = tabNomCouleur[20];
		couleursPiste[7] = tabCouleur[21];
		texturePiste[7] = tabTexture[7];
		sCouleursPiste[7] = tabNomCouleur[21];
		//Couleur terrain.(10)
		couleursTerrain[0] = tabCouleur[13];
		// Ground slot 5 takes master entry 12, which breaks the ascending order of the other
		// slots.
		sCouleursTerrain[0] = tabNomCouleur[13];
		couleursTerrain[1] = tabCouleur[14];
		sCouleursTerrain[1] = tabNomCouleur[14];
		couleursTerrain[2] = tabCouleur[15];
		sCouleursTerrain[2] = tabNomCouleur[15];
		couleursTerrain[3] = tabCouleur[16];
		sCouleursTerrain[3] = tabNomCouleur[16];
		couleursTerrain[4] = tabCouleur[17];
		sCouleursTerrain[4] = tabNomCouleur[17];
		couleursTerrain[5] = tabCouleur[12];
		sCouleursTerrain[5] = tabNomCouleur[12];
		couleursTerrain[6] = tabCouleur[18];
		sCouleursTerrain[6] = tabNomCouleur[18];
		couleursTerrain[7] = tabCouleur[19];
		sCouleursTerrain[7] = tabNomCouleur[19];
		couleursTerrain[8] = tabCouleur[20];
		sCouleursTerrain[8] = tabNomCouleur[20];
		couleursTerrain[9] = tabCouleur[21];
		sCouleursTerrain[9] = tabNomCouleur[21];
		//Couleur raquette.(8)
		couleursRaquette[0] = tabCouleur[15];
		// The racket-area palette is the ground palette without its first two entries (13 and 14).
		sCouleursRaquette[0] = tabNomCouleur[15];
		couleursRaquette[1] = tabCouleur[16];
		sCouleursRaquette[1] = tabNomCouleur[16];
		couleursRaquette[2] = tabCouleur[17];
		sCouleursRaquette[2] = tabNomCouleur[17];
		couleursRaquette[3] = tabCouleur[12];
		sCouleursRaquette[3] = tabNomCouleur[12];
		couleursRaquette[4] = tabCouleur[18];
		sCouleursRaquette[4] = tabNomCouleur[18];
		couleursRaquette[5] = tabCouleur[19];
		sCouleursRaquette[5] = tabNomCouleur[19];
		couleursRaquette[6] = tabCouleur[20];
		sCouleursRaquette[6] = tabNomCouleur[20];
		couleursRaquette[7] = tabCouleur[21];
		sCouleursRaquette[7] = tabNomCouleur[21];
		//Couleur palissade/fronton.(5)
		couleursPF[0] = tabCouleur[13];
		// Palissade/fronton colours: the ground colour 13 followed by four lane colours.
		sCouleursPF[0] = tabNomCouleur[13];
		couleursPF[1] = tabCouleur[1];
		sCouleursPF[1] = tabNomCouleur[1];
		couleursPF[2] = tabCouleur[5];
		sCouleursPF[2] = tabNomCouleur[5];
		couleursPF[3] = tabCouleur[4];
		sCouleursPF[3] = tabNomCouleur[4];
		couleursPF[4] = tabCouleur[3];
		sCouleursPF[4] = tabNomCouleur[3];
		//Couleur intérieur couvrant.(2)
		couleursBois[0] = tabCouleur[22];
		sCouleursBois[0] = tabNomCouleur[22];
		couleursBois[1] = tabCouleur[23];
		sCouleursBois[1] = tabNomCouleur[23];
		//Couleur icones couleurs bois.(2)
		couleursBoisIcones[0] = new Color(0.51f, 0.423f, 0.27f, 1.0f);
		// Icon swatches for the wood tones are fixed colours, separate from the wood colours
		// applied to the 3D model.
		couleursBoisIcones[1] = new Color(0.404f, 0.247f, 0.157f, 1.0f);
		
		//Couleur Plastique.
		couleursPlastique[0] = tabCouleur[24];
		// Plastic colours and their icon colours take the same three master entries.
		sCouleursPlastique[0] = tabNomCouleur[24];
		couleursPlastique[1] = tabCouleur[25];
		sCouleursPlastique[1] = tabNomCouleur[25];
		couleursPlastique[2] = tabCouleur[26];
		sCouleursPlastique[2] = tabNomCouleur[26];
		
		couleursPlastiqueIcones[0] = tabCouleur[24];
		couleursPlastiqueIcones[1] = tabCouleur[25];
		couleursPlastiqueIcones[2] = tabCouleur[26];
		
		couleurInox = tabCouleur[27];
		sCouleurInox = tabNomCouleur[27];
		
		// Applies the spacer alpha from the current bEntretoiseVisible, so the materials match
		// that flag from the start of the scene.
		majEntretoises();
	}
	
	/// <summary>
	/// Shows or hides the second child of the selected grille's parent; does nothing when no grille
	/// is selected, and needs that parent to have at least two children.
	/// </summary>
	public void changeAffichageGrille(bool bEtat)
	{
		if (grilleSelec != null)
		{
			grilleSelec.transform.parent.GetChild(1).gameObject.SetActive(bEtat);
		}
	}
	
	public void switchEffacerObjet(){
		etatEffacement = !etatEffacement;
	}
	
	public void changeTypeGrille(int typeGrille){
		// The parameter shadows the static typeGrille field, which this call leaves unchanged;
		// only the selected grille's mesh changes.
		grilleSelec.changeMesh(typeGrille);
	}
	
	public void changeHauteurGrille(int hauteurGrille){
		grilleSelec.changeHauteur(hauteurGrille, false);
	}
	
	/// <summary>
	/// Requires poteauSelec to be set; with no selection, this call throws a
	/// NullReferenceException.
	/// </summary>
	public void doublerPoteau(bool bDouble){
		poteauSelec.changeDoublePoteau(bDouble);
	}
	
	/// <summary>
	/// Turning grille editing off closes panel 31. Turning it on first deselects any poteau, then
	/// makes the alert overlay visible and clickable and shows the grille-edit alert.
	/// GameObject.Find only finds active objects, so both panels must be active in the scene.
	/// </summary>
	public void changeGrilleEditable(bool bEditable)
	{	
		bGrillesEditables = bEditable;
		if (!bEditable)
		{
			GameObject.Find("PanelE31").GetComponent<notifierAnimPanneaux>().ouvrirPanneau31(false);
		}
		else
		{
			if (poteauSelec != null){desactiverPoteauSelec();}
			CanvasGroup canvasAlertes = GameObject.Find("PanelAlertes").GetComponent<CanvasGroup>();
			canvasAlertes.alpha = 1.0f;
			canvasAlertes.blocksRaycasts = true;
			canvasAlertes.interactable = true;
			alerteGrilleEditable.SetActive(true);
		}
	}
	
	/// <summary>
	/// Mirror of changeGrilleEditable for poteaux: off closes panel 41, and on deselects any grille
	/// before showing the poteau-edit alert.
	/// </summary>
	public void changePoteauEditable(bool bEditable)
	{
		bPoteauxEditables = bEditable;
		if (!bEditable)
		{
			GameObject.Find("PanelE41").GetComponent<notifierAnimPanneaux>().ouvrirPanneau41(false);
		}
		else
		{
			if (grilleSelec != null){desactiverGrilleSelec();}
			CanvasGroup canvasAlertes = GameObject.Find("PanelAlertes").GetComponent<CanvasGroup>();
			canvasAlertes.alpha = 1.0f;
			canvasAlertes.blocksRaycasts = true;
			canvasAlertes.interactable = true;
			alertePoteauEditable.SetActive(true);
		}
	}
	
	/// <summary>
	/// Stores the accessory insert size. Only the value 2 makes the two PMR drag items visible,
	/// interactable and resized; any other value hides them. The portail drag item receives the new
	/// size in every case.
	/// </summary>
	public void changeTailleAccessoireInter(int valeur)
	{
		tailleAccessoireInsert = valeur;
		if (valeur == 2)
		{
			//PMR
			GameObject.Find("DragInsertAccessoirePMR").GetComponent<CanvasGroup>().alpha = 1.0f;
			GameObject.Find("DragInsertAccessoirePMR").GetComponent<CanvasGroup>().interactable = true;
			GameObject.Find("DragInsertAccessoirePMR").GetComponent<scriptDragAccessoire>().changeTailleAccessoire(valeur);
			
			GameObject.Find("DragInsertAccessoirePMR2").GetComponent<CanvasGroup>().alpha = 1.0f;
			GameObject.Find("DragInsertAccessoirePMR2").GetComponent<CanvasGroup>().interactable = true;
			GameObject.Find("DragInsertAccessoirePMR2").GetComponent<scriptDragAccessoire>().changeTailleAccessoire(valeur);
		}
		else
		{
			//PMR
			GameObject.Find("DragInsertAccessoirePMR").GetComponent<CanvasGroup>().alpha = 0f;
			GameObject.Find("DragInsertAccessoirePMR").GetComponent<CanvasGroup>().interactable = false;
			
			GameObject.Find("DragInsertAccessoirePMR2").GetComponent<CanvasGroup>().alpha = 0f;
			GameObject.Find("DragInsertAccessoirePMR2").GetComponent<CanvasGroup>().interactable = false;
		}
		
		GameObject.Find("DragInsertAccessoirePortail").GetComponent<scriptDragAccessoire>().changeTailleAccessoire(valeur);
	}
	
	/// <summary>
	/// Stores which side of the goal (2 for left, otherwise right) the next setRemplissageCotesBut
	/// call will fill.
	/// </summary>
	public void setRemplissageCotesButCoteBut(int coteBut){
		coteButChoisi = coteBut;
	}
	
	/// <summary>
	/// The field picked depends on both coteTerrainChoisi (2 for the left goal, otherwise the
	/// right) and coteButChoisi. For example, terrain side 3 with goal side 4 writes
	/// butDroiteRemplissageCoteDroite, and then the right fronton's but redraws that side.
	/// </summary>
	public void setRemplissageCotesBut(int valeur){
		if (coteTerrainChoisi == 2){
			if (coteButChoisi == 2){
				butGaucheRemplissageCoteGauche = valeur;
			}else{
				butGaucheRemplissageCoteDroite = valeur;
			}
			frontonGauche.GetComponentInChildren<but>().majBut(coteButChoisi); //modifier les 2
		}else{
			if (coteButChoisi == 2){
				butDroiteRemplissageCoteGauche = valeur;
			}else{
				butDroiteRemplissageCoteDroite = valeur;
			}
			frontonDroite.GetComponentInChildren<but>().majBut(coteButChoisi); //modifier les 2
		}
	}
	
	/// <summary>
	/// Top fill for the chosen goal; majFondBut gets 1 here and 0 for the bottom fill in
	/// setRemplissageBasBut.
	/// </summary>
	public void setRemplissageHautBut(int valeur){
		if (coteTerrainChoisi == 2){
			butGaucheRemplissageHaut = valeur;
			frontonGauche.GetComponentInChildren<but>().majFondBut(1);
		}else{
			butDroiteRemplissageHaut = valeur;
			frontonDroite.GetComponentInChildren<but>().majFondBut(1);
		}
	}

	public void setRemplissageBasBut(int valeur){
		if (coteTerrainChoisi == 2){
			butGaucheRemplissageBas = valeur;
			frontonGauche.GetComponentInChildren<but>().majFondBut(0);
		}else{
			butDroiteRemplissageBas = valeur;
			frontonDroite.GetComponentInChildren<but>().majFondBut(0);
		}
	}

	/// <summary>
	/// Forwards the basket choice to the but of the goal chosen by coteTerrainChoisi (2 for left,
	/// otherwise right) without storing it here.
	/// </summary>
	public void setBasketBut(int valeur){
		if (coteTerrainChoisi == 2){
			frontonGauche.GetComponentInChildren<but>().majPanierBasketBut(valeur);
		}else{
			frontonDroite.GetComponentInChildren<but>().majPanierBasketBut(valeur);
		}
	}
	
	public void switchPanneauOuvert(bool bOuvert){
		bPanneauOuvert = bOuvert;
	}

	/// <summary>
	/// Tells the grille to deactivate before dropping the reference, so its highlight state is
	/// reset and not left on.
	/// </summary>
	public void desactiverGrilleSelec()
	{
		if (grilleSelec != null)
		{
			grilleSelec.activerGrille(false);
			grilleSelec = null;
		}
	}
	
	public void desactiverPoteauSelec()
	{
		if (poteauSelec != null)
		{
			poteauSelec.activerPoteau(false);
			poteauSelec = null;
		}
	}
	
	/// <summary>
	/// Stores the flag and applies it to the platine objects found in the scene now;
	/// FindObjectsOfType skips inactive objects, so platines created later must read bPlatine
	/// themselves.
	/// </summary>
	public void switchPlatinesVisibles(bool bAfficher)
	{
		bPlatine = bAfficher;
		platine[] tabPlatine = FindObjectsOfType(typeof(platine)) as platine[];
		foreach(platine plat in tabPlatine)
		{
			plat.masquePlatine(bAfficher);
		}
	}
	
	/// <summary>
	/// Entering the protective-net mode clears any grille or poteau selection. Then, for each side
	/// t from 0 to 3, the toggle named "ToggleHauteurPB" + t + "0B" (for t = 2,
	/// "ToggleHauteurPB20B") is disabled and its text greyed if that side already reaches height 3.
	/// Otherwise the toggle is enabled with white text. Leaving the mode only clears the flag.
	/// </summary>
	public void switchModePareBallon(bool bOn)
	{
		bModePareBallon = bOn;
		
		if (bOn)
		{
			if (grilleSelec != null){desactiverGrilleSelec();}
			if (poteauSelec != null){desactiverPoteauSelec();}
			for( int t = 0; t<4; t++){
				Toggle t3m = GameObject.Find("ToggleHauteurPB"+t+"0B").GetComponent<Toggle>();
				if (CheckGrille3m(t)){
					t3m.interactable = false;
					t3m.GetComponentInChildren<Text>().color = new Color(0.706f,0.706f,0.706f);
				}else{
					t3m.interactable = true;
					t3m.GetComponentInChildren<Text>().color = new Color(1.0f,1.0f,1.0f);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Reports whether a side already has height 3. It returns true if that side's default frame
	/// height is 3, or if any level-1 grille under it has taille 3. Sides 0 and 1 are the upper and
	/// lower palissades, where angle grilles count only while bAnglesDansPalissade is true. Sides 2
	/// and 3 are the left and right frontons, where every level-1 grille counts. Any other value
	/// returns false.
	/// </summary>
	private bool CheckGrille3m(int palifronton){
		switch(palifronton){
			case 0:
				if(hauteurCadresDefaut0 == 3){
					return true;
				}
			
				grille[] tabGrilleHG;
				tabGrilleHG = palissadeHaut.GetComponentsInChildren<grille>();
				foreach(grille scriptGrille in tabGrilleHG){
					if(scriptGrille.niveau == 1){
						if(!scriptGrille.bAngle || (scriptGrille.bAngle && bAnglesDansPalissade)){
							if(scriptGrille.taille == 3){
								return true;
							}
						}
					}
				}
				return false;
			case 1:
				
				if(hauteurCadresDefaut1 == 3){
					return true;
				}
				
				grille[] tabGrilleBG;
				tabGrilleBG = palissadeBas.GetComponentsInChildren<grille>();
				foreach(grille scriptGrille in tabGrilleBG){
					if(scriptGrille.niveau == 1){
						if(!scriptGrille.bAngle || (scriptGrille.bAngle && bAnglesDansPalissade)){
							if(scriptGrille.taille == 3){
								return true;
							}
						}
					}
				}
				return false;
			case 2:
				if(hauteurCadresDefaut2 == 3){
					return true;
				}		
				
				grille[] tabGrilleG;
				tabGrilleG = frontonGauche.GetComponentsInChildren<grille>();
				foreach(grille scriptGrille in tabGrilleG){
					if(scriptGrille.niveau == 1){
						if(scriptGrille.taille == 3){
							return true;
						}
					}
				}
				return false;
				
			case 3:
			
				if(hauteurCadresDefaut3 == 3){
					return true;
				}		
				
				grille[] tabGrilleD;
				tabGrilleD = frontonDroite.GetComponentsInChildren<grille>();
				foreach(grille scriptGrille in tabGrilleD){
					if(scriptGrille.niveau == 1){
						if(scriptGrille.taille == 3){
							return true;
						}
					}
				}
				return false;
			default:
				return false;
		}
	}


	/// <summary>
	/// Clears the variant lists and puts the statics listed here back to their defaults, then
	/// reloads scene 0. Resetting them by hand is needed because a scene reload does not reset
	/// static fields. Fields not assigned here, such as bAnglesDansPalissade,
	/// bAccessoiresEffacables or the tailleObjets table, keep their current values across the
	/// reload.
	/// </summary>
	public void restartGame()
	{
		//vider les listes d'id de variantes, reset du nb de varianates sur le projet, pour une nouvelle chargée derrière
		accueil.tabIdVariantes.Clear();
		// Clearing the ids and the count together keeps accueil's variant list consistent before
		// the next project is loaded.
		accueil.tabDatesVariantes.Clear();
		accueil.nb_variantes = 0;
		
		bNouveauProjet = false;
		bBloquerNouveau = false;
		bRechargeUI = true;
		bVolley = true;
		bButBresilienGauche = false;
		bButBresilienDroite = false;
		largeurButBresilienDroite = 100;
		largeurButBresilienGauche = 100;
		angleType = 2;
		etatEffacement = false;
		bPareFilet = false;
		hauteurPareBallonDefaut0 = 0;
		hauteurPareBallonDefaut1 = 0;
		hauteurPareBallonDefaut2 = 0;
		hauteurPareBallonDefaut3 = 0;
		bPlatine = true;
		accessoireDepassePisteHaut = 0;
		accessoireDepassePisteBas = 0;
		hauteurCadresDefaut0 = 1;
		hauteurCadresDefaut1 = 1;
		hauteurCadresDefaut2 = 2;
		hauteurCadresDefaut3 = 2;
		bPanierBasketLateralGauche = false;
		bPanierBasketLateralDroite = false;
		hauteurPanierBasketLateralGauche = 1;
		hauteurPanierBasketLateralDroite = 0;
		bPanierBasketGauche = false;
		bPanierBasketDroite = false;
		hauteurPanierBasketGauche = 0;
		hauteurPanierBasketDroite = 0;
		espaceBasket = 600;
		typeGrille = 0;
		grilleSelec = null;
		poteauSelec = null;
		bModePareBallon = false;
		bGrillesEditables = false;
		bPoteauxEditables = false;
		tailleAccessoireInsert = 2;
		bDragAccessoire = false;
		bDragAccessoireLache = false;
		iAccessoirePalissade = 0;
		CapteurReceptionAccessoire = null;
		butGaucheRemplissageCoteGauche = 2;
		butGaucheRemplissageCoteDroite = 2;
		butDroiteRemplissageCoteGauche = 2;
		butDroiteRemplissageCoteDroite = 4;
		butGaucheRemplissageHaut = 0;
		butGaucheRemplissageBas = 0;
		butDroiteRemplissageHaut = 0;
		butDroiteRemplissageBas = 0;
		bPanneauOuvert = false;
		coteTerrainChoisi = 2;
		// Contact and project identifiers in accueil are reset as well, so the reloaded scene
		// starts with no project id or parent id.
		accueil.international = "33";
		accueil.telephone = 0;
		accueil.CodePostal = "0";
		accueil.id_projet = 0;
		accueil.id_parent = 0;
		accueil.ville = string.Empty;

		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Applies the same defaults as restartGame, except that bVolley becomes false, and does not
	/// reload the scene. It reads the project id from tabIdVariantes at the dropdown's index, so
	/// that list must have an entry for every option.
	/// </summary>
	public void chargerVariante()
	{
		bNouveauProjet = false;
		bBloquerNouveau = false;
		bRechargeUI = true;
		bVolley = false;
		bButBresilienGauche = false;
		bButBresilienDroite = false;
		largeurButBresilienDroite = 100;
		largeurButBresilienGauche = 100;
		angleType = 2;
		etatEffacement = false;
		bPareFilet = false;
		hauteurPareBallonDefaut0 = 0;
		hauteurPareBallonDefaut1 = 0;
		hauteurPareBallonDefaut2 = 0;
		hauteurPareBallonDefaut3 = 0;
		bPlatine = true;
		accessoireDepassePisteHaut = 0;
		accessoireDepassePisteBas = 0;
		hauteurCadresDefaut0 = 1;
		hauteurCadresDefaut1 = 1;
		hauteurCadresDefaut2 = 2;
		hauteurCadresDefaut3 = 2;
		bPanierBasketLateralGauche = false;
		bPanierBasketLateralDroite = false;
		hauteurPanierBasketLateralGauche = 1;
		hauteurPanierBasketLateralDroite = 0;
		bPanierBasketGauche = false;
		bPanierBasketDroite = false;
		hauteurPanierBasketGauche = 0;
		hauteurPanierBasketDroite = 0;
		espaceBasket = 600;
		typeGrille = 0;
		grilleSelec = null;
		poteauSelec = null;
		bModePareBallon = false;
		bGrillesEditables = false;
		bPoteauxEditables = false;
		tailleAccessoireInsert = 2;
		bDragAccessoire = false;
		bDragAccessoireLache = false;
		iAccessoirePalissade = 0;
		CapteurReceptionAccessoire = null;
		butGaucheRemplissageCoteGauche = 2;
		butGaucheRemplissageCoteDroite = 2;
		butDroiteRemplissageCoteGauche = 2;
		butDroiteRemplissageCoteDroite = 4;
		butGaucheRemplissageHaut = 0;
		butGaucheRemplissageBas = 0;
		butDroiteRemplissageHaut = 0;
		butDroiteRemplissageBas = 0;
		bPanneauOuvert = false;
		coteTerrainChoisi = 2;
		accueil.id_projet = accueil.tabIdVariantes[dropVariantes.value];
		
		// Any option except the last hides the footer and panels and disables saving. The last
		// option enables them instead; for example, with 3 options, the value 2 enables editing
		// and 0 or 1 disables it.
		if (dropVariantes.value < (dropVariantes.options.Count - 1))
		{
			canvaFooter.alpha = 0f;
			canvaFooter.interactable = false;
			canvaFooter.blocksRaycasts = false;
			
			canvaPanneaux.alpha = 0f;
			canvaPanneaux.interactable = false;
			canvaPanneaux.blocksRaycasts = false;
			
			btnSauvegarder.interactable = false;
		}
		else //nouveau ?
		{
			canvaFooter.alpha = 1f;
			canvaFooter.interactable = true;
			canvaFooter.blocksRaycasts = true;
			
			canvaPanneaux.alpha = 1f;
			canvaPanneaux.interactable = true;
			canvaPanneaux.blocksRaycasts = true;
			
			btnSauvegarder.interactable = true;
		}
		// Opens the project chosen above through the savePHP script, once the UI state has been
		// set.
		scriptPHP.ouvertureProjet(true);
	}
		
	/// <summary>
	/// Clears and rebuilds the lines of both palissades; the frontons are not touched. Passing
	/// false does nothing.
	/// </summary>
	public void forcerMajLigne(bool bForcer)
	{
		if (bForcer)
		{
			palissadeHaut.RazLigne(null);
			palissadeHaut.majLigne();
			
			palissadeBas.RazLigne(null);
			palissadeBas.majLigne();
		}
	}
	
	public void switchGrilleAnglePalissade(bool bPalissade)
	{
		// Palissade layout depends on this flag, so both lines are rebuilt right after it changes.
		bAnglesDansPalissade = bPalissade;
		forcerMajLigne(true);
	}
	
	public void switchBAccessoiresEffacables(bool bEffacable)
	{
		bAccessoiresEffacables = bEffacable;
	}
	
	/// <summary>
	/// Toggles fullscreen: a window becomes fullscreen at the current screen resolution, and
	/// fullscreen falls back to a 960×600 window.
	/// </summary>
	public void swithGlobal()
	{
		if (!Screen.fullScreen)
		{
			Resolution reso = Screen.currentResolution;
			Screen.SetResolution(reso.width, Screen.currentResolution.height, true);
		}
		else
		{
			Screen.SetResolution(960, 600, false);
		}
	}
	
	public void switchSaveAndQuit()
	{
		// Only raises the static flag; this method neither saves nor quits.
		saveAndQuit = true;
	}
	
	public void QuitterAppli()
	{
		Application.Quit();
	}
	
	public void razHauteurPB()
	{
		hauteurPareBallonDefaut0 = 0;
		hauteurPareBallonDefaut1 = 0;
		hauteurPareBallonDefaut2 = 0;
		hauteurPareBallonDefaut3 = 0;
	}
	
	public void lancerAideVideo()
	{
		// Opens a fixed help video address with the platform's default handler.
		Application.OpenURL("https://www.youtube.com/watch?v=kCbqtW8AEi0");
	}
	
	/// <summary>
	/// Spacer visibility is set through the alpha of the two materials, so every renderer using
	/// those materials changes at once.
	/// </summary>
	public void switchEntretoises(bool bAfficher)
	{
		bEntretoiseVisible = bAfficher;
		
		majEntretoises();
		
		Color col = matEntretoises.color;
		Color col2 = matEntretoisesCacheVis.color;
		if(!bEntretoiseVisible){
			col.a = 0.0f;
			col2.a = 0.0f;
		}else{
			col.a = 1.0f;
			col2.a = 1.0f;
		}
		matEntretoises.color = col;
		matEntretoisesCacheVis.color = col2;
	}
	
	/// <summary>
	/// Sets alpha to 1 when bEntretoiseVisible is true and to 0 otherwise, keeping each material's
	/// RGB; called from attribCouleurs and switchEntretoises.
	/// </summary>
	private void majEntretoises()
	{
		Color col = matEntretoises.color;
		Color col2 = matEntretoisesCacheVis.color;
		if(!bEntretoiseVisible){
			col.a = 0.0f;
			col2.a = 0.0f;
		}else{
			col.a = 1.0f;
			col2.a = 1.0f;
		}
		matEntretoises.color = col;
		matEntretoisesCacheVis.color = col2;
	}
	
	/// <summary>
	/// Converts the layer name to its index and applies it recursively.
	/// </summary>
	public static void ChangeLayers(GameObject go, string name){
		ChangeLayers2(go, LayerMask.NameToLayer(name));
	}
	
	/// <summary>
	/// Sets the layer on go and on its descendants. Any child holding a pelouse component is
	/// skipped together with its whole subtree, while the root itself is always changed.
	/// </summary>
	public static void ChangeLayers2(GameObject go, int layer){
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			if (child.GetComponent<pelouse>() == null)
			{
				ChangeLayers2(child.gameObject, layer);
			}
		}
	}
	
	/// <summary>
	/// Swaps the two panels: hiding the dimensions makes the masking controls visible and
	/// interactable, and showing them does the reverse.
	/// </summary>
	public void afficheDimensionsInfo(bool bAffiche){
		if(!bAffiche){
			canvasGroupAfficherDim.alpha = 0.0f;
			canvasGroupAfficherMasquage.alpha = 1.0f;
			canvasGroupAfficherMasquage.interactable = true;
		}else{
			canvasGroupAfficherDim.alpha = 1.0f;
			canvasGroupAfficherMasquage.alpha = 0.0f;
			canvasGroupAfficherMasquage.interactable = false;
		}
	}
	
	/// <summary>
	/// The toggle is only cleared on the hide path. Setting isOn invokes that toggle's listeners
	/// when the value actually changes.
	/// </summary>
	public void afficherFrontonsSeuls(bool bAfficher)
	{
		if(!bAfficher){
			ToggleAfficherFrontonsSeuls.isOn = false;
			ShowPalissades();
		}else{
            HidePalissades();
		}     
	}
	
	/// <summary>
	/// Hiding frontons also forces the palissades-only toggle on, which invokes its listeners if it
	/// was off.
	/// </summary>
	public void afficherButsSeuls(bool bAfficher)
	{
        if (!bAfficher)
        {
            ShowFrontons();
        }
        else
        {
			ToggleAfficherPalissadesSeules.isOn = true;
            HideFrontons();
		}
    }
    
    /// <summary>
    /// Index 0 is the UI camera, and 1 and 2 are the first camera (inactive ones included) under
    /// each fronton's butFronton. Indices 3 and 4 stay null and are skipped by the callers' null
    /// checks. The lookup throws if a butFronton holds no camera.
    /// </summary>
    Camera[] getCameras()
	{
        Camera[] myCameras = new Camera[5];
        myCameras[0] = cameraUI.GetComponent<Camera>();
        myCameras[1] = frontonGauche.butFronton.GetComponentsInChildren<Camera>(true)[0];
        myCameras[2] = frontonDroite.butFronton.GetComponentsInChildren<Camera>(true)[0];
		return myCameras;    
	}
	
	/// <summary>
	/// Adds the Palissades layer bit to each camera's culling mask; for example, if that layer were
	/// 9, the mask gains 1 &lt;&lt; 9 = 512 while other bits stay as they are.
	/// </summary>
	void ShowPalissades(){
		bAfficheFrontonsSeuls = false;
		Camera[] camTrans = getCameras();
		foreach (Camera cam in camTrans)
		{
			if (cam != null)
				cam.cullingMask |= 1 << LayerMask.NameToLayer("Palissades");
		}
	}

	/// <summary>
	/// Adds the Frontons layer bit to each camera's mask in the same way.
	/// </summary>
	void ShowFrontons(){
		bAfficheButsSeuls =false;
		Camera[] camTrans = getCameras();
		foreach (Camera cam in camTrans)
		{
			if (cam != null)
				cam.cullingMask |= 1 << LayerMask.NameToLayer("Frontons");
		}  
	}

	/// <summary>
	/// Clears the Palissades bit with AND NOT, leaving every other layer visible, and records the
	/// fronton-only state.
	/// </summary>
	void HidePalissades(){
        bAfficheFrontonsSeuls = true;
		Camera[] camTrans = getCameras();
		foreach (Camera cam in camTrans)
		{
			if (cam != null)
				cam.cullingMask &= ~(1 << LayerMask.NameToLayer("Palissades"));
		}    
	}
	
	/// <summary>
	/// Clears the Frontons bit in the same way and records the goal-only state.
	/// </summary>
	void HideFrontons(){
        bAfficheButsSeuls = true;
		Camera[] camTrans = getCameras();
		foreach (Camera cam in camTrans)
		{
			if (cam != null)
				cam.cullingMask &= ~(1 << LayerMask.NameToLayer("Frontons"));
		}    
	}
	
	/// <summary>
	/// Turning the combined goal on sets the width to 102 and switches the panel's first toggle on.
	/// Each sibling toggle's listeners are swapped for an empty event and restored afterwards, so
	/// that switching ToggleButBrGauche0 on does not invoke any of their handlers. Turning it off
	/// only clears the flag.
	/// </summary>
	public void changeCombineBresilienGauche(bool bAffiche){
		bCombineBresilienGauche = bAffiche;
		if(bAffiche){
			largeurButBresilienGauche = 102;
			Transform panelGauche = ToggleButBrGauche0.transform.parent;
			Toggle[] tGauche = panelGauche.GetComponentsInChildren<Toggle>();
			Toggle.ToggleEvent[] teG = new Toggle.ToggleEvent[tGauche.Length];
			for(int i=0; i<tGauche.Length; i++){
				// Stores the current listener set at index i; it is put back in the loop below.
				teG.SetValue(tGauche[i].onValueChanged, i);
				tGauche[i].onValueChanged = new Toggle.ToggleEvent();
			}
			ToggleButBrGauche0.isOn = true;
			for(int i=0; i<tGauche.Length; i++){
				tGauche[i].onValueChanged = teG[i];
			}
		}
	}

	/// <summary>
	/// Same as changeCombineBresilienGauche for the right goal's toggle panel.
	/// </summary>
	public void changeCombineBresilienDroite(bool bAffiche){
		bCombineBresilienDroite = bAffiche;
		if(bAffiche){
			largeurButBresilienDroite = 102;
			Transform panelDroite = ToggleButBrDroite0.transform.parent;
			Toggle[] tDroite = panelDroite.GetComponentsInChildren<Toggle>();
			Toggle.ToggleEvent[] teD = new Toggle.ToggleEvent[tDroite.Length];
			for(int i=0; i<tDroite.Length; i++){
				teD.SetValue(tDroite[i].onValueChanged, i);
				tDroite[i].onValueChanged = new Toggle.ToggleEvent();
			}
			ToggleButBrDroite0.isOn = true;
			for(int i=0; i<tDroite.Length; i++){
				tDroite[i].onValueChanged = teD[i];
			}
		}
	}
	
	/// <summary>
	/// Side 3 updates the right goal and any other value updates the left one. For the values 2 and
	/// 3 this matches the side mapping used by the setRemplissage methods.
	/// </summary>
	public void switchPanierBasketPrincipal(bool bAfficher)
	{
		if (coteTerrainChoisi == 3)
		{
			bButPanierBasketPrincipalDroite = bAfficher;
			frontonDroite.majGrillesPanneauBut();
		}else
		{
			bButPanierBasketPrincipalGauche = bAfficher;
			frontonGauche.majGrillesPanneauBut();
		}
	}
	
	/// <summary>
	/// Stores the high-grille flag for the chosen goal and has that fronton rebuild its goal
	/// grilles.
	/// </summary>
	public void switchGrillesHautesPrincipal(bool bAfficher)
	{
		if (coteTerrainChoisi == 3)
		{
			bGrilleHauteButDroite = bAfficher;
			frontonDroite.majGrillesPanneauBut();
		}else
		{
			bGrilleHauteButGauche = bAfficher;
			frontonGauche.majGrillesPanneauBut();
		}
	}
	
	/// <summary>
	/// Acts only on the right fronton's goal, and only when its butFronton is set.
	/// </summary>
	public void majPersos3D(){
	   	if(frontonDroite.butFronton != null)
		{
	   		frontonDroite.butFronton.GetComponent<but>().affichePersosSeconds();
	    }
    }
}
