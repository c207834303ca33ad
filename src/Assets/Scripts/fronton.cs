/*
 * Builds one end line of the pitch behind a goal as a row of 25 cm cells. majLigne measures and
 * rounds the width left between the corners and sizes the cell arrays. A chain of calls then puts
 * the goal on the centre cell, adds corner pieces and splits each side into grid panels between
 * posts, and construireLigne instantiates the matching prefabs from Resources under this object.
 * The instance whose ligneActu is 2 also moves the side fences, rescales the pitch floor and lines
 * and refreshes the width shown in the UI. The cell arrays, case50 and posObjets are shared state
 * read later by the accessory, sensor-block, height and lookup methods, so majLigne must run
 * before those.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Cells are indexed from 1 and index 0 of every array is left unused; odd indices are post
/// positions and even ones are panel cells.
/// </summary>
public class fronton : MonoBehaviour {

	/// <summary>
	/// Usable width in centimetres: the pitch width, minus twice the amount by which each corner
	/// piece exceeds 100, minus 10.
	/// </summary>
	private int largeur;
	/// <summary>
	/// largeur rounded down to a multiple of 50, possibly lowered by another 50 in majLigne; the
	/// built pieces may fill this length plus 50 cm at most.
	/// </summary>
	private int largeurArrondie;
	/// <summary>
	/// Number of 25 cm cells, four per metre; the arrays are resized to nbCases + 1.
	/// </summary>
	private int nbCases;
	/// <summary>
	/// Index of the centre cell where the goal is placed; it is odd, so it falls on a post position
	/// of tabBase.
	/// </summary>
	public int case50;
	/// <summary>
	/// Reference pattern with poteau1 on odd indices and intervalle on even ones; apart from that,
	/// only setButs writes into it.
	/// </summary>
	public string[] tabBase = new string[10];
	/// <summary>
	/// Layout that is actually built: the name of the goal, goal post, corner piece, post or grid
	/// panel for each cell, with null meaning not yet assigned.
	/// </summary>
	public string[] tabConstruction = new string[10];
	public string[] tabAccessoiresPoubelle = new string[10];
	/// <summary>
	/// Accessory name per post index, written by ajoutAccessoire and cleared by
	/// suppressionAccessoire; a filled slot gets no sensor block.
	/// </summary>
	public string[] tabAccessoiresVelo = new string[10];

	int deltaButsBresilien;

	/// <summary>
	/// Side fence whose posObjets gives the gap between the fences; its end grids are refreshed
	/// from here when Global.bAnglesDansPalissade is false.
	/// </summary>
	public GameObject palissadeRef;
	public GameObject palissadeRefBas;

	/// <summary>
	/// Initialised from piste's static values when the component is created; majLigne reads them
	/// again before each rebuild.
	/// </summary>
	public int longueurTerrain = piste.longueurTerrain;
	public int largeurTerrain = piste.largeurTerrain;

	/// <summary>
	/// Running length in metres of the non-post pieces laid along the line; the terrain, UI and
	/// sensor code also use it as the line length.
	/// </summary>
	public float posObjets;

	/// <summary>
	/// Goal object from the last build; RazLigne clears it.
	/// </summary>
	public GameObject butFronton;

	public GameObject frontonGauche;
	public GameObject frontonDroite;
	public GameObject cercleCentreTerrain;
	public GameObject Terrain0;
	public majUIcouleurs scriptCouleurs;
	public GameObject ConteneurCapteursPoubelle;
	public GameObject ConteneurCapteursVelo;
	/// <summary>
	/// First and last level-1 grid panels of this line, set by construireLigne.
	/// </summary>
	public grille premiereGrille;
	public grille derniereGrille;
	public GameObject FiletVolley;
	/// <summary>
	/// 2 for this line and 3 for the opposite one; it selects rotations, UI object names and
	/// per-line defaults, and decides which instance finishes the scene setup.
	/// </summary>
	int ligneActu = 2;

	// Use this for initialization
	void Start () {
		if (gameObject.name.Contains("Droite")) {
			ligneActu = 3;
		}
	}

	public int getLigneActu()
	{
		return ligneActu;
	}

	/// <summary>
	/// Entry point for a rebuild: clears the line, recomputes the width and cell count, then
	/// creerTableaux runs the rest of the build chain.
	/// </summary>
	public void majLigne()
	{
		RazLigne ();
		longueurTerrain = piste.longueurTerrain;
		largeurTerrain = piste.largeurTerrain;
		largeur = largeurTerrain;

		// With corners, each corner piece takes its size beyond 100 cm off each side; a corner
		// size of 150 removes 2 × 50 = 100 cm.
		if (Global.angleType > 0) {
			string sAngle = "grilleAngleDroit";
			if (Global.angleType == 1) {
				sAngle = "grilleAngleRond";
			}
			int iLargeurAngle = int.Parse (Global.tailleObjets [sAngle].ToString ());
			largeur -= 2 * (iLargeurAngle - 100);
		}

		largeur -= 10;

		// Rounds down to a multiple of 50. With largeur 1990, 19.9 has fraction 0.9, which gives
		// (19 + 0.5) × 100 = 1950; with 1840, fraction 0.4 gives 1800.
		if (largeur / 100f - Mathf.Floor (largeur / 100f) < 0.5f) {
			largeurArrondie = Mathf.FloorToInt(Mathf.Floor (largeur / 100f) * 100f);
		} else {
			largeurArrondie = Mathf.FloorToInt(((Mathf.Floor (largeur / 100f)) + 0.5f)*100f);
		}

		// Four cells per metre plus the closing post: 1950 gives 78 + 1 = 79. largeurArrondie is a
		// multiple of 50, so nbCases is always odd.
		nbCases = (largeurArrondie * 4 / 100) + 1;

		// Forces nbCases into the form 4k + 1 so the centre lands on an odd index. For 79,
		// floor(79/2) = 39 is odd, so nbCases becomes 77 and the width 1900; 73 (floor 36) is
		// kept.
		if(Mathf.Floor(nbCases / 2f) % 2 != 0)
		{
			nbCases -= 2;
			largeurArrondie -= 50;
		}

		// With nbCases = 4k + 1, case50Theo = 2k + 1 is odd: 77 gives 39 and 73 gives 37.
		int case50Theo = (nbCases + 1) / 2;
			
		if (case50Theo % 2 == 0) {
			case50 = case50Theo - 1;
		} else if (case50Theo - Mathf.Ceil (case50Theo) == 0) {
			case50 = case50Theo;
		} else {
			case50 = case50Theo - 2;
		}

		creerTableaux ();
	}

	/// <summary>
	/// Empties the line by destroying every child, clearing the arrays and forgetting the goal, so
	/// a rebuild starts from nothing; it is also called mid-build when a layout cannot be
	/// completed.
	/// </summary>
	void RazLigne()
	{
		deltaButsBresilien = 0;

		// Unity defers Destroy to the end of the frame, so these children stay in the hierarchy
		// until then.
		foreach (Transform child in gameObject.transform) {
			Destroy (child.gameObject);
		}

		foreach (Transform child in gameObject.transform) {
			Destroy (child.gameObject);
		}


		System.Array.Clear (tabBase, 0, tabBase.Length);
		System.Array.Clear (tabConstruction, 0, tabConstruction.Length);
		System.Array.Clear (tabAccessoiresPoubelle, 0, tabAccessoiresPoubelle.Length);
		System.Array.Clear (tabAccessoiresVelo, 0, tabAccessoiresPoubelle.Length);


		butFronton = null;

		// Back at the origin, pieces that construireLigne instantiates at world positions keep
		// those coordinates relative to this object once parented.
		gameObject.transform.position = new Vector3 (0f, 0f, 0f);
		gameObject.transform.Rotate (new Vector3 (0f, 0f, 0f));
	}

	/// <summary>
	/// After RazLigne's clear, the resized arrays hold only nulls; tabBase then gets the
	/// alternating post/intervalle pattern, and the goal and corners are placed on top.
	/// </summary>
	void creerTableaux()
	{
		System.Array.Resize<string> (ref tabBase, nbCases + 1);
		System.Array.Resize<string> (ref tabConstruction, nbCases + 1);

		System.Array.Resize<string> (ref tabAccessoiresPoubelle, nbCases + 1);
		System.Array.Resize<string> (ref tabAccessoiresVelo, nbCases + 1);

		for (int i = 1; i < tabBase.Length; i++) {
			string v = string.Empty;
			if (i % 2 == 0) {
				v = "intervalle";
			} else {			
				v = "poteau1";
			}

			tabBase [i] = v;
		}

		setButs ();
		setCasesAngles ();
	}

	/// <summary>
	/// Marks the centre cell as but in both arrays, then setCasesButs extends the goal over its
	/// neighbours.
	/// </summary>
	void setButs()
	{
		string sTypeBut = "but";
		tabBase [case50] = sTypeBut;
		tabConstruction [case50] = tabBase [case50];

		setCasesButs ();
	}

	void setCasesButs()
	{
		int nbCasesButsPlus = 5;
		int nbCasesButsMoins = 5;

		// The goal covers case50 − 5 through case50 + 5, eleven cells, with a poteauBut just
		// outside each end. For case50 = 39 the goal spans 34–44 and the goal posts sit at 33 and
		// 45, both odd.
		int iBorne1 = case50 - nbCasesButsMoins;
		int iBorne2 = case50 + nbCasesButsPlus + 1;

		for (int i = iBorne1; i < iBorne2; i++) {
			tabConstruction [i] = tabBase [case50];
		}
		tabConstruction [iBorne1 - 1] = "poteauBut";
		tabConstruction [iBorne2] = "poteauBut";
	}

	/// <summary>
	/// Fills four cells at each end according to Global.angleType and puts a poteau1 where the
	/// corner stops, then fills the remaining gaps.
	/// </summary>
	void setCasesAngles()
	{
		// Values above 3 are reset to 0 in the global setting itself; a value of 3 matches no case
		// and leaves both ends untouched.
		if (Global.angleType > 3) {
			Global.angleType = 0;
		}

		switch (Global.angleType)
		{
		// No corners: posts go on both extreme cells, and any corner piece names left near the
		// ends are removed.
		case 0:
			tabConstruction [1] = "poteau1";
			for (int i = 2; i < 6; i++) {
				if (tabConstruction [i] != null && tabConstruction [i].Contains ("Angle")) {
					tabConstruction [i] = null;
				}
			}

			tabConstruction [tabConstruction.Length - 1] = "poteau1";
			for (int i = tabConstruction.Length - 5; i < tabConstruction.Length - 2; i++) {
				if (tabConstruction [i] != null && tabConstruction [i].Contains ("Angle")) {
					tabConstruction [i] = null;
				}
			}			
			break;
		// Round corners: cells 1–4 and the last four cells are corner pieces, with poteau1 at cell
		// 5 and at Length − 5, where the grids begin.
		case 1:
			string mAngle = "grilleAngleRond";
			for (int i = 1; i < 5; i++) {
				tabConstruction [i] = mAngle;
			}
			tabConstruction [5] = "poteau1";

			for (int i = tabConstruction.Length - 4; i < tabConstruction.Length; i ++) {
				tabConstruction [i] = mAngle;
			}
			tabConstruction [tabConstruction.Length - 5] = "poteau1";

			break;
		case 2:
			for (int i = 1; i < 5; i++) {
				tabConstruction [i] = "grilleAngleDroit";
			}
			tabConstruction [5] = "poteau1";
			for (int i = tabConstruction.Length - 4; i < tabConstruction.Length; i ++) {
				tabConstruction [i] = "grilleAngleDroit";
			}
			tabConstruction [tabConstruction.Length - 5] = "poteau1";

		break;

		}

		remplirIntervalles ();
	}

	/// <summary>
	/// Lists post indices in ascending order and notes where the two goal posts sit in that list.
	/// Gaps are filled from the goal outward: the left side walks a reversed copy toward index 1,
	/// the right side walks the ascending list toward the end. With no corners and 73 cells, the
	/// posts are [1, 31, 43, 73] and the goal posts sit at list positions 1 and 2.
	/// </summary>
	void remplirIntervalles()
	{
		ArrayList tabIndice = new ArrayList ();
		ArrayList tabIndiceInverse = new ArrayList ();
		int[] indicesButs = new int[2];
		int iIndexCaseBut = 0;
		for (int i = 1; i < tabConstruction.Length; i++) {
			if ((tabConstruction [i] == "poteau1") || (tabConstruction [i] == "poteauBut")) {
				tabIndice.Add (i);
				tabIndiceInverse.Add (i);
				if (tabConstruction [i] == "poteauBut") {
				    indicesButs [iIndexCaseBut] = tabIndice.Count - 1;
					iIndexCaseBut++;
				}
			}
		}

		// Position 0 means no post lies before the left goal post, or none was found; in that case
		// nothing is built.
		if (indicesButs [0] != 0) {
			tabIndiceInverse.Reverse ();
			// Position of the left goal post in the reversed list: [73, 43, 31, 1] gives 2.
			int iIndiceReel = tabIndiceInverse.IndexOf (tabIndice [indicesButs [0]]);
		
			remplirFronton (tabIndiceInverse, iIndiceReel, 0);
		} else {
			return;
		}

		if (indicesButs [1] != 0) {
			remplirFronton (tabIndice, indicesButs [1], 1);
		}else {
			return;
		}
		// deux poteaux à 50 cm : RazLigne a vidé le tableau, la ligne ne se construit pas
		if (tabConstruction [1] != null) {
			construireLigne ();
		}
	}

	/// <summary>
	/// Calls CreerGrille for each consecutive pair of posts from the goal post outward. CreerGrille
	/// may insert an intermediate post, and Count is re-read on every pass, so the new pairs are
	/// processed too.
	/// </summary>
	void remplirFronton(ArrayList tabPoteauxInter, int indicePoteau, int poteauButRef)
	{
		if (poteauButRef == 0) {
			for (int i = indicePoteau; i < tabPoteauxInter.Count - 1; i++) {
				CreerGrille (tabPoteauxInter, i, 0);
			}
		} else {
			for (int i = indicePoteau; i < tabPoteauxInter.Count - 1; i++) {
				CreerGrille (tabPoteauxInter, i, 1);
			}
		}
	}

	/// <summary>
	/// Fills the cells between one pair of posts. indice2 is the lower index and indice1 the
	/// higher; sens 1 fills upward from indice2, sens 0 fills downward from indice1, so filling
	/// always starts at the post nearer the goal. In the example, 31→1 is 30 cells: posts are added
	/// at 23, 15 and 7 with grille2m panels, and the last 6 cells take grille1m55.
	/// </summary>
	void CreerGrille(ArrayList tabPoteauxInter, int indiceTableau, int sens)
	{
		int indice2, indice1, indiceCentre;
 		if (sens == 0) {
			indice1 = (int)tabPoteauxInter [indiceTableau];
			indice2 = (int)tabPoteauxInter [(indiceTableau + 1)];
		indiceCentre = indice1 - 1;
		} else {
			indice2 = (int)tabPoteauxInter [indiceTableau];
			indice1 = (int)tabPoteauxInter [(indiceTableau + 1)];
		indiceCentre = indice1 - 1;
		}

		// A cell already set next to the far post means the pair is already filled, so it is left
		// alone.
		if (tabConstruction [indiceCentre] == null || tabConstruction [indiceCentre] == string.Empty) {

			switch (indice1 - indice2) {
			case 0:
				return;
			case 2:
				// No panel fits a two-cell gap, so the whole line is abandoned here.
				RazLigne ();
				break;
			case 4:
				if (sens == 1) {
					// The three cells strictly between posts four apart.
					for (int i = indice2 + 1; i < indice2 + 4; i++) {
						tabConstruction [i] = "grille1m";
					}
				} else {
					for (int i = indice1 - 1; i > indice1 - 4; i--) {
						tabConstruction [i] = "grille1m";
					}
				}
				break;
			case 6:
			case 10:
			case 12:			
				// For 10 or 12 cells a post is placed 6 cells from the near post, leaving 4 or 6
				// cells for the next pair; an existing poteauBut at that index keeps its name.
				if ((indice1 - indice2) > 6) {
					if (sens == 1) {
						tabPoteauxInter.Insert (indiceTableau + 1, indice2 + 6);
						if (tabConstruction [indice2 + 6] != "poteauBut") {
							tabConstruction [indice2 + 6] = "poteau1";
						}
					} else {
						tabPoteauxInter.Insert (indiceTableau + 1, indice1 - 6);
						if (tabConstruction [indice1 - 6] != "poteauBut") {
							tabConstruction [indice1 - 6] = "poteau1";
						}
					}
				}
				if (sens == 1) {
					for (int i = indice2 + 1; i < indice2 + 6; i++) {
						tabConstruction [i] = "grille1m55";
					}
				} else {
					for (int i = indice1 - 1; i > indice1 - 6; i--) {
						tabConstruction [i] = "grille1m55";
					}
				}
				break;
			case 8:
			case 14:
			case 16:
	
				// For 14 or 16 cells the new post goes 8 cells out, leaving 6 or 8.
				if ((indice1 - indice2) > 8) {
					if (sens == 1) {
						tabPoteauxInter.Insert (indiceTableau + 1, indice2 + 8);
						if (tabConstruction [indice2 + 8] != "poteauBut") {
							tabConstruction [indice2 + 8] = "poteau1";
						}					
					} else {
						tabPoteauxInter.Insert (indiceTableau + 1, indice1 - 8);
						if (tabConstruction [indice1 - 8] != "poteauBut") {
							tabConstruction [indice1 - 8] = "poteau1";
						}					
					}
				}
				if (sens == 1) {
					for (int i = indice2 + 1; i < indice2 + 8; i++) {
						tabConstruction [i] = "grille2m";
					}
				} else {
					for (int i = indice1 - 1; i > indice1 - 8; i--) {
						tabConstruction [i] = "grille2m";
					}
				}
				break;
			// Longer gaps take a grille2m and a post 8 cells out, and the rest is handled on the
			// next passes: 22 cells become 8 + 8 + 6.
			default:
				if (sens == 1) {
					tabPoteauxInter.Insert (indiceTableau + 1, indice2 + 8);				
					if (tabConstruction [indice2 + 8] != "poteauBut") {
						tabConstruction [indice2 + 8] = "poteau1";
					}
				} else {
					tabPoteauxInter.Insert (indiceTableau + 1, indice1 - 8);
					if (tabConstruction [indice1 - 8] != "poteauBut") {
						tabConstruction [indice1 - 8] = "poteau1";
					}
				}

				if (sens == 1) {
					for (int i = indice2 + 1; i < indice2 + 8; i++) {
						tabConstruction [i] = "grille2m";
					}
				} else {
					for (int i = indice1 - 1; i > indice1 - 8; i--) {
						tabConstruction [i] = "grille2m";
					}
				}
				break;
			}
		}
	}

	void construireLigne()
	{
		grille gFirstGrille = null;
		grille gLastGrille = null;
		string stringPrecedent = string.Empty;
		posObjets = 0;

		float posObjetsPalissade = palissadeRef.GetComponent<palissade> ().posObjets;
		float posX;
		posX = palissadeRef.transform.position.x;

		float espaceEntrePalis = posObjetsPalissade / 2f;

		int iPositionAvecAngle = 0;
		int iLargeur = largeurArrondie;
		bool bFirstGrille = false;
		bool bLastGrille = false;
		grille grillePrecedente = null;

		if (Global.angleType > 0) {
			iPositionAvecAngle += Mathf.FloorToInt (posX * 100f);
			if (Global.angleType == 1) {				
				iLargeur = largeur - int.Parse(Global.tailleObjets["grilleAngleRond"].ToString());
			}else {
				iLargeur = largeur - int.Parse(Global.tailleObjets["grilleAngleDroit"].ToString());
			}

		}

		for (int n = 2; n < tabConstruction.Length - 1; n++) {

			// Corner cells get no object here; only the else branch handles them.
			if (!tabConstruction[n].Contains("Angle")) {
            	// A run of equal names, such as seven grille2m cells, gives one object; a post
            	// always separates two panel runs, so adjacent panels still get separate objects.
            	if (stringPrecedent != tabConstruction[n]) {
                stringPrecedent = tabConstruction[n];
                // Sizes in Global.tailleObjets are in centimetres; a size of 200 gives 2.0.
                float taille = int.Parse(Global.tailleObjets[tabConstruction[n]].ToString()) * 0.01f;

					// Placed in world space at −posObjets; RazLigne moved this object back to the
					// origin before the build.
					GameObject o =  (GameObject)Instantiate(Resources.Load("objets/" + tabConstruction[n]), new Vector3(0f, 0f, -posObjets), Quaternion.Euler(-90f, -90f, 0f)); 
					o.transform.parent = gameObject.transform;
					if (tabConstruction[n].Contains("but")) {
						butFronton = o;
						but b = o.GetComponentInChildren<but>();
						b.majPareFilet();				
					} else {
						Global.ChangeLayers(o, "Frontons");
						if (tabConstruction[n].Contains ("grille")) {
							grille g = o.GetComponentInChildren<grille> ();
							g.indice = n;
							g.palissadeFronton = ligneActu;
							g.majPareFilet ();

							grillePrecedente = g;

							// premiereGrille is the first grid met while walking from index 2.
							if (!bFirstGrille) {
								premiereGrille = g;
								bFirstGrille = true;
							}

							if (bLastGrille) {
								derniereGrille = g;
							}

							if (Global.typeGrille != 0)
							{
								g.changeMesh(-1);
							} else {
								g.lancerChangeMateriau (0);
							}

							if (n == 12) {
								gFirstGrille = g;
							} else if (n == 32) {
								gLastGrille = g;
							}

						}
					}


					if (ligneActu == 2 && tabConstruction[n].Contains("but")) {
						o.transform.GetChild(0).transform.Rotate(new Vector3(0f, 180f, 0f));
						o.GetComponent<but>().cameraBut.initialAngleX = 250f;
					}

					if (!tabConstruction[n].Contains("poteau")) {				
                    	posObjets += taille;

						// Abandons the build when the laid length passes the rounded width by more
						// than 50 cm; with largeurArrondie 1900 the limit is 19.5 m.
						if (posObjets > (largeurArrondie + 50) / 100f) {
						RazLigne ();
						return;
					}

					} else {
						if(tabConstruction[n].Contains("But"))
						{
							Global.ChangeLayers(o, "Default");
						
							poteau p = o.GetComponentInChildren<poteau> ();
							p.bPareBallon = true;
							p.indice = n;
							p.palissadeFronton = ligneActu;
							p.paliFrontonObjet = gameObject;
							p.bPareBallon = true;

							if(ligneActu == 2)
							{
								if (Global.hauteurPareBallonDefaut2 < 4) {
									p.changeHauteur (3);
								} else {
									p.changeHauteur (Global.hauteurPareBallonDefaut2);
								}
								o.transform.localRotation = Quaternion.Euler (-90f, 90f, 0f);
							}else {
								if (Global.hauteurPareBallonDefaut3 < 4) {
									p.changeHauteur (3);
								} else {
									p.changeHauteur (Global.hauteurPareBallonDefaut3);
								}								
							}

						}

						if (tabConstruction[n].Contains("poteau1")) {
							o.GetComponent<poteau> ().indice = n;
							o.GetComponent<poteau> ().palissadeFronton = ligneActu;


							// iDernierPremier marks the outer posts: −1 for cell 1 or, with
							// corners, cell 5; 1 for the last cell or, with corners, Length − 5.
							// tabBase has the same length as tabConstruction.
							if (n == 1 || (Global.angleType > 0 && n == 5)) {
								o.GetComponent<poteau> ().iDernierPremier = -1;
							} else if (n == tabBase.Length -1 || (Global.angleType > 0 && n == tabBase.Length -5)) {
								o.GetComponent<poteau> ().iDernierPremier = 1;
							}


							// Without corners, every grid after the post at Length − 3 becomes
							// derniereGrille (and the loop's end assigns it again); with corners,
							// it is the grid just before the post at Length − 5.
							if(Global.angleType == 0 && n == tabBase.Length - 3) {
								bLastGrille = true;

							}else if(Global.angleType > 0 && n == tabBase.Length-5) {
								derniereGrille = grillePrecedente;
							}

							if(ligneActu == 2)
							{
								o.transform.Rotate(0f, 0f, 180f);
							}

							if (ligneActu > 1 && Global.bNouveauProjet) {
								o.GetComponent<poteau> ().bCreationProjet = true;
							}
						}
					}

				}
			} else {
				if (Global.angleType == 2 && !Global.bAnglesDansPalissade) {
					if (ligneActu == 2) {
						palissadeRef.GetComponent<palissade> ().premiereGrille.majPareFilet ();
						palissadeRefBas.GetComponent<palissade> ().premiereGrille.majPareFilet ();
					} else {
						palissadeRef.GetComponent<palissade> ().derniereGrille.majPareFilet ();
						palissadeRefBas.GetComponent<palissade> ().derniereGrille.majPareFilet ();
					}
				}
			}
		}


		if (Global.angleType == 0) {
			derniereGrille = grillePrecedente;
		} 		


		// Grids are initialised only after all pieces exist; on a new project the grids at cells
		// 12 and 32 are forced to size 3.
		foreach (grille g in gameObject.GetComponentsInChildren<grille>()) {
			if (g.niveau == 1) {
				int iTailleAForcer = 0;
				if(Global.bNouveauProjet)
				{
					if(g.indice == 12 || g.indice == 32)
					{
						g.taille = 3;
						iTailleAForcer = 3;
					}
				}
				g.initGrille (true, iTailleAForcer);
			}

		}

		if (ligneActu == 2) {
			espaceEntrePalis = -espaceEntrePalis;
		}
			
		// Pieces run from z = 0 to −posObjets, so shifting the line by posObjets / 2 centres it on
		// z = 0.
		float posZ = posObjets / 2; 

		gameObject.transform.position = new Vector3 (espaceEntrePalis, 0f, posZ);

		if (ligneActu == 2) {
			
			palissadeRef.GetComponent<palissade> ().deplacePalissade ();
			palissadeRefBas.GetComponent<palissade> ().deplacePalissade ();

			creerTerrain ();
			majInfos ();

			FiletVolley.SetActive (Global.bVolley);
			Transform t = FiletVolley.transform.parent;
			float tLocalScaleZ = t.localScale.z;
		  // Texture tiling follows the net parent's Z scale, ten repeats per unit.
		  FiletVolley.GetComponent<MeshRenderer> ().material.SetTextureScale("_MainTex", new Vector2 (tLocalScaleZ * 10, 1f));		
	
			Global.bNouveauProjet = false;
		}


		creerBlocsCapteurs (espaceEntrePalis);
	}

	/// <summary>
	/// Recomputes the playing-area widths from posObjets, the corners and the side overhangs,
	/// writes them to the UI and passes them to piste; nothing happens while Global.bRechargeUI is
	/// set.
	/// </summary>
	public void majInfos()
	{
		if (!Global.bRechargeUI) {
		float fAngle = 0f;
		if (Global.angleType == 1) {
			// Both corners together: a corner size of 100 gives 2 × 1.00 = 2 m.
			fAngle = 2f * (int.Parse (Global.tailleObjets ["grilleAngleRond"].ToString ()) / 100f);
		} else if (Global.angleType == 2) {
			fAngle = 2f *(int.Parse (Global.tailleObjets ["grilleAngleDroit"].ToString ()) / 100f);
		}

			// Depth in centimetres of the deeper butBresilien on either side; widths 100 and 200
			// use their own entries, and any other width uses the butBresilien1m1 entry.
			int iOffsetLargeur = 0;
			if(Global.bButBresilienDroite)
			{
				if(Global.largeurButBresilienDroite == 100)
				{
					iOffsetLargeur = int.Parse(Global.profondeurObjets["butBresilien1m"].ToString());
				}else if(Global.largeurButBresilienDroite == 200)
				{
					iOffsetLargeur = int.Parse(Global.profondeurObjets["butBresilien2m"].ToString());					
				}else{
					iOffsetLargeur = int.Parse(Global.profondeurObjets["butBresilien1m1"].ToString());
				}
			}

			if(Global.bButBresilienGauche)
			{
				if(Global.largeurButBresilienGauche == 100)
				{
					iOffsetLargeur = Mathf.Max(iOffsetLargeur, int.Parse(Global.profondeurObjets["butBresilien1m"].ToString()));
				}else if(Global.largeurButBresilienGauche == 200)
				{
					iOffsetLargeur = Mathf.Max(iOffsetLargeur, int.Parse(Global.profondeurObjets["butBresilien2m"].ToString()));					
				}else{
					iOffsetLargeur = Mathf.Max(iOffsetLargeur,int.Parse(Global.profondeurObjets["butBresilien1m1"].ToString()));
				}
			}

			// Each side adds the larger of its accessory overhang and that depth: overhangs of 30
			// and 0 with no depth give 30 cm.
			int iDepasse = Mathf.Max(Global.accessoireDepassePisteHaut, iOffsetLargeur) + Mathf.Max(Global.accessoireDepassePisteBas, iOffsetLargeur);
			// Example: posObjets 19, fAngle 2 and iDepasse 30 give 21.3 m.
			float fLargeurTotale = posObjets + fAngle + iDepasse / 100f;

			float fLargeurTotaleSansAngle = posObjets + fAngle;
			int iLargeurTotaleSansAngleReelle;
			// In centimetres, plus the depth on both sides: 21 m with a depth of 40 gives 2100 +
			// 80 = 2180.
			iLargeurTotaleSansAngleReelle = Mathf.RoundToInt ((posObjets + fAngle)*100f);
			iLargeurTotaleSansAngleReelle += iOffsetLargeur * 2;
			GameObject.Find ("ValueLargeur").GetComponent<Text> ().text = fLargeurTotaleSansAngle + " m";
			GameObject.Find ("CartoucheLargeurTerrain").GetComponent<Text> ().text = "- " + fLargeurTotaleSansAngle + " m";

			piste p = FindObjectOfType (typeof(piste)) as piste;

			// With PFLibre the outer width is derived here and pushed to piste; otherwise the
			// width typed in the input field is kept, and only the labels and largeurTerrainVraie
			// follow it.
			if (p.PFLibre) {
				if (p.nbCouloirs > 0) {
					// With lanes, both sides gain the outer and inner safety margins plus
					// nbCouloirs lanes each; margins and lane widths are in centimetres.
					fLargeurTotale = fLargeurTotale + p.securiteAutourPiste * 2f / 100f + p.securiteInterieurPiste * 2f / 100f;
					fLargeurTotale = fLargeurTotale + 2 * p.nbCouloirs * p.largeurCouloirs/ 100f;

				} else {
					fLargeurTotale += p.securiteAutourPiste * 2f / 100f;
				}

				GameObject.Find ("inputlLargeurPF").GetComponent<InputField> ().text = "" + fLargeurTotale;

				GameObject gVLPF = GameObject.Find ("ValueLargeurPF");
				if (gVLPF != null) {
					gVLPF.GetComponent<Text> ().text = "" + fLargeurTotale + " m";
				}

				GameObject gCLPF = GameObject.Find ("CartoucheLargeurPF");
				if (gCLPF != null) {
					gCLPF.GetComponent<Text> ().text = "- " + fLargeurTotale + " m";
				}


			  // Both widths are passed to piste in centimetres.
			  p.changerLargeurTerrain (Mathf.RoundToInt (fLargeurTotale * 100f), iLargeurTotaleSansAngleReelle);
			}else {
				
				string sLargeurPF = GameObject.Find ("inputlLargeurPF").GetComponent<InputField> ().text;
				GameObject gVLPF = GameObject.Find ("ValueLargeurPF");
				if (gVLPF != null) {
					gVLPF.GetComponent<Text> ().text = string.Empty + sLargeurPF + " m";
				}


				GameObject gCLPF = GameObject.Find ("CartoucheLargeurPF");
				if (gCLPF != null) {
					gCLPF.GetComponent<Text> ().text = "- " + sLargeurPF + " m";
				}

				p.largeurTerrainVraie = iLargeurTotaleSansAngleReelle;
			}
		}

	}

	/// <summary>
	/// Returns the first match from index 1 upward when sens is false, or the last match down to
	/// index 1 when it is true; index 0 is never checked, and −1 means not found.
	/// </summary>
	int IndexOfString(string[] arr, string value, bool sens)
	{
		if (!sens) {
			for (int i = 1; i < arr.Length; i++) {
				if (arr [i] == value) {
					return i;
				}
			}
		} else {
			for (int i = arr.Length - 1; i > 0; i--) {
				if (arr [i] == value) {
					return i;
				}
			}		
		}
		return -1;
	}

	/// <summary>
	/// Forward search over boxed ints starting at position 1; position 0 is skipped and −1 means
	/// not found.
	/// </summary>
	int IndexOfInt(ArrayList arr, int value)
	{
			for (int i = 1; i < arr.Count; i++) {
				if ((int)arr [i] == value) {
					return i;
				}
			}

		return -1;
	}


	/// <summary>
	/// Stores the new default grid height for this line and enables the six height toggles named
	/// after it. The height goes to every level-1 grid and, when corners exist and
	/// Global.bAnglesDansPalissade is false, to the fences' end grids on this side.
	/// </summary>
	public void changeHauteurGrilles(int iHauteur)
	{
		if (ligneActu == 2) {
			Global.hauteurCadresDefaut2 = iHauteur;
		} else if (ligneActu == 3) {
			Global.hauteurCadresDefaut3 = iHauteur;
		}

			GameObject.Find ("ToggleHauteurPB" + ligneActu +"0").GetComponent<Toggle> ().interactable = true;
			GameObject.Find ("ToggleHauteurPB" + ligneActu +"0B").GetComponent<Toggle> ().interactable = true;
			GameObject.Find ("ToggleHauteurPB" + ligneActu +"1").GetComponent<Toggle> ().interactable = true;
			GameObject.Find ("ToggleHauteurPB" + ligneActu +"2").GetComponent<Toggle> ().interactable = true;
			GameObject.Find ("ToggleHauteurPB" + ligneActu +"3").GetComponent<Toggle> ().interactable = true;
			GameObject.Find ("ToggleHauteurPB" + ligneActu +"4").GetComponent<Toggle> ().interactable = true;

		grille[] gs = gameObject.transform.GetComponentsInChildren<grille> ();
		foreach (grille g in gs) {
			if (g.niveau == 1) {
				g.changeHauteur (iHauteur, true);
			}
		}

		if (Global.angleType > 0 && !Global.bAnglesDansPalissade) {
			if (ligneActu == 2) {
				palissadeRef.GetComponent<palissade> ().premiereGrille.changeHauteur (iHauteur, true);
				palissadeRefBas.GetComponent<palissade> ().premiereGrille.changeHauteur (iHauteur, true);
			}else {
				palissadeRef.GetComponent<palissade> ().derniereGrille.changeHauteur (iHauteur, true);
				palissadeRefBas.GetComponent<palissade> ().derniereGrille.changeHauteur (iHauteur, true);
			}
		}
	}		

	/// <summary>
	/// Restores a saved grid: [0] mesh, [1] line, [2] height, [3] grid size, [4] cell index, [5] 1
	/// when the net is set. Only the first grid with that cell index changes; size 2 uses its
	/// grille2m child and larger sizes its grille3m child.
	/// </summary>
	public void rafficheGrillePerso(int[] grillePerso)
	{
		if (grillePerso [1] == ligneActu) {
			grille[] gs = gameObject.transform.GetComponentsInChildren<grille> ();
			foreach (grille g in gs) {
				if (g.indice == grillePerso [4]) {
					g.changeHauteur (grillePerso [2], false);
					g.initGrille (false, 0);
					bool bpf = false;
					if (grillePerso [5] == 1) {
						bpf = true;
					}
					g.bPareFiletSet = bpf;

					if (grillePerso [3] > 1) {
						if (grillePerso [3] == 2) {
							g.grille2m.GetComponent<grille> ().changeMesh (grillePerso [0]);
						} else {
							g.grille3m.GetComponent<grille> ().changeMesh (grillePerso [0]);
						}
					} else {
						g.changeMesh (grillePerso [0]);
					}
					return;
				}


			}

		}


	}



	/// <summary>
	/// Restores a saved post: [0] is 1 for a double post, [1] is the cell index, [3] is 1 for a
	/// ball stop. Nothing is searched unless one flag is 1, and only the first post with that index
	/// changes.
	/// </summary>
	public void raffichePoteauPerso(int[] poteauPerso)
	{
		if (poteauPerso [0] == 1 || poteauPerso [3] == 1) {
			poteau[] ps = gameObject.transform.GetComponentsInChildren<poteau> ();
			foreach (poteau p in ps) {
				if (p.indice == poteauPerso [1]) {
					if (poteauPerso [0] == 1) {
						p.changeDoublePoteau (true);
					}

					if (poteauPerso [3] == 1) {
						// Cleared first, so switchPareBallon always starts from the off state.
						p.bPareBallon = false;
						p.switchPareBallon ();
					}
					return;
				}

			}
		}
	}



	/// <summary>
	/// Resizes the pitch floor under Terrain0 to the line length and the fence gap. Without corners
	/// only the middle child is shown; with corners the side strips (children 0 and 2) are shown,
	/// each corner type using its own small offsets. Children are addressed by position, so their
	/// order must not change.
	/// </summary>
	void creerTerrain()
	{
		if (ligneActu == 2) {
			Debug.Log ("posobjet " + posObjets);
			if (Global.angleType == 0) {
				Terrain0.transform.GetChild (0).gameObject.SetActive (false);
				Terrain0.transform.GetChild (2).gameObject.SetActive (false);
				Terrain0.transform.GetChild (1).localScale= new Vector3 (10f * palissadeRef.GetComponent<palissade> ().posObjets, 0.1f, 10f * posObjets);

			} else {
				float decal = 0f;
				float newY = 0f;
				float decalFinal = 1.1f;
				float decalPosZ = 0f;

				if (Global.angleType == 2) {
					decal = -0.1f;
					newY = 0.01f;
					decalFinal = 1.1f;
					decalPosZ = 0f;

				} else if (Global.angleType == 1) {
					decal = 0.1f;
					newY = -0.01f;
					decalFinal = 1f;
					decalPosZ = 0.01f;

				}

				Terrain0.transform.GetChild (0).gameObject.SetActive (true);
				Terrain0.transform.GetChild (2).gameObject.SetActive (true);


				Terrain0.transform.GetChild (0).localScale = new Vector3 (100f * (0.1f + newY + decalPosZ), 0.1f, 10f * posObjets);
				Terrain0.transform.GetChild (0).position = new Vector3 (-(palissadeRef.GetComponent<palissade> ().posObjets - decalFinal) / 2, 0f,0f);

				// Keeps the X that came from the world position but pins the local Z to 0.
				Vector3 vO = Terrain0.transform.GetChild (0).localPosition;
				Terrain0.transform.GetChild (0).localPosition = new Vector3 (vO.x, vO.y, 0f);

				float offsetAngle = 2f;
				if (Global.angleType == 2) {
					offsetAngle = 2.2f;
				}

				Terrain0.transform.GetChild (1).localScale= new Vector3 (10f * (palissadeRef.GetComponent<palissade> ().posObjets - 2.1f + decal), 0.1f, 10f * (posObjets + offsetAngle));
				Terrain0.transform.GetChild (2).localScale = new Vector3 (100f * (0.1f + newY + decalPosZ), 0.1f, 10f * posObjets);
				Terrain0.transform.GetChild (2).position = new Vector3 ((palissadeRef.GetComponent<palissade> ().posObjets - decalFinal) / 2, 0f,0f);

				vO = Terrain0.transform.GetChild (2).localPosition;
				Terrain0.transform.GetChild (2).localPosition = new Vector3 (vO.x, vO.y, 0f);

			}

			majLignesTerrain ();
		}
	}

	/// <summary>
	/// Above 1700 long and 699 wide, the circle lines of both goals are reset and shown again for
	/// the pitch colour, and the centre circle moves to this goal's line plus 0.1; below 1500 long
	/// they are only hidden; in between nothing changes. The centre line's Z scale then follows the
	/// line length, plus 2 with corners.
	/// </summary>
	public void majLignesTerrain()
	{
		if (longueurTerrain > 1700 && largeurTerrain > 699) {
			
			cercleCentreTerrain.transform.GetChild (0).gameObject.SetActive (false);
			cercleCentreTerrain.transform.GetChild (1).gameObject.SetActive (false);

			razLignesCercles(frontonGauche.GetComponentInChildren<but> ());
			razLignesCercles (frontonDroite.GetComponentInChildren<but> ());

			majLignesCercles (frontonGauche.GetComponentInChildren<but> ());
			majLignesCercles (frontonDroite.GetComponentInChildren<but> ());

			// The circle is aligned on this instance's own goal, which must already have been
			// built.
			Transform tf = butFronton.transform.GetChild (0).GetChild (8).GetChild (0);

			if (tf) {
				Vector3 tPos = tf.position;
				cercleCentreTerrain.transform.position = new Vector3 (0f, 0.015f, tPos.z + 0.1f);
			}

		} else if (longueurTerrain < 1500) {
			razLignesCercles(frontonGauche.GetComponentInChildren<but> ());
			razLignesCercles (frontonDroite.GetComponentInChildren<but> ());
		}

		float offsetAngle = 0;
		if (Global.angleType > 0) {
			offsetAngle = 2f;
		}


		cercleCentreTerrain.transform.GetChild (2).localScale = new Vector3 (5f/1000, 1, (posObjets+offsetAngle)/10);
	}

	/// <summary>
	/// Colour index 0 shows line set 0 on the goal and on the circle; indices above 1 show set 1 on
	/// both; index 1 shows only circle 0 and no goal line.
	/// </summary>
	void majLignesCercles(but monbut)
	{
		if (scriptCouleurs.indiceCouleurTerrain == 0) {
			monbut.transform.GetChild (0).GetChild (8).GetChild (0).gameObject.SetActive (true);
			cercleCentreTerrain.transform.GetChild (0).gameObject.SetActive (true);
		} else if (scriptCouleurs.indiceCouleurTerrain > 1) {
			monbut.transform.GetChild (0).GetChild (8).GetChild (1).gameObject.SetActive (true);
			cercleCentreTerrain.transform.GetChild (1).gameObject.SetActive (true);
		} else {
			cercleCentreTerrain.transform.GetChild (0).gameObject.SetActive (true);
		}
	}

	void razLignesCercles(but monbut)
	{
		monbut.transform.GetChild (0).GetChild (8).GetChild (0).gameObject.SetActive (false);
		monbut.transform.GetChild (0).GetChild (8).GetChild (1).gameObject.SetActive (false);
	}


	/// <summary>
	/// Places an accessory beside the post whose indice equals position, at that post's local Z;
	/// the last matching post wins, and with no match Z stays 0. The name is then stored in
	/// tabAccessoiresVelo so the sensor blocks skip that post.
	/// </summary>
	public void ajoutAccessoire(string nomAccessoire, int position)
	{
		Debug.Log ("AJOUT ACCESSOIRE " + nomAccessoire);

		float mPosZ = 0f;

		poteau[] ps = gameObject.GetComponentsInChildren<poteau>();
		foreach (poteau p in ps) {
			if (p.indice == position) {
				Vector3 v = p.transform.localPosition;
				mPosZ = v.z;
			}

		}

		int degRot = -90;
		if (ligneActu == 2) {
			degRot = 90;
		}

		GameObject o = (GameObject)Instantiate(Resources.Load("objets/" + nomAccessoire), new Vector3(0f, 0f, -mPosZ), Quaternion.Euler(-90f, degRot, 0f));

		Global.ChangeLayers (o, "Frontons");

		o.transform.parent = gameObject.transform;
		o.transform.localPosition = new Vector3 (-0.8f+ (ligneActu-2)*1.6f, 0f, mPosZ);

		o.GetComponent<accessoires> ().indicePos = position;
		o.GetComponent<accessoires> ().nomAccessoire = nomAccessoire;

		tabAccessoiresVelo [position] = nomAccessoire;

	}


	/// <summary>
	/// Frees the slot and rebuilds the sensor blocks at the line's current X, so the post can take
	/// an accessory again.
	/// </summary>
	public void suppressionAccessoire(string nomAccessoire, int position)
	{
		tabAccessoiresVelo [position] = null;

		creerBlocsCapteurs (transform.position.x);
	}

		/// <summary>
		/// Rebuilds one sensor block per free post in each of the two containers. A post qualifies
		/// when its slot has no accessory and neither neighbour is a goal cell, which rules out
		/// both goal posts.
		/// </summary>
		public void creerBlocsCapteurs(float positionX)
	{

		foreach (Transform child in ConteneurCapteursPoubelle.transform) {
			Destroy(child.gameObject);
		}

		foreach (Transform child in ConteneurCapteursVelo.transform) {
			Destroy(child.gameObject);
		}

		ConteneurCapteursPoubelle.SetActive (true);
		ConteneurCapteursVelo.SetActive (true);
		// The bound uses tabAccessoiresPoubelle, which creerTableaux sized like the others; i
		// visits post positions 1, 3, 5… and stops before the last cell.
		for (int i = 1; i < tabAccessoiresPoubelle.Length -1; i = i+2)
		{
			if (tabAccessoiresVelo [i] == null || tabAccessoiresVelo [i] == string.Empty) {
				if (tabConstruction [i] != null && tabConstruction [i].Contains ("poteau") && tabConstruction [i-1] != null && !tabConstruction[i-1].Contains("but") && !tabConstruction[i+1].Contains("but") ) {
					float addDistance = 0.8f;
					if (ligneActu == 3) {
						addDistance = -0.8f;
					}

					float decalPoteauPalissade = 0f;
					if (Global.angleType > 0) {
						decalPoteauPalissade = 1f;
					}

					if(Global.angleType == 2){
						decalPoteauPalissade =  1.1f;
					}


					// Initial Z follows the 25 cm grid, cell 7 being 1.5 m before the corner and
					// centring shifts; it is replaced below by the post's own position.
					GameObject o = (GameObject)Instantiate (Resources.Load ("objets/blocCapteur"), new Vector3 (positionX - addDistance, 0f, i * 0.25f - 0.25f - decalPoteauPalissade - posObjets / 2f), Quaternion.Euler (0f, 90f, 0f));
					o.GetComponentInChildren<capteurAccessoire> ().indiceBloc = i;

					o.transform.parent = ConteneurCapteursPoubelle.transform;
					Global.ChangeLayers (o, "Frontons");

					GameObject o2 = (GameObject)Instantiate (Resources.Load ("objets/blocCapteur"), new Vector3 (positionX - addDistance, 0f, i * 0.25f - 0.25f - decalPoteauPalissade - posObjets / 2f), Quaternion.Euler (0f, 90f, 0f));
					o2.GetComponentInChildren<capteurAccessoire> ().indiceBloc = i;
					o2.transform.parent = ConteneurCapteursVelo.transform;
					Global.ChangeLayers (o2, "Frontons");

					poteau[] ps = gameObject.GetComponentsInChildren<poteau>();
					Vector3 vDePoteau = new Vector3(0f, 0f, 0f);
					// With no post at this index, the blocks fall back to (−addDistance, 0, 0).
					foreach (poteau p in ps) {
						if (p.indice == i) {
							vDePoteau = p.transform.position;
						}
					}

					o.transform.localPosition = new Vector3 (vDePoteau.x- addDistance, 0f, vDePoteau.z);
					o2.transform.localPosition = new Vector3 (vDePoteau.x- addDistance, 0f, vDePoteau.z);

				}
			}
		}
	}

	/// <summary>
	/// Starting from the centre cell, returns the level-1 grid with the highest index above case50
	/// when sens &lt; 0, or the lowest index below it when sens &gt; 0; returns null when none
	/// matches or sens is 0.
	/// </summary>
	public Transform getFirstLastGrille(int sens)
	{
		int iIndice = case50;
		Transform tRetour = null;
		grille[] tGrilles = gameObject.GetComponentsInChildren<grille>();
		foreach (grille g in tGrilles) {
			if (g.niveau == 1) {
				if (sens < 0 && iIndice < g.indice) {
					tRetour = g.transform;
					iIndice = g.indice;

				} else if (sens > 0 && iIndice > g.indice) {
					tRetour = g.transform;
					iIndice = g.indice;
				}
			}
		}
		return tRetour;

	}

	/// <summary>
	/// Returns the taille of the level-1 grid with the lowest index below indicePoteau when sens
	/// &lt; 0, or the highest index above it when sens &gt; 0, and 1 when there is none. Each match
	/// moves iIndice further out, so the extreme grid is the one kept.
	/// </summary>
	public int getHauteurPrecNextGrille(int indicePoteau, int sens)
	{
		int iIndice = indicePoteau;
		grille gRet = null;
		grille[] tGrilles = gameObject.GetComponentsInChildren<grille>();
		foreach (grille g in tGrilles) {
			if (g.niveau == 1) {
				if (sens < 0 && iIndice > g.indice) {
					gRet = g;
					iIndice = g.indice;

				} else if (sens > 0 && iIndice < g.indice) {
					gRet = g;
					iIndice = g.indice;
				}
			}
		}

		if (gRet != null) {
			return gRet.taille;
		} else {
			return 1;
		}

	}


	/// <summary>
	/// Same search as getFirstLastGrille, over every poteau component under this object and without
	/// a level filter.
	/// </summary>
	public Transform getFirstLastPoteau(int sens)
	{
		int iIndice = case50;
		Transform tRetour = null;
		poteau[] tPoteaux = gameObject.GetComponentsInChildren<poteau>();
		foreach (poteau p in tPoteaux) {
			if (sens < 0 && iIndice < p.indice) {
				tRetour = p.transform;
				iIndice = p.indice;

			} else if (sens > 0 && iIndice > p.indice) {
				tRetour = p.transform;
				iIndice = p.indice;
			}
		}
		return tRetour;
	}


	/// <summary>
	/// Runs only when Global.bModePareBallon is on. It stores the height as this line's default and
	/// greys out the upper grid-height toggle at height 2. It then refreshes the nets of the grids,
	/// the fences' end grids and the goal, raises the goal posts to the stored height, and shows
	/// attachment masks on the other posts when the height is above 0.
	/// </summary>
	public void switchPareBallon(int hauteurPareBallon)
	{
		if (Global.bModePareBallon) {
			if (ligneActu == 2) {
			Global.hauteurPareBallonDefaut2 = hauteurPareBallon;

				// Toggle names end in the line number followed by 2.
				Toggle toggleHSupGrFron = GameObject.Find ("ToggleHauteurGrilles22").GetComponent<Toggle> ();
				if (hauteurPareBallon == 2) {
					toggleHSupGrFron.interactable = false;
					toggleHSupGrFron.GetComponentInChildren<Text>().color = new Color (180f / 255f, 180f / 255f, 180f / 255f);
				}else {
					toggleHSupGrFron.interactable = true;
					toggleHSupGrFron.GetComponentInChildren<Text>().color = new Color (1f, 1f, 1f);
				}			
			} else {
				Global.hauteurPareBallonDefaut3 = hauteurPareBallon;

				Toggle toggleHSupGrFron = GameObject.Find ("ToggleHauteurGrilles32").GetComponent<Toggle> ();
				if (hauteurPareBallon == 2) {
					toggleHSupGrFron.interactable = false;
					toggleHSupGrFron.GetComponentInChildren<Text>().color = new Color (180f / 255f, 180f / 255f, 180f / 255f);
				}else {
					toggleHSupGrFron.interactable = true;
					toggleHSupGrFron.GetComponentInChildren<Text>().color = new Color (1f, 1f, 1f);
				}			

			
			}

			grille[] grilles = gameObject.GetComponentsInChildren<grille> ();
				foreach (grille g in grilles) {
					if (g.niveau == 1) {
						g.majPareFilet ();
					}
				}


				if (Global.angleType > 0 && !Global.bAnglesDansPalissade) {
					if (ligneActu == 2) {
						palissadeRef.GetComponent<palissade> ().premiereGrille.majPareFilet ();
						palissadeRefBas.GetComponent<palissade> ().premiereGrille.majPareFilet ();
					}else {
						palissadeRef.GetComponent<palissade> ().derniereGrille.majPareFilet ();
						palissadeRefBas.GetComponent<palissade> ().derniereGrille.majPareFilet ();
					}
				}


				but b = gameObject.GetComponentInChildren<but> ();
				if (b != null) {
					b.majPareFilet ();
				}


				poteau[] ps = gameObject.GetComponentsInChildren<poteau> ();

				foreach (poteau p in ps) {
					if (p.name.Contains("But")) {
						p.bPareBallon = true;
						if(ligneActu == 2)
						{
							p.changeHauteur (Global.hauteurPareBallonDefaut2);
						}else {
							p.changeHauteur (Global.hauteurPareBallonDefaut3);
						}
					} else {
						if (hauteurPareBallon > 0) {
							p.affMasqueAttaches (true);
						} else {
							p.affMasqueAttaches (false);
						}
					}		
				}

		}

	}

	/// <summary>
	/// Expects the goal built by construireLigne to be present under this object.
	/// </summary>
	public void majGrillesPanneauBut()
	{
		but b = gameObject.GetComponentInChildren<but> ();
		b.affichePaniersButPrincipal ();
	}

}
