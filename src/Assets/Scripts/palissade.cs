/*
 * Lays out one long side of fencing as a 1-based array of quarter-metre cells, then builds the
 * matching prefabs under this object. Odd cells hold posts and even cells the spaces between them.
 * majLigne derives the cell count and the middle and quarter posts from the field length,
 * creerTableaux stamps fixed items (volley post, lateral basket posts, Brazilian goals, corners)
 * into tabBase, tabConstruction and tabObjetsBase, remplirIntervalles fills the remaining gaps
 * with grids, setTabObjetsBase marks where 1, 2 or 3 m accessories fit, and construireLigne
 * instantiates everything and sets posObjets. Two instances, told apart by ligneActu, share Global
 * flags, the sensor containers and the fronton references, and most UI handlers rebuild both.
 * Adding a panel accessory keeps it pending in nomInterAccessoire and positionInterAccessoire and
 * swaps the grid object in place instead of rebuilding, while bins, bikes and benches are placed
 * directly beside the line.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class palissade : MonoBehaviour {
	
	/// <summary>
	/// Track script whose PFLibre flag, construirePiste and checkLongueurMinButBr are used when
	/// free-standing objects are added and when the corner type changes; majInfos looks up its own
	/// instance instead.
	/// </summary>
	public piste scriptPiste;

	/// <summary>
	/// Taken from the static piste values when the component is created and read again at the start
	/// of each majLigne, so a rebuild follows the current field size; the value is in centimetres,
	/// as the 200 subtracted and the /100 conversions in majLigne show.
	/// </summary>
	private int longueurTerrain = piste.longueurTerrain;
	private int largeurTerrain = piste.largeurTerrain;

	/// <summary>
	/// Usable length in centimetres once the 200 cm margin and the corners are removed;
	/// longueurArrondie is the same length rounded down to a whole or half metre.
	/// </summary>
	private int longueur;
	private int longueurArrondie;
	/// <summary>
	/// Number of quarter-metre cells, four per metre plus one so the closing post has a cell: 3800
	/// cm gives 153 cells, indices 1 to 153. Every table is sized nbCases+1 and index 0 stays
	/// unused.
	/// </summary>
	private int nbCases;
	/// <summary>
	/// case50 is the middle cell, used for the volley post; case25 and case75 are the left and
	/// right lateral cells shared by basket posts and Brazilian goals. All three are set by
	/// majLigne.
	/// </summary>
	private int case50;
	private int case25;
	private int case75;

	/// <summary>
	/// Template of the line: 'poteau1' on odd cells, 'intervalle' on even ones, overwritten at the
	/// special cells. construireLigne compares against its length to recognise the last post.
	/// </summary>
	public string[] tabBase = new string[10];
	/// <summary>
	/// Cells taken by fixed items (volley, basket, goals, corners, placed accessories).
	/// setTabObjetsBase refuses an accessory that overlaps any non-null entry here or sits too
	/// close to one that is not a corner.
	/// </summary>
	public string[] tabObjetsBase = new string[10];
	/// <summary>
	/// Names of what construireLigne instantiates, cell by cell. Null cells are filled with grids
	/// by remplirIntervalles, and a run of equal names yields a single prefab.
	/// </summary>
	public string[] tabConstruction = new string[10];

	/// <summary>
	/// Cells of the panel accessories added so far; creerTableaux merges new ones in, and
	/// setAccessoire copies them over tabConstruction and tabObjetsBase.
	/// </summary>
	public string[] tabAccessoiresConstruction = new string[10];

	/// <summary>
	/// Slot tables for 1, 2 and 3 m accessories. setTabObjetsBase writes 'OK' at each centre cell
	/// where one fits, and creerBlocsCapteurs puts one sensor block on each such cell.
	/// </summary>
	public string[] tabAccessoires1m = new string[10];
	public string[] tabAccessoires2m = new string[10];
	public string[] tabAccessoires3m = new string[10];
	/// <summary>
	/// Only the length of tabAccessoiresPoubelle is read, to bound the bin sensor loop;
	/// tabAccessoiresAssisDebout receives the name of each free-standing object at its cell.
	/// </summary>
	public string[] tabAccessoiresPoubelle = new string[10];
	public string[] tabAccessoiresAssisDebout = new string[10];
	
	/// <summary>
	/// Counts of PMR panels and of bins, bikes or benches on this line. When one count falls to
	/// zero, suppressionAccessoire sets this line's overflow depth to the other kind's depth, or to
	/// zero.
	/// </summary>
	public int countNbPMR=0;
	public int countNbPoubelles=0;
	private bool bInsertAccessoire=false;

	/// <summary>
	/// Name of the panel accessory waiting to be inserted between ajoutAccessoire and
	/// insererAccessoire. While it is non-empty, creerTableaux inserts the panel in place instead
	/// of rebuilding the whole line; insererAccessoire empties it again.
	/// </summary>
	private string nomInterAccessoire = string.Empty;
	
	/// <summary>
	/// The two ends refreshed through majLigne after builds and insertions; deplacePalissade places
	/// this line against frontonRef, using its posObjets as the fronton's built length.
	/// </summary>
	public fronton frontonRef;
	public fronton frontonRefGauche;
	/// <summary>
	/// The other line, rebuilt right after this one by every UI handler that changes a shared
	/// Global setting.
	/// </summary>
	public palissade palissadeBas;
	public Material matGrille;
	public Material matGrilleHautBut;
	public majUIcouleurs scriptCouleur;

	private bool bDeplacee;

	private int ligneActu;
	
	/// <summary>
	/// Length in metres of the built line, the sum of the sizes of every non-post object placed by
	/// construireLigne. Centring, sensor positions and majInfos all derive from it.
	/// </summary>
	public float posObjets;
	/// <summary>
	/// Centre cell of the pending panel accessory, paired with nomInterAccessoire.
	/// </summary>
	private int positionInterAccessoire;

	private bool test;

	/// <summary>
	/// Sensor containers shared by both lines. Each holds one child per line; Start copies this
	/// line's child into the private fields below, which creerBlocsCapteurs fills and
	/// deplaceBlocsCapteurs moves.
	/// </summary>
	public GameObject conteneurCapteurs;

	public GameObject ConteneurCapteurs1m;
	public GameObject ConteneurCapteurs2m;
	public GameObject ConteneurCapteurs3m;
	public GameObject ConteneurCapteursAssisDebout;
	public GameObject ConteneurCapteursPoubelle;

	private GameObject ConteneurCapteursAssisDeboutPalissade;
	private GameObject ConteneurCapteursPoubellePalissade;

	private GameObject conteneurCapteurs1mPalissade;
	private GameObject conteneurCapteurs2mPalissade;
	private GameObject conteneurCapteurs3mPalissade;

	/// <summary>
	/// First grid built on the line, and the grid before the last post (or the end corner grid),
	/// both set during construireLigne.
	/// </summary>
	public grille premiereGrille;
	public grille derniereGrille;
	public Material matInox;

	/// <summary>
	/// UI toggles read or forced by the Brazilian goal and lateral basket handlers; isButBrAffiche
	/// treats a toggle that is on as meaning no goal.
	/// </summary>
	public Toggle toggleHauteurPanierBasketButBrGauche0;
	public Toggle toggleHauteurPanierBasketButBrDroite0;
	public Toggle toggleButBrGauche0;
	public Toggle toggleButBrDroite0;
	
	void Start() {
		if (gameObject.name.Contains("Bas")) {
			ligneActu=1;
			conteneurCapteurs1mPalissade = ConteneurCapteurs1m.transform.GetChild(0).gameObject;
			conteneurCapteurs2mPalissade = ConteneurCapteurs2m.transform.GetChild(0).gameObject;
			conteneurCapteurs3mPalissade = ConteneurCapteurs3m.transform.GetChild(0).gameObject;
			ConteneurCapteursAssisDeboutPalissade = ConteneurCapteursAssisDebout.transform.GetChild(1).gameObject;
			ConteneurCapteursPoubellePalissade = ConteneurCapteursPoubelle.transform.GetChild(1).gameObject;
		} else {
			conteneurCapteurs1mPalissade = ConteneurCapteurs1m.transform.GetChild(1).gameObject;
			conteneurCapteurs2mPalissade = ConteneurCapteurs2m.transform.GetChild(1).gameObject;
			conteneurCapteurs3mPalissade = ConteneurCapteurs3m.transform.GetChild(1).gameObject;
			ConteneurCapteursAssisDeboutPalissade = ConteneurCapteursAssisDebout.transform.GetChild(0).gameObject;
			ConteneurCapteursPoubellePalissade = ConteneurCapteursPoubelle.transform.GetChild(0).gameObject;
		}
	}

	/// <summary>
	/// Rebuilds the whole line from the field length. It wipes the line, subtracts 200 cm and the
	/// corner allowance, rounds down to a metre or half metre, derives nbCases and the special
	/// cells, and then creerTableaux(null) fills the tables and finally instantiates. Example: 4000
	/// cm without corners gives longueur 3800, 153 cells, case50 77, case25 39 and case75 115.
	/// </summary>
	public void majLigne () {
		RazLigne(null);
		longueurTerrain = piste.longueurTerrain;
		largeurTerrain = piste.largeurTerrain;
		
		int angleTailleTab=0;

		// Each corner type takes its size from Global.tailleObjets. Only the part above 100 is
		// removed from the straight run, once for each end, so a size of 150 removes 100 cm in
		// all.
		if (Global.angleType==1) {
			angleTailleTab=2*(Mathf.FloorToInt(uint.Parse(Global.tailleObjets["grilleAngleRond"].ToString())) - 100);
		} else if (Global.angleType==2) {
			angleTailleTab=2*(Mathf.FloorToInt(uint.Parse(Global.tailleObjets["grilleAngleDroit"].ToString())) - 100);
		}
		
		longueur = longueurTerrain-200-angleTailleTab;

		// Rounds down to a whole metre when the fraction is under a half or volley is on,
		// otherwise down to the half metre: 3840 gives 3800 and 3870 gives 3850. Whole metres give
		// 4k+1 cells, so case50 = (4k+2)/2 = 2k+1 is odd, a post cell, which the volley post
		// needs.
		if ((longueur/100f-Mathf.Floor(longueur/100f)) < 0.5f || Global.bVolley) {
			longueurArrondie = Mathf.FloorToInt((Mathf.Floor(longueur/100f))*100);
		} else {
			longueurArrondie = Mathf.FloorToInt((Mathf.Floor(longueur/100f)+0.5f)*100);
		}
		
		// Four cells per metre plus the closing post. A half-metre length such as 3850 gives 155
		// cells and case50 78, an interval cell; this is why volley forces whole metres.
		nbCases = longueurArrondie*4/100 + 1;
		case50 = (nbCases+1)/2;
		
		// posBase is the quarter length in cells; the branches pick an odd cell next to it so the
		// lateral post lands on a post cell. With 153 cells posBase is 38, even, so case25 is 39;
		// with 155 cells posBase is 38.5, floor 38 even, so case25 is 39 as well.
		float posBase = (nbCases-1)/4f;
		
		if (posBase%2==0) {
			case25 = (int)posBase+1;
		} else if ((posBase-Mathf.Floor(posBase))!=0) {
			if (Mathf.FloorToInt(posBase)%2==0) {
				case25 = (int)posBase+1;
			} else if (Mathf.FloorToInt(posBase)%2!=0) {
				case25 = (int)posBase+2;
			}
		} else {
			case25 = (int)posBase;
		}
		
		// case75 mirrors case25: nbCases-case25 is made odd, so with 153 cells 153-39 = 114
		// becomes 115, and both cells sit the same distance from the ends.
		posBase = nbCases-case25;
		
		if (posBase%2==0) {
			case75 = (int)posBase+1;
		} else  {
			case75 = (int)posBase;
		}
		
		creerTableaux(null);
	}
	
	/// <summary>
	/// Given a table, hands it to creerTableaux as new accessory cells without destroying what is
	/// built. Given null, destroys every child, empties all tables, returns the line to the origin,
	/// and resets both counters and this line's overflow depth. majLigne depends on this full reset
	/// before it resizes the tables.
	/// </summary>
	public void RazLigne(string[] tabAccessoireInter) {
		
		if (tabAccessoireInter!=null) {
			creerTableaux(tabAccessoireInter);
		} else {
			// Destroy takes effect at the end of the frame, so the children are still present for
			// the rest of this call.
			foreach (Transform elem in gameObject.transform) {
				Destroy(elem.gameObject);
			}
			foreach (Transform elem in gameObject.transform) {
				Destroy(elem.gameObject);
			}
			
			System.Array.Clear(tabObjetsBase, 0, tabBase.Length);
			System.Array.Clear(tabConstruction, 0, tabConstruction.Length);
			
			System.Array.Clear(tabAccessoires1m, 0, tabAccessoires1m.Length);
			System.Array.Clear(tabAccessoires2m, 0, tabAccessoires2m.Length);
			System.Array.Clear(tabAccessoires3m, 0, tabAccessoires3m.Length);
			System.Array.Clear(tabAccessoiresPoubelle, 0, tabAccessoiresPoubelle.Length);
			System.Array.Clear(tabAccessoiresAssisDebout, 0, tabAccessoiresAssisDebout.Length);
			
			gameObject.transform.position = new Vector3(0,0,0);
			gameObject.transform.Rotate(new Vector3(0,0,0));
			
			countNbPMR=0;
			countNbPoubelles=0;
			
			if (ligneActu==0) {
				Global.accessoireDepassePisteHaut=0;
			} else {
				Global.accessoireDepassePisteBas=0;
			}
			
			System.Array.Clear(tabBase, 0, tabBase.Length);
			System.Array.Clear(tabAccessoiresConstruction, 0, tabAccessoiresConstruction.Length);
		}
	}
	
	/// <summary>
	/// With null, sizes every table to nbCases+1, writes the post/interval template and the fixed
	/// items in a set order, and lets setCasesAngles finish and build the line. With a table,
	/// merges its non-null cells into tabAccessoiresConstruction, then either rebuilds through
	/// majLigne (no pending panel, as after a removal) or inserts the pending panel with
	/// setAccessoire and only recomputes the slots.
	/// </summary>
	private void creerTableaux(string[] tabAccessoireInter) {
		
		if (tabAccessoireInter==null) {
			
			// Resize keeps existing entries, so this relies on RazLigne(null) having cleared the
			// tables first.
			System.Array.Resize(ref tabBase, nbCases+1);
			System.Array.Resize(ref tabObjetsBase, nbCases+1);
			System.Array.Resize(ref tabConstruction, nbCases+1);
			
			System.Array.Resize(ref tabAccessoires1m, nbCases+1);
			System.Array.Resize(ref tabAccessoires2m, nbCases+1);
			System.Array.Resize(ref tabAccessoires3m, nbCases+1);
			System.Array.Resize(ref tabAccessoiresPoubelle, nbCases+1);
			System.Array.Resize(ref tabAccessoiresAssisDebout, nbCases+1);
			
			//creation du tableau de base
			for (int i=1; i<tabBase.Length; i++) {
				// Odd cells are posts and even cells the spaces between them, so the template has
				// a post every half metre.
				if (i%2==0) {
					tabBase[i] = "intervalle";
				} else {
					tabBase[i] = "poteau1";
				}
			}
			
			//cases Volley
			setPoteauVolley(Global.bVolley);
			
			//cases LateralGauche
			setPoteauBasket(0, Global.bPanierBasketLateralGauche);
			
			//cases LateralDroite
			setPoteauBasket(1, Global.bPanierBasketLateralDroite);
			
			//cases ButsBresiliens
			setButsBresiliens(Global.bButBresilienGauche, Global.bButBresilienDroite);
			
			// Sized only after the fixed items are placed; RazLigne(null) has already nulled it,
			// so it starts empty at the new size.
			System.Array.Resize(ref tabAccessoiresConstruction, nbCases+1);
			
			//cases Angles
			setCasesAngles();
		
		} else {
			// Index 0 and the last cell are skipped, and only named cells are copied, so cells
			// merged earlier are kept.
			for (int i=1; i<tabAccessoireInter.Length-1; i++) {
				if (tabAccessoireInter[i]!=null) {
					tabAccessoiresConstruction[i] = tabAccessoireInter[i];
				}
			}
			
			// No pending panel means the call came from a removal, and the line is rebuilt from
			// scratch. Otherwise setAccessoire runs before calculeAccessoires so the new accessory
			// cells are written into tabObjetsBase when the slots are recomputed.
			if (nomInterAccessoire==string.Empty) {
				majLigne();
			} else {
				setAccessoire();
			}
			
			calculeAccessoires(false);
			
		}
	}
	/// <summary>
	/// Writes the volley post at case50 into all three tables, or puts the plain template post
	/// back. The Global flag is stored here so majLigne's rounding sees it on the next rebuild.
	/// </summary>
	private void setPoteauVolley(bool bActiver) {
		Global.bVolley = bActiver;
		
		if (bActiver) {
			tabBase[case50] = "poteauVolley";
			tabConstruction[case50] = tabBase[case50];
			tabObjetsBase[case50] = tabBase[case50];
		} else {
			tabBase[case50] = "poteau1";
			tabConstruction[case50] = null;
			tabObjetsBase[case50] = null;
		}
	}
	
	/// <summary>
	/// Places or removes the lateral basket post at case25 (side 0) or case75 (side 1). A Brazilian
	/// goal on the same side owns that cell, so the tables are then left alone and
	/// setButsBresiliens decides what goes there.
	/// </summary>
	private void setPoteauBasket(int gaucheDroite, bool bActiver) {
		int casePoteauBasket = case25;
		bool TropPresButBr = false;
		
		if (gaucheDroite==0) {
			Global.bPanierBasketLateralGauche = bActiver;
			if (Global.bButBresilienGauche) {
				TropPresButBr=true;
			}
		} else {
			casePoteauBasket=case75;
			Global.bPanierBasketLateralDroite = bActiver;
			if (Global.bButBresilienDroite) {
				TropPresButBr=true;
			}
		}
		
		if (bActiver) {
			if (!TropPresButBr) {
				tabBase[casePoteauBasket] = "poteauBasket";
				tabConstruction[casePoteauBasket] = "poteauBasket";
				tabObjetsBase[casePoteauBasket] = "poteauBasket";
			}
		} else {
			if (!TropPresButBr) {
				tabBase[casePoteauBasket] = "poteau1";
				tabConstruction[casePoteauBasket] = null;
				tabObjetsBase[casePoteauBasket] = null;
			}
		}
	}
	
	/// <summary>
	/// A goal side is active when its own flag or the combined-goal flag is set. The prefab name is
	/// built from the width: 100 gives butBresilien1m, 200 gives 2m, 101 gives 1m1, and any other
	/// width gives 1m2 followed by that side's basket height. Without a goal the centre cell falls
	/// back to a basket post or a plain post.
	/// </summary>
	private void setButsBresiliens(bool butGauche, bool butDroite) {
		Global.bButBresilienDroite = butDroite || Global.bCombineBresilienDroite;
		Global.bButBresilienGauche = butGauche || Global.bCombineBresilienGauche;
		
		string typeButBrGauche = "butBresilien";
		string typeButBrDroite = "butBresilien";
		
		if (butGauche || Global.bCombineBresilienGauche) {
			if (Global.largeurButBresilienGauche==100) {
				typeButBrGauche+="1m";
			} else if (Global.largeurButBresilienGauche==200) {
				typeButBrGauche+="2m";
			} else if (Global.largeurButBresilienGauche==101) {
				typeButBrGauche+="1m1";
			} else {
				typeButBrGauche+="1m2"+Global.hauteurPanierBasketLateralGauche;
			}
			
			//cases ButsBresiliens
			tabBase[case25] = typeButBrGauche;
			tabConstruction[case25] = tabBase[case25];
			tabObjetsBase[case25] = tabBase[case25];
		} else if (!Global.bPanierBasketLateralGauche) {
			tabBase[case25] = "poteau1";
			// An accessory name already written at this post cell is kept; only a former goal or
			// basket entry is cleared.
			if ((tabConstruction[case25]!=null) && (!(tabConstruction[case25]).Contains("accessoire"))) {
				tabConstruction[case25] = null;
			}
			tabObjetsBase[case25] = null;
		} else {
			tabBase[case25] = "poteauBasket";
			tabConstruction[case25] = "poteauBasket";
			tabObjetsBase[case25] = "poteauBasket";
		}

		if (butDroite || Global.bCombineBresilienDroite) {
			if (Global.largeurButBresilienDroite==100) {
				typeButBrDroite+="1m";
			} else if (Global.largeurButBresilienDroite==200) {
				typeButBrDroite+="2m";
			} else if (Global.largeurButBresilienDroite==101) {
				typeButBrDroite+="1m1";
			} else {
				typeButBrDroite+="1m2"+Global.hauteurPanierBasketLateralDroite;
			}
			
			//cases ButsBresiliens
			tabBase[case75] = typeButBrDroite;
			tabConstruction[case75] = tabBase[case75];
			tabObjetsBase[case75] = tabBase[case75];
		} else if (!Global.bPanierBasketLateralDroite) {
			tabBase[case75] = "poteau1";
			if ((tabConstruction[case75]!=null) && (!(tabConstruction[case75]).Contains("accessoire"))) {
				tabConstruction[case75] = null;
			}
			tabObjetsBase[case75] = null;
		} else {
			tabBase[case75] = "poteauBasket";
			tabConstruction[case75] = "poteauBasket";
			tabObjetsBase[case75] = "poteauBasket";
		}
		
		// Runs after both centre cells are set, because the spans copy tabBase at case25 and
		// case75.
		setCasesButsBresiliens();
	}
	
	/// <summary>
	/// Spreads each goal's name over the cells around its centre post and puts plain posts just
	/// outside. A goal at case25 39 fills cells 38 to 40 with posts at 37 and 41; a 200 wide goal
	/// fills 36 to 42 with posts at 35 and 43. When a side has no goal but tabBase still names one,
	/// the span is cleared and the centre returns to a basket or plain post.
	/// </summary>
	private void setCasesButsBresiliens() {
		int caseB1 = case25 - 1;
		int caseB2 = case25 + 2;
		if (Global.largeurButBresilienGauche==200) {
			caseB1 = case25 - 3;
			caseB2 = case25 + 4;
		}
		
		int caseB3 = case75 - 1;
		int caseB4 = case75 + 2;
		if (Global.largeurButBresilienDroite==200) {
			caseB3 = case75 - 3;
			caseB4 = case75 + 4;
		}

		if (Global.bButBresilienGauche) {
			for (int i=caseB1; i<caseB2; i++) {
				tabConstruction[i] = tabBase[case25];
				tabObjetsBase[i] = tabBase[case25];
			}
			//premieres cases autour
			tabConstruction[caseB1-1] = "poteau1";
			tabConstruction[caseB2] = "poteau1";
			tabObjetsBase[caseB1-1] = "poteau1";
			tabObjetsBase[caseB2] = "poteau1";
		} else {
			string typeBase =  tabBase[case25];
			
			if (typeBase.Contains("butBresilien")) {
				for (int i=caseB1; i<(caseB2-1); i++) {
					tabConstruction[i] = null;
				}
				
				if (!Global.bPanierBasketLateralGauche) {
					tabBase[case25] = "poteau1";
					tabConstruction[case25] = null;
					tabObjetsBase[case25] = null;
				} else {
					tabBase[case25] = "poteauBasket";
					tabConstruction[case25] = "poteauBasket";
					tabObjetsBase[case25] = "poteauBasket";
				}
			}
		}		
		
		if (Global.bButBresilienDroite) {
			for (int i=caseB3; i<caseB4; i++) {
				tabConstruction[i] = tabBase[case75];
				tabObjetsBase[i] = tabBase[case75];
			}
			//premieres cases autour
			tabConstruction[caseB3-1] = "poteau1";
			tabConstruction[caseB4] = "poteau1";
			tabObjetsBase[caseB3-1] = "poteau1";
			tabObjetsBase[caseB4] = "poteau1";
		} else {
			string typeBase =  tabBase[case75];
			
			if (typeBase.Contains("butBresilien")) {
				for (int i=caseB3; i<(caseB4-1); i++) {
					tabConstruction[i] = null;
					tabObjetsBase[i] = null;
				}
				
				if (!Global.bPanierBasketLateralDroite) {
					tabBase[case75] = "poteau1";
					tabConstruction[case75] = null;
					tabObjetsBase[case75] = null;
				} else {
					tabBase[case75] = "poteauBasket";
					tabConstruction[case75] = "poteauBasket";
					tabObjetsBase[case75] = "poteauBasket";
				}
			}
		}
	}
	
	/// <summary>
	/// Writes the corner pieces into both ends, then calls calculeAccessoires(true), which fills
	/// the grids and builds the line, so every full rebuild ends here. Types above 3 are reset to
	/// 0, and type 3 writes nothing.
	/// </summary>
	private void setCasesAngles() {
		if (Global.angleType>3) {
			Global.angleType = 0;
		}
		
		switch(Global.angleType) {
		// No corner: cells 1 and nbCases become plain posts, and any corner name left in the first
		// or last few cells is removed.
		case 0:
			tabConstruction[1] = "poteau1";
			tabObjetsBase[1] = "poteau1";
			
			for (int i=2; i<6; i++) {
				if (tabConstruction[i]!=null && tabConstruction[i].Contains("Angle")) {
					tabConstruction[i] = null;
					tabObjetsBase[i] = null;
				}
			}
			
			tabConstruction[tabConstruction.Length-1] = "poteau1";
			tabObjetsBase[tabObjetsBase.Length-1] = "poteau1";

			for (int i=tabConstruction.Length-5; i<tabConstruction.Length-2; i++) {
				if (tabConstruction[i]!=null && tabConstruction[i].Contains("Angle")) {
					tabConstruction[i] = null;
					tabObjetsBase[i] = null;
				}
			}
			
			break;
		case 1:
			string angleType = "grilleAngleRond";

			if (ligneActu==1) {
				angleType = angleType + "Bas"; 
			}
			
			for (int i=1; i<5; i++) {
				tabConstruction[i] = angleType;
				tabObjetsBase[i] = angleType;
			}
			tabConstruction[5] = "poteau1";
			tabObjetsBase[5] = "poteau1";
			
			for (int i=tabConstruction.Length-4; i<tabConstruction.Length; i++) {
				tabConstruction[i] = angleType;
				tabObjetsBase[i] = angleType;
			}
			tabConstruction[tabConstruction.Length-5] = "poteau1";
			tabObjetsBase[tabConstruction.Length-5] = "poteau1";
			break;
		// Straight corner: same cell layout as the rounded one, but the same prefab name on both
		// lines.
		case 2:
			for (int i=1; i<5; i++) {
				tabConstruction[i] = "grilleAngleDroit";
				tabObjetsBase[i] = "grilleAngleDroit";
			
			}
			tabConstruction[5] = "poteau1";
			tabObjetsBase[5] = "poteau1";
			
			for (int i=tabConstruction.Length-4; i<tabConstruction.Length; i++) {
				tabConstruction[i] = "grilleAngleDroit";
				tabObjetsBase[i] = "grilleAngleDroit";
			}
			tabConstruction[tabConstruction.Length-5] = "poteau1";
			tabObjetsBase[tabConstruction.Length-5] = "poteau1";
			break;
		}
		calculeAccessoires(true);
	}
	
	/// <summary>
	/// Walks the posts in tabConstruction and fills each empty gap with grids, splitting long gaps
	/// by inserting posts. The gap size in cells picks the grid: 4 takes one grille1m, 6 one
	/// grille1m55, 8 one grille2m; gaps of 10 and 12 lose 6 cells, and gaps of 14, 16 or more lose
	/// 8, with the new post handled on the next pass. Example: posts 5 and 25 (gap 20) become a 2 m
	/// grid to 13, then 1m55 grids to 19 and to 25.
	/// </summary>
	private void remplirIntervalles() {
		System.Collections.ArrayList tabIndice = new System.Collections.ArrayList();
		
		for (int i=1; i<tabConstruction.Length; i++) {
			// Only these three names count as posts; cells holding anything else never start or
			// end a gap.
			if (tabConstruction[i]=="poteau1" || tabConstruction[i]=="poteauVolley" || tabConstruction[i]=="poteauBasket") {
				tabIndice.Add(i);
			}
		}
		
		// tabIndice.Count is read on every pass, so posts inserted below are reached by this same
		// loop.
		for (int i=0; i<tabIndice.Count-1; i++) {
			int indiceDebut = (int)tabIndice[i];
			int indiceNext = (int)tabIndice[i+1];
			
			// A gap is filled only when the cell just before the next post is empty, which leaves
			// spans already taken by goals, corners or accessories untouched.
			if (tabConstruction[indiceNext-1]==null || tabConstruction[indiceNext-1]==string.Empty) {
				int nbCasesIntervalle = indiceNext-indiceDebut;
				switch (nbCasesIntervalle) {
				case 0:
					continue;
				// A half-metre gap fits no grid, so the whole line is wiped and the fill stops.
				case 2: //probleme de longueur de la ligne, il faut tout vider et recommencer
					RazLigne(null);
					return;
				case 4:
					for (int j=indiceDebut+1; j<(indiceDebut+4); j++) {
						tabConstruction[j] = "grille1m";
					}
					break;
				case 6:
				case 10:
				case 12:
					// Only gaps of 10 and 12 are split here; a gap of 6 is filled directly. The
					// new post keeps a volley or basket post that already occupies that cell.
					if ((indiceNext-indiceDebut)>6) {
						tabIndice.Insert(i+1, indiceDebut+6);
						if (tabConstruction[indiceDebut+6]!="poteauVolley" && tabConstruction[indiceDebut+6]!="poteauBasket") {
							tabConstruction[indiceDebut+6] = "poteau1";
						}
					}
					for (int j=indiceDebut+1; j<(indiceDebut+6); j++) {
						tabConstruction[j] = "grille1m55";
					}
					
					break;
				case 8:
				case 14:
				case 16:
					if ((indiceNext-indiceDebut)>8) {
						tabIndice.Insert(i+1, indiceDebut+8);
						if (tabConstruction[indiceDebut+8]!="poteauVolley" && tabConstruction[indiceDebut+8]!="poteauBasket") {
							tabConstruction[indiceDebut+8] = "poteau1";
						}
					}
					for (int j=indiceDebut+1; j<(indiceDebut+8); j++) {
						tabConstruction[j] = "grille2m";
					}
					break;
				// Gaps longer than 16, or of any size not listed, receive a 2 m grid and a new
				// post, and the rest is handled on the next pass.
				default:
					tabIndice.Insert(i+1, indiceDebut+8);
					if (tabConstruction[indiceDebut+8]!="poteauVolley" && tabConstruction[indiceDebut+8]!="poteauBasket") {
						tabConstruction[indiceDebut+8] = "poteau1";
					}
					for (int j=indiceDebut+1; j<(indiceDebut+8); j++) {
						tabConstruction[j] = "grille2m";
					}
					break;
				}
			}
		}
	}

	private void construireLigne() {
	
		string typeEltPre = string.Empty;
		posObjets = 0;
		int caseAccessoire=0;
		bool bPremiereGrille = false;
		bool bPremierPoteau = false;
		grille grillePre = null;
		poteau poteauPre = null;
		int taillePrecAccessoire=0;
		bool bButBrSurButContraire=false;
		
		for (int i=1; i<tabConstruction.Length; i++) {
			// A name equal to the previous cell belongs to the same object, so a 1 m grid spread
			// over three cells, or a corner over four, is created once.
			if (typeEltPre != tabConstruction[i]) {
				typeEltPre = tabConstruction[i];
				
				//tailles de l'objet a instancier
				float taille = int.Parse(Global.tailleObjets[tabConstruction[i]].ToString())*0.01f;
				GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/" + tabConstruction[i]), new Vector3(posObjets,0,0), Quaternion.Euler(-90,180,0));
				monPrefab.transform.parent = gameObject.transform;
				Global.ChangeLayers(monPrefab,"Palissades");
				if (tabConstruction[i].Contains("accessoire")) {
					
					// Recovers the accessory's centre cell from its first cell: a 1 m accessory
					// centred at 39 covers 38 to 40, and 38 + 2*1 - 1 = 39.
					monPrefab.GetComponent<accessoires>().indicePos = i + 2*(int)taille - 1;
					monPrefab.GetComponent<accessoires>().nomAccessoire = tabConstruction[i];
					// Frame height reported to the next post: 1 by default, raised below for 2 m
					// or 3 m frames. The next post reads it and resets it to 0.
					taillePrecAccessoire=1;
					
					if (!tabConstruction[i].Contains("PMR")) {
						if (ligneActu==0) {
							monPrefab.transform.GetChild(0).transform.Rotate(new Vector3(0,0,180));
						}
						
						if (tabConstruction[i].Contains("Portail")) {
							
							if (ligneActu==0) {
								if (Global.hauteurCadresDefaut0==2) {
									monPrefab.transform.GetChild(0).gameObject.SetActive(false);
									monPrefab.transform.GetChild(1).gameObject.SetActive(true);
									taillePrecAccessoire=2;
									// The previous post is flagged only when it is taller than the
									// frame beside it.
									if (poteauPre.taille > taillePrecAccessoire) {
										poteauPre.bPoteauCoteAccessoire2m = true;
									}
								} else if (Global.hauteurCadresDefaut0>=3) {
									monPrefab.transform.GetChild(0).gameObject.SetActive(false);
									monPrefab.transform.GetChild(1).gameObject.SetActive(true);
									monPrefab.transform.GetChild(2).gameObject.SetActive(true);
									monPrefab.transform.GetChild(2).GetComponentInChildren<grille>().palissadeFronton = ligneActu;
									taillePrecAccessoire=3;
									if (poteauPre.taille > taillePrecAccessoire) {
										poteauPre.bPoteauCoteAccessoire3m = true;
									}
								} else {
									if (poteauPre.taille > taillePrecAccessoire) {
										poteauPre.bPoteauCoteAccessoire1m = true;
									}
								}
							} else {
								if (Global.hauteurCadresDefaut1==2) {
									monPrefab.transform.GetChild(0).gameObject.SetActive(false);
									monPrefab.transform.GetChild(1).gameObject.SetActive(true);
									taillePrecAccessoire=2;
									if (poteauPre.taille > taillePrecAccessoire) {
										poteauPre.bPoteauCoteAccessoire2m = true;
									}
								} else if (Global.hauteurCadresDefaut1>=3) {
									monPrefab.transform.GetChild(0).gameObject.SetActive(false);
									monPrefab.transform.GetChild(1).gameObject.SetActive(true);
									monPrefab.transform.GetChild(2).gameObject.SetActive(true);
									monPrefab.transform.GetChild(2).GetComponentInChildren<grille>().palissadeFronton = ligneActu;
									taillePrecAccessoire=3;
									if (poteauPre.taille > taillePrecAccessoire) {
										poteauPre.bPoteauCoteAccessoire3m = true;
									}
								} else {
									if (poteauPre.taille > taillePrecAccessoire) {
										poteauPre.bPoteauCoteAccessoire1m = true;
									}
								}
							}
						} 
						
					} else { //PMR
						// PMR panels follow the same height rule; child 2 holds the upper frame
						// shown for heights of 3 or more.
						if ((ligneActu==0 ? Global.hauteurCadresDefaut0 : Global.hauteurCadresDefaut1) >=3) {
							monPrefab.transform.GetChild(2).gameObject.SetActive(true);
							taillePrecAccessoire=3;
							if (poteauPre.taille > taillePrecAccessoire) {
								poteauPre.bPoteauCoteAccessoire3m = true;
							}
						} else if ((ligneActu==0 ? Global.hauteurCadresDefaut0 : Global.hauteurCadresDefaut1) == 2) {
							poteauPre.bPoteauCoteAccessoire2m = true;
						} else {
							poteauPre.bPoteauCoteAccessoire1m = true;
						}
						
						monPrefab.transform.GetChild(2).GetComponentInChildren<grille>().palissadeFronton = ligneActu;
						
						if (ligneActu==1) {
							if (tabConstruction[i].Contains("PMR22")) {
								monPrefab.transform.localPosition = new Vector3(posObjets+taille,0,0);
								monPrefab.transform.localRotation = Quaternion.Euler(-90,0,0);
							} else {
								monPrefab.transform.localRotation = Quaternion.Euler(-90,0,0);
							}
						} else {
							if (!tabConstruction[i].Contains("PMR22")) {
								monPrefab.transform.localPosition = new Vector3(posObjets+taille,0,0);
							} else {
								monPrefab.transform.localPosition = new Vector3(posObjets,0,0);
							}
						}
					}
					
					bButBrSurButContraire = false;
					
				} else if (tabConstruction[i].Contains("grille")) {
					bButBrSurButContraire = false;			
					
					grille grilleInPrefab = monPrefab.GetComponentInChildren<grille>();
					grillePre = grilleInPrefab;
					grilleInPrefab.indice = i;
					grilleInPrefab.palissadeFronton = ligneActu;
					
					if (!bPremiereGrille) {
						premiereGrille = grilleInPrefab;
						bPremiereGrille = true;
					}
					
					grilleInPrefab.majPareFilet();
					
					// Type 0 keeps the mesh and only starts the material change; any other type
					// calls changeMesh(-1) instead.
					if (Global.typeGrille!=0) {
						grilleInPrefab.changeMesh(-1);
					} else {
						grilleInPrefab.lancerChangeMateriau(Global.typeGrille);
					}
					
					// A corner after cell 1 is the end corner and becomes derniereGrille; the one
					// at cell 1 is tagged with iDernierPremier -1. When corners are not part of
					// the palissade they move to the Frontons layer.
					if (tabConstruction[i].Contains("Angle")) {
						if (i>1) {
							derniereGrille = grilleInPrefab;
						} else {
							grilleInPrefab.iDernierPremier = -1;
						}
						if (!Global.bAnglesDansPalissade) {
							Global.ChangeLayers(monPrefab,"Frontons");
						}
					} 

				} else if (tabConstruction[i].Contains("Bresilien")) {
					// Goals left of case50 use the left basket settings and the others the right
					// ones; the basket height is used as the child index to show.
					if (i < case50) {
						//bresilien gauche
						
						//la je cherche le fils pour le basket
						if (Global.bPanierBasketLateralGauche) {
							monPrefab.transform.GetChild(0).transform.GetChild(Global.hauteurPanierBasketLateralGauche).gameObject.SetActive(true);
						}
					} else {
						//bresilien droit
						
						//la je cherche le fils pour le basket
						if (Global.bPanierBasketLateralDroite) {
							monPrefab.transform.GetChild(0).transform.GetChild(Global.hauteurPanierBasketLateralDroite).gameObject.SetActive(true);
						}
					}
					
					// The goal's own grid sits at child 4, child 0 of the prefab; it receives the
					// cell index, the line and this object just like a plain grid.
					grille grilleInBr = monPrefab.transform.GetChild(4).transform.GetChild(0).GetComponent<grille>();
					grilleInBr.indice = i;
					grilleInBr.palissadeFronton = ligneActu;
					grilleInBr.paliFrontonObjet = this.gameObject;
					if (Global.typeGrille!=0) {
						grilleInBr.changeMesh(-1);
					}
					grilleInBr.majPareFilet();


					int hauteurBr = Global.hauteurCadresDefaut0;
					if (ligneActu==1) {
						hauteurBr = Global.hauteurCadresDefaut1;
					} else if (ligneActu==2) {
						hauteurBr = Global.hauteurCadresDefaut2;
					} else if (ligneActu==3) {
						hauteurBr = Global.hauteurCadresDefaut3;
					}
					
					if (hauteurBr>1) {
						grilleInBr.changeHauteur(hauteurBr, true);
					}
					
					taillePrecAccessoire=hauteurBr;

					if (poteauPre.taille > taillePrecAccessoire) {
						if (taillePrecAccessoire==1) {
							poteauPre.bPoteauCoteAccessoire1m = true;
						} else if (taillePrecAccessoire==2) {
							poteauPre.bPoteauCoteAccessoire2m = true;
						} else {
							poteauPre.bPoteauCoteAccessoire3m = true;
						}
					}
				}

				
				if (ligneActu==0) {
					if (tabConstruction[i].Contains("butBresilien1m2")) {
						bButBrSurButContraire=true;
						
						//BR sur double but
						monPrefab.transform.GetChild(0).transform.Rotate(new Vector3(0,0,180));
						
						grille[] listeGrilleButBr = monPrefab.GetComponentsInChildren<grille>(true);
						
						foreach (grille grilleButBr in listeGrilleButBr) {
							grilleButBr.bCombineBresilien=true;
						}
						
						poteau[] tabPoteauBrSurBut = monPrefab.GetComponentsInChildren<poteau>(true);
						
						int indicePoteau=0;
						foreach (poteau poteauButBr in tabPoteauBrSurBut) {
							poteauButBr.indice = indicePoteau==0?i-1:i+3;
							indicePoteau++;
						}
						
						caseAccessoire = Mathf.Max(Mathf.FloorToInt(int.Parse(Global.profondeurObjets[tabConstruction[i]].ToString())), caseAccessoire);

					}
				}
				
				if (ligneActu==1 && tabConstruction[i].Contains("Bresilien")) {
					if (!tabConstruction[i].Contains("butBresilien1m2")) {
						monPrefab.transform.GetChild(0).transform.Rotate(new Vector3(0,0,180));
						bButBrSurButContraire = false;
					}
					
					if (tabConstruction[i].Contains("butBresilien1m1")) {
						Vector3 posBase = monPrefab.transform.GetChild(0).transform.localPosition;
						posBase.y = -0.201f;
						monPrefab.transform.GetChild(0).transform.localPosition = posBase;
					} else if (tabConstruction[i].Contains("butBresilien1m2")) {
						
						//BR sur double but
						poteau[] tabPoteauBrSurBut = monPrefab.GetComponentsInChildren<poteau>(true);
						
						int indicePoteau=0;
						foreach (poteau poteauButBr in tabPoteauBrSurBut) {
							poteauButBr.indice = indicePoteau==0?i-1:i+3;
							indicePoteau++;
						}
						
						bButBrSurButContraire=true;
						
						Vector3 posBase = monPrefab.transform.GetChild(0).transform.localPosition;
						posBase.x = -1;
						
						grille[] listeGrilleButBr = monPrefab.GetComponentsInChildren<grille>(true);
						
						foreach (grille grilleButBr in listeGrilleButBr) {
							grilleButBr.bCombineBresilien=true;
						}
						
						monPrefab.transform.GetChild(0).transform.localPosition = posBase;
					}
					caseAccessoire = Mathf.Max(Mathf.FloorToInt(int.Parse(Global.profondeurObjets[tabConstruction[i]].ToString())), caseAccessoire);
					
				} else if (tabConstruction[i].Contains("Angle")) {
					bButBrSurButContraire=false;
					
					int rotationAngle=0;
					float tailleAngle = taille;
					
					//correction visuelle
					if (ligneActu==1) {
						if (i == 1) {
							monPrefab.transform.Rotate(0, 0, -90 + rotationAngle);
							monPrefab.transform.Translate(-tailleAngle, 0, 0);
						} else {
							monPrefab.transform.Rotate(0, 0, 180 + rotationAngle);
						}
					} else if (ligneActu==0) {
						if (Global.angleType==2) {
							//correction visuelle
							monPrefab.transform.GetChild(2).localPosition = new Vector3(0.015f,0,0);
							monPrefab.transform.GetChild(2).Rotate(new Vector3(0,0,180));
						}
						if (i==1) {
							monPrefab.transform.Rotate(0,0,180);
							monPrefab.transform.Translate(0, taille, 0);
						} else {
							monPrefab.transform.Rotate(0,0,270);
						}
					}
					
				} else if ((tabConstruction[i].Contains("Volley")) && (ligneActu==1) ||
						(tabConstruction[i].Contains("poteau1")) && (ligneActu==1) ||
						(tabConstruction[i].Contains("poteauBasket")) && (ligneActu==0) ) {
					monPrefab.transform.Rotate(0,0,180);
				} //fin de rotations des objets
				
				// Posts take no length; every other object moves posObjets forward. Once it passes
				// the rounded length plus 0.5 m the build stops early and skips the grid
				// initialisation, sensors and fronton updates below; with 3800 cm that limit is
				// 38.5 m.
				if (!tabConstruction[i].Contains("poteau")) {
					float tailleObjet = int.Parse(Global.tailleObjets[tabConstruction[i]].ToString())*0.01f;
					posObjets+=tailleObjet;
					if ((posObjets)> (longueurArrondie+50)/100f) {
						return;
					}
				} else {
					if (!tabConstruction[i].Contains("Volley") &&
						!tabConstruction[i].Contains("Basket")) {
						
						bool bInsert = true;
						
						// A plain post right after a combined goal, or right before one, is
						// destroyed because the goal prefab brings its own posts.
						if (bButBrSurButContraire) {
							Destroy(monPrefab);
							bInsert = false;
						}
						
						if (tabConstruction.Length>i+1) {
							if (tabConstruction[i+1].Contains("butBresilien1m2")) {
								Destroy(monPrefab);
								bInsert = false;
							}
						}
						
						if (bInsert) {
							// Posts record their cell and line. The first and last posts are
							// tagged -1 and 1, and without corners they are turned a quarter turn,
							// opposite ways on the two lines. When corners are kept out of the
							// palissade, the end posts (cells 1 and nbCases, or 5 and nbCases-4
							// with corners) move to the Frontons layer.
							monPrefab.GetComponent<poteau>().indice = i;
							monPrefab.GetComponent<poteau>().palissadeFronton = ligneActu;
							
							if (i==1 || 
								(!Global.bAnglesDansPalissade && i==5 && Global.angleType>0)
								) {
								//first pillar
								if (i==1) {
									monPrefab.GetComponent<poteau>().iDernierPremier = -1;
									if (Global.angleType==0) {
										if (ligneActu==1) {
											monPrefab.transform.Rotate(0,0,90);
										} else {
											monPrefab.transform.Rotate(0,0,-90);
										}
									}
								}
								
								if (!Global.bAnglesDansPalissade) {
									Global.ChangeLayers(monPrefab,"Frontons");
								}
								
								
							} else if ((i==tabBase.Length-1) ||
									(!Global.bAnglesDansPalissade && i==tabBase.Length-5 && Global.angleType>0)
									) {
								//last pillar
								if (i==tabBase.Length-1) {
									monPrefab.GetComponent<poteau>().iDernierPremier = 1;
									if (Global.angleType==0) {
										if (ligneActu==1) {
											monPrefab.transform.Rotate(0,0,-90);
										} else {
											monPrefab.transform.Rotate(0,0,90);
										}
									}
								}
								
								if (!Global.bAnglesDansPalissade) {
									Global.ChangeLayers(monPrefab,"Frontons");
								}

							} 
							
							if (typeEltPre.Contains("accessoire") || typeEltPre.Contains("Bresilien")) {
								if (taillePrecAccessoire==1) {
									monPrefab.GetComponent<poteau>().bPoteauCoteAccessoire1m = true;
								} else if (taillePrecAccessoire==2) {
									monPrefab.GetComponent<poteau>().bPoteauCoteAccessoire2m = true;
								} else if (taillePrecAccessoire==3) {
									monPrefab.GetComponent<poteau>().bPoteauCoteAccessoire3m = true;
								}
							}
							taillePrecAccessoire=0;
							// Only reached without corners, since the last cell is then a post;
							// with corners derniereGrille keeps the end corner grid set above.
							if (i==tabBase.Length-1) {
								derniereGrille = grillePre;
							}
							
							
						}
					} else if (tabConstruction[i].Contains("Volley")) {
						monPrefab.GetComponent<poteau>().palissadeFronton = ligneActu;
						monPrefab.GetComponent<poteau>().indice = i;
					} 
					
					// Basket posts left of case50 show the left height child and the others the
					// right one. Their attach masks are shown when this line's pare-ballon height
					// is above 0.
					if (tabConstruction[i].Contains("Basket")) {
						if (i<case50) {
							//poteau gauche
							monPrefab.transform.GetChild(Global.hauteurPanierBasketLateralGauche).gameObject.SetActive(true);
						} else {
							//poteau droit
							monPrefab.transform.GetChild(Global.hauteurPanierBasketLateralDroite).gameObject.SetActive(true);
						}
						monPrefab.GetComponent<poteaBasket>().palissadeFronton = ligneActu;
						monPrefab.GetComponent<poteaBasket>().indice = i;
						
						int hauteurFilet=Global.hauteurPareBallonDefaut0;
						if (ligneActu==1) {
							hauteurFilet=Global.hauteurPareBallonDefaut1;
						}
					
						if (hauteurFilet>0) {
							monPrefab.GetComponent<poteaBasket>().affMasqueAttaches(true, this);
						} else {
							monPrefab.GetComponent<poteaBasket>().affMasqueAttaches(false, this);
						}
					}
					
					// Kept so the next accessory or goal can flag this post with its frame height.
					poteauPre = monPrefab.GetComponent<poteau>();
					bButBrSurButContraire=false;
				}
			}//fin de l'instantiation
					
		} //fin de la construction de la ligne
		
		foreach (grille elem in gameObject.GetComponentsInChildren<grille>()) {
			if (elem.niveau == 1) {
				elem.initGrille(true, 0);
			} 
		}
		
		creerBlocsCapteurs();

		if (ligneActu==1 || bInsertAccessoire) {
			bInsertAccessoire=false;
			frontonRef.majLigne();
			frontonRefGauche.majLigne();
			
		}
	}
	
	public void deplacePalissade () {

		float profondeurPalissadeRef = frontonRef.posObjets;
		Vector3 palissadeRefPos = frontonRef.transform.position;

		bDeplacee=true;
		float positionPalissadeZ;
		float offset = 0;
		if (Global.angleType>0) {
			if (Global.angleType==1) {
				offset = 1.0F;
			} else {
				offset = 1.1F;
			}
		}
		if (ligneActu==0) {
			positionPalissadeZ = palissadeRefPos.z + offset;
		} else {
			positionPalissadeZ =	palissadeRefPos.z - profondeurPalissadeRef - offset;
			majInfos();
		}

		gameObject.transform.position = new Vector3(-posObjets/2, gameObject.transform.position.y,positionPalissadeZ);
		
		majInfos();
		deplaceBlocsCapteurs(positionPalissadeZ);
	}

	/// <summary>
	/// Shows the outer length, which is posObjets plus the 2 m removed in majLigne plus 0.4 m per
	/// goal end with a side filling of 4: 38 m gives 40 m, or 40.4 m with one such end. With a free
	/// track (PFLibre) it adds margins, lanes or bend radius and basket spaces, shows the result
	/// and resizes the virtual field in centimetres; otherwise it echoes the length typed in the
	/// input field. Nothing happens while Global.bRechargeUI is set.
	/// </summary>
	public void majInfos()	{
		if (!Global.bRechargeUI) {
			
			float offsetLongueurTotale = 0;
			// Each goal end adds 0.4 m once, even when both of its sides have filling 4.
			if (Global.butGaucheRemplissageCoteGauche == 4 || Global.butGaucheRemplissageCoteDroite == 4) {
				offsetLongueurTotale+=0.4f;
			}
			if (Global.butDroiteRemplissageCoteGauche == 4 || Global.butDroiteRemplissageCoteDroite == 4) {
				offsetLongueurTotale+=0.4f;
			}
			
			float longueurTotale = posObjets + 2f + offsetLongueurTotale;
			
			//conversion en texte
			GameObject.Find("ValueLongueur").GetComponent<Text>().text = ""+longueurTotale+" m";
			GameObject.Find("CartoucheLongueurTerrain").GetComponent<Text>().text = "- "+longueurTotale+" m";

			piste scriptPiste1 = FindObjectOfType(typeof(piste)) as piste;
			// Track values are in centimetres, hence the /100: with no lanes and a 200 cm safety
			// margin, 40 m becomes 44 m.
			if (scriptPiste1.PFLibre) {
				//calcul a faire sur la longueur a proposer
				//obtention de ce qui faut ajouter au terrain virtuel
				if (scriptPiste1.nbCouloirs>0) {
					longueurTotale += scriptPiste1.securiteAutourPiste*2f/100f;
					// With QuartOuDemi, lanes and inner safety margins are added at both ends;
					// otherwise the bend radius is added twice.
					if (scriptPiste1.QuartOuDemi) {
						longueurTotale += (2f*(scriptPiste1.nbCouloirs*scriptPiste1.largeurCouloirs/100f));
						longueurTotale += (2f*(scriptPiste1.securiteInterieurPiste/100f));
					} else {
						longueurTotale += 2f*piste.RayonPisteInfo/100f;
					}
				} else {
					longueurTotale += scriptPiste1.securiteAutourPiste*2f/100f;
				}
				
				if (Global.bPanierBasketDroite) {
					longueurTotale += (Global.espaceBasket/100f);
				}
				if (Global.bPanierBasketGauche) {
					longueurTotale += (Global.espaceBasket/100f);
				}

				GameObject.Find("inputlLongueurPF").GetComponent<InputField>().text = string.Empty + longueurTotale;

				GameObject temp = GameObject.Find("ValueLongueurPF");
				if (temp!=null) {
					temp.GetComponent<Text>().text = string.Empty + longueurTotale + " m";
				}
				
				GameObject temp2 = GameObject.Find("CartoucheLongueurPF");
				if (temp2!=null) {
					temp2.GetComponent<Text>().text = "- " + longueurTotale + " m";
				}
				
				//en cm pour le terrain virtuel
				scriptPiste1.changerLongueurTerrain(Mathf.RoundToInt(longueurTotale*100));
				
			} else {
				string longueurString = GameObject.Find("inputlLongueurPF").GetComponent<InputField>().text;
				
				GameObject temp = GameObject.Find("ValueLongueurPF");
				if (temp!=null) {
					temp.GetComponent<Text>().text = string.Empty + longueurString + " m";
				}
				
				GameObject temp2 = GameObject.Find("CartoucheLongueurPF");
				if (temp2!=null) {
					temp2.GetComponent<Text>().text = "- " + longueurString + " m";
				}
			}
		}
	}

	private int IndexOfString(string[] arr, string value) {
		for(int i=1; i <arr.Length; i++) {
			if(arr[i] == value) { 
				return i; 
			}
		}
		return -1; //return -1 if no match found
	}

	/// <summary>
	/// Each UI handler below stores a Global setting and then rebuilds this line and palissadeBas
	/// so both sides match.
	/// </summary>
	public void switchBVolley(bool valeur) {
		Global.bVolley = valeur;
		
		majLigne();
		palissadeBas.majLigne();
	}
	
	/// <summary>
	/// Turning the right goal on forces its basket height toggle 0 on and clears the lateral basket
	/// and combined flags, because a goal and a basket post both use case75.
	/// </summary>
	public void switchBButBresilienDroite(bool bEtat) {
		
		if (bEtat) {
			toggleHauteurPanierBasketButBrDroite0.isOn=true;
			Global.bPanierBasketLateralDroite=false;
			Global.bCombineBresilienDroite=false;
		}
		
		Global.bButBresilienDroite = bEtat;
		majLigne();
		palissadeBas.majLigne();
	}
	
	public void switchBButBresilienGauche(bool bEtat) {

		if (bEtat) {
			toggleHauteurPanierBasketButBrGauche0.isOn=true;
			Global.bPanierBasketLateralGauche=false;
			Global.bCombineBresilienGauche=false;			
		}
		
		Global.bButBresilienGauche = bEtat;
		majLigne();
		palissadeBas.majLigne();
	}
	
	/// <summary>
	/// Turning the left lateral basket on also sets the goal flag from toggleButBrGauche0: no goal
	/// when that toggle is on.
	/// </summary>
	public void switchBPanierBasketLateralGauche(bool bEtat) {
		
		Global.bPanierBasketLateralGauche=bEtat;
		Global.bCombineBresilienGauche=false;
		if (bEtat) {
			Global.bButBresilienGauche=isButBrAffiche(toggleButBrGauche0);
		}

		majLigne();
		palissadeBas.majLigne();
	}

	/// <summary>
	/// Only clears the basket flag when combined is switched on; no rebuild is started, so the
	/// change shows at the next rebuild.
	/// </summary>
	public void switchBCombineLateralGauche(bool bEtat) {
		if (bEtat) {
			Global.bPanierBasketLateralGauche = !bEtat;
		}
	}
	
	/// <summary>
	/// Resets the left side to no basket and no combined goal, takes the goal flag from its toggle
	/// and rebuilds; a false argument does nothing.
	/// </summary>
	public void razBPanierBasketLateralGauche(bool bEtat) {
		if (bEtat) {
			Global.bPanierBasketLateralGauche = !bEtat;
			Global.bCombineBresilienGauche = false;
			Global.bButBresilienGauche = isButBrAffiche(toggleButBrGauche0);
			majLigne();
			palissadeBas.majLigne();
		}
	}
	
	/// <summary>
	/// Returns the inverse of the toggle: a toggle that is on means no goal.
	/// </summary>
	private bool isButBrAffiche(Toggle toggleTest) {
		bool temp = false;
		if (toggleTest.isOn) {
			temp = false;
		} else {
			temp = true;
		}
		return temp;
	}
	
	public void switchBPanierBasketLateralDroite(bool bEtat) {
		
		Global.bPanierBasketLateralDroite=bEtat;
		Global.bCombineBresilienDroite=false;

		if (bEtat) {
			Global.bButBresilienDroite=isButBrAffiche(toggleButBrDroite0);
		}
		

		majLigne();
		palissadeBas.majLigne();
	}
	
	public void switchBCombineLateralDroite(bool bEtat) {
		if (bEtat) {
			Global.bPanierBasketLateralDroite = !bEtat;
		}
	}
	
	public void razBPanierBasketLateralDroite(bool bEtat) {
		if (bEtat) {
			Global.bPanierBasketLateralDroite = !bEtat;
			Global.bCombineBresilienDroite = false;
			Global.bButBresilienDroite = isButBrAffiche(toggleButBrDroite0);
			majLigne();
			palissadeBas.majLigne();
		}
	}
	
	/// <summary>
	/// The height is used as a child index when the basket post or goal is built, so it has to
	/// match the prefab's children.
	/// </summary>
	public void changeHauteurBPanierBasketLateralDroite(int iHauteur) {
		
		Global.hauteurPanierBasketLateralDroite = iHauteur;
		majLigne();
		palissadeBas.majLigne();
	}
	
	public void changeHauteurBPanierBasketLateralGauche(int iHauteur) {
		
		Global.hauteurPanierBasketLateralGauche = iHauteur;
		majLigne();
		palissadeBas.majLigne();
	}
	
	/// <summary>
	/// Widths 100, 200 and 101 select named variants in setButsBresiliens; any other value selects
	/// the combined 1m2 variant.
	/// </summary>
	public void changeLargeurButBresilienDroite(int valeur) {
		Global.largeurButBresilienDroite = valeur;
		majLigne();
		palissadeBas.majLigne();
	}
	public void changeLargeurButBresilienGauche(int valeur) {
		Global.largeurButBresilienGauche = valeur;
		majLigne();
		palissadeBas.majLigne();
	}
	
	/// <summary>
	/// Stores the grid type and recolours the shared materials: type 3 only sets matGrille to the
	/// inox colour, other types set both materials to the palette colour chosen in scriptCouleur.
	/// It then updates every grid in the scene, both lines and frontons: types 1 and 2 only swap
	/// meshes, while other types also change material; round corner grids keep their mesh.
	/// </summary>
	public void changeTypeGrilleGlobal(int typeG) {
		
		Global.typeGrille = typeG;
		
		if (typeG==3) {
			matGrille.color = Global.couleurInox;
		} else {
			matGrille.color = Global.tabCouleur[scriptCouleur.indiceCouleurGrilles];
			matGrilleHautBut.color = Global.tabCouleur[scriptCouleur.indiceCouleurGrilles];
		}

		grille[] toutesLesGrilles = FindObjectsOfType(typeof(grille)) as grille[];

		if (Global.typeGrille>0 && Global.typeGrille< 3) {
			//grilles standards
			foreach (grille elem in toutesLesGrilles) {
				if (elem.niveau==1 && !elem.bAngleRond) {
					elem.changeMesh (-1);
				}
			}
		} else {
			//grilles inox ou outdooor
			foreach (grille elem in toutesLesGrilles) {
				if (elem.niveau==1 && !elem.bAngleRond) {
					elem.changeMesh (-1);
				}
				if (elem.niveau==1) {
					elem.lancerChangeMateriau(Global.typeGrille);
				}
			}
		}
	}
	
	/// <summary>
	/// Stores this line's default frame height, re-enables this line's six basket height toggles,
	/// and for height 3 switches the lateral basket '0' toggles on. It then rebuilds and
	/// repositions the line and applies the height to each level-1 grid, corners only when they are
	/// inside the palissade.
	/// </summary>
	public void changeHauteurGrilles(int iHauteur) {
		
		if (ligneActu==0) {
			Global.hauteurCadresDefaut0 = iHauteur;
		} else if (ligneActu==1) {
			Global.hauteurCadresDefaut1 = iHauteur;
		}

		//basket
		GameObject.Find("ToggleHauteurPB" + ligneActu + "0").GetComponent<Toggle>().interactable = true;
		GameObject.Find("ToggleHauteurPB" + ligneActu + "0B").GetComponent<Toggle>().interactable = true;
		GameObject.Find("ToggleHauteurPB" + ligneActu + "1").GetComponent<Toggle>().interactable = true;
		GameObject.Find("ToggleHauteurPB" + ligneActu + "2").GetComponent<Toggle>().interactable = true;
		GameObject.Find("ToggleHauteurPB" + ligneActu + "3").GetComponent<Toggle>().interactable = true;
		GameObject.Find("ToggleHauteurPB" + ligneActu + "4").GetComponent<Toggle>().interactable = true;
		
		Toggle toggleTemp = GameObject.Find("ToggleBasketGauche1").GetComponent<Toggle>();
		Toggle toggleTemp2 = GameObject.Find("ToggleBasketGauche2").GetComponent<Toggle>();
		Toggle toggleTemp3 = GameObject.Find("ToggleBasketDroite1").GetComponent<Toggle>();
		Toggle toggleTemp4 = GameObject.Find("ToggleBasketDroite2").GetComponent<Toggle>();
		
		// The label colour of the first basket toggle is read before the toggle change and written
		// back to all four, so the four labels end up with that one colour.
		Color temp = toggleTemp.GetComponentInChildren<Text>().color;
		
		if (iHauteur==3) {
			majUIPanierBasketLateral(true);
		}
		
		toggleTemp.GetComponentInChildren<Text>().color = temp;
		toggleTemp2.GetComponentInChildren<Text>().color = temp;
		toggleTemp3.GetComponentInChildren<Text>().color = temp;
		toggleTemp4.GetComponentInChildren<Text>().color = temp;
		
		// The rebuild and placement come first; the height change is then applied to the grids
		// under this object.
		majLigne();
		deplacePalissade();
		
		grille[] toutesLesGrilles = gameObject.transform.GetComponentsInChildren<grille>();
		foreach (grille elem in toutesLesGrilles) {
			if (elem.niveau == 1) {
				if (elem.bAngle) {
					if (Global.bAnglesDansPalissade) {
						elem.changeHauteur(iHauteur,true);
					}
				} else {
					elem.changeHauteur(iHauteur,true);
				}
			}
		}
	}

	private void majUIPanierBasketLateral(bool bEffacer) {
		
		GameObject.Find("ToggleBasketDroite0").GetComponent<Toggle>().isOn=bEffacer;
		GameObject.Find("ToggleBasketGauche0").GetComponent<Toggle>().isOn=bEffacer;
	}
	
	/// <summary>
	/// Reads the shown length by dropping the last two characters (' m') of ValueLongueur, so '40
	/// m' gives 40, and applies the new corner type only when that length reaches
	/// scriptPiste.checkLongueurMinButBr for it. Otherwise the toggle of the current type is
	/// switched back on, with toggles indexed 0 ToggleDroit, 1 ToggleArrondi and 2 Toggle45.
	/// Nothing happens when ValueLongueur is not found.
	/// </summary>
	public void changeTypeAngle(int valeur) {
		
		Toggle[] tableauToggles = new Toggle[3];
		tableauToggles[0] =	GameObject.Find("ToggleDroit").GetComponent<Toggle>();
		tableauToggles[1] =	GameObject.Find("ToggleArrondi").GetComponent<Toggle>();
		tableauToggles[2] =	GameObject.Find("Toggle45").GetComponent<Toggle>();
		
		GameObject temp = GameObject.Find("ValueLongueur");
		if (temp!=null) {
			string tempString = temp.GetComponent<Text>().text.Substring(0,temp.GetComponent<Text>().text.Length-2);
			float currentLongueurTerrain = float.Parse(tempString);

			if (currentLongueurTerrain >= scriptPiste.checkLongueurMinButBr(valeur)) {
				Global.angleType = valeur;
				majLigne();
				palissadeBas.majLigne();
			} else {
				//erreur dans l'activation du type d'angle sur lequel on vient de cliquer, on remet a l'etat precedent
				tableauToggles[Global.angleType].isOn = true;
			} 
		} //fin de temp test
	}
	
	/// <summary>
	/// Fills the grids first, since the slot checks read grid names, then tests each odd cell from
	/// 3 to nbCases-3 as the centre of a 1, 2 and 3 m accessory. Marks are only added here;
	/// RazLigne(null) is what clears them. The line is built only when asked.
	/// </summary>
	private void calculeAccessoires(bool bReconstruitLigne) {
		
		remplirIntervalles();
		
		for (int loopBase = 3; loopBase<(nbCases-2); loopBase+=2) {
			setTabObjetsBase(loopBase, tabAccessoires1m, 1);
			setTabObjetsBase(loopBase, tabAccessoires2m, 2);
			setTabObjetsBase(loopBase, tabAccessoires3m, 3);
		}
		
		if (bReconstruitLigne) {
			construireLigne();	
		} 
	}
	
	/// <summary>
	/// Marks tableau[cle] 'OK' when an accessory of largeurAccessoire metres can be centred on cell
	/// cle; any failed check returns without marking. With w the width, it needs the 2w-1 cells on
	/// each side free in tabObjetsBase, no non-corner fixed item at 2w+2 cells on either side, no
	/// Brazilian goal close by on either side, and then a grid layout that suits the width.
	/// </summary>
	private void setTabObjetsBase(int cle, string[] tableau, int largeurAccessoire) {
		//controle 1 les cases debut+1 a debut+2 sont vides
		if ((cle - (largeurAccessoire*2-1)) >= 1 && ((cle + (largeurAccessoire*2-1)) <= (nbCases-1))) {
			for (int i = cle - (largeurAccessoire*2-1) ; i < cle + (largeurAccessoire*2-1); i++) {
				if (tabObjetsBase[i]!=null) {
					return;
				}
			}
		} else {
			return;
		}
		
		//controle si une tranche de 4 cases est vide apres cle + tventuellement prendre 3m, 2m ou 1m
		if (((cle + (largeurAccessoire*2+2)) <= nbCases) &&
			 tabObjetsBase[cle + (largeurAccessoire*2+2)] != null && 
			 !tabObjetsBase[cle + (largeurAccessoire*2+2)].Contains("Angle")) {
			return;
		}
		//controle pour une tranche de 4 cases vide avant cle + eventuellement prendre 3m, 2m ou 1m
		if (((cle - (largeurAccessoire*2+2)) >= 1) &&
			 tabObjetsBase[cle - (largeurAccessoire*2+2)] != null && 
			 !tabObjetsBase[cle - (largeurAccessoire*2+2)].Contains("Angle")) {
			return;
		} 
		
		//controle que la grille est a au mois 1 metre des angles pour acceuillir les grilles parraleles de 3 m
		//et control que le poteau juste apres est pas a plus de 2m car il doit en exister 1 autour, 2 pour 3m
		if (cle < 3 || cle > (nbCases-3)) {
			return;
		}
		
		//controle si il n'y a pas un but bresilien dans les premieres cases apres cle
		for (int i=(cle - ((largeurAccessoire*2)+3)); i <= cle-3; i+=2) {
			// Looks at every other cell from cle-(2w+3) to cle-3, and below from cle+3 to
			// cle+2w+3; for w 1 at 39 these are 34, 36, 42 and 44.
			if (i>=1) {
				if ((tabObjetsBase[i]!=null) && (tabObjetsBase[i].Contains("butBr"))) {
					return;
				}
			}
		}
		
		//controle si il n'y a pas un but bresilien avant
		for (int i=cle+3; i <= (cle + (largeurAccessoire * 2)+3); i+=2) {
			if (i<=nbCases-1) {
				if ((tabObjetsBase[i]!=null) && (tabObjetsBase[i].Contains("butBr"))) {
					return;
				}
			}
		}
		
		//on affine en fonction de la largeur de l'accessoire pour la construction
		//etablissement du nouveau tableau
		if (largeurAccessoire==1) {
			//verif1 que c'est pas le poteau d'extremite, ici cle-1
			if (tabConstruction[cle]==null) {
				return;
			}
			//verif2 au cas ou je mettes un POTEAU A LA PLACE DU SOMMET DEBUT/FIN
			string contenuCaseOut;
			// For 1 m the cell four before cle is read, or cell 1 when cle is 3, since cle-4 would
			// fall below 1.
			if (cle==3) {
				contenuCaseOut = tabConstruction[1];
			} else {
				contenuCaseOut = tabConstruction[cle-4];
			}
			
			if (cle+4 > tabConstruction.Length) {
					return;
			}
			//verif4 de ne pas se retrouver en bout de ligne s'il n'y a pas d'angle
			if (Global.angleType==0) {
				// Without corners the first position (cle 3) is refused, and so is cle+3 when it
				// goes past the table.
				if ((cle+3 > tabConstruction.Length) || (cle == 3)) {
					return;
				}
			}
			
			// Only 1 m and 2 m grids can take a 1 m accessory; 'grille1m55' also contains
			// 'grille1m', which is why it is refused separately below.
			if (!tabConstruction[cle].Contains("grille1m") 
				&& !tabConstruction[cle].Contains("grille2m")) {
				return;
			}
			
			if (tabConstruction[cle].Contains("grille1m55")) {
				return;
			}
			
			// On a 2 m grid a 1 m accessory has to sit at one end: with posts at p and p+8, cle
			// p+4 finds posts four cells away on both sides and is refused, while p+2 and p+6
			// pass.
			if (tabConstruction[cle].Contains("grille2m"))
			{
				if ((contenuCaseOut.Contains("poteau")) || contenuCaseOut.Contains("Angle"))
				{
					if (tabConstruction[cle+4].Contains("poteau") || tabConstruction[cle+4].Contains("Angle"))
					{
						return;
					}
				}
			}
		} if (largeurAccessoire==2) {
			//verif1 que c'est pas le poteau d'extremite, ici cle-1
			if (tabConstruction[cle]==null) {
				return;
			}
			
			
			//verif2 de taille de l'accessoire
			if (!tabConstruction[cle].Contains("grille2m")) {
				return;
			}
			
			//verif3 de ne pas se retrouver en bout de ligne s'il n'y a pas d'angle
			if (Global.angleType==0) {
				// Without corners cle 5 at the start is refused, and so is a position with fewer
				// than six cells left at the end.
				if ((cle+6 > tabConstruction.Length) || (cle == 5)) {
					return;
				}
			}
			// A 2 m accessory replaces a whole 2 m grid, so cle has to be that grid's centre, with
			// posts four cells away on both sides.
			if (tabConstruction[cle].Contains("grille2m")) 
			{
				if (!tabConstruction[cle-4].Contains("poteau") || !tabConstruction[cle+4].Contains("poteau")) {
					return;
				}
			} 
		} else if (largeurAccessoire==3) {
			//verif1 que c'est pas le poteau d'extremite, ici cle-1
			if (tabConstruction[cle]==null) {
				return;
			}
			
			//verif2 dof pour equilibre des 2 cotes
			if (cle-4 < 1) {
				return;
			}
			
			if (cle+4 > tabConstruction.Length) {
				return;
			}
			
			//verif3 de taille de l'accessoire
			if (!tabConstruction[cle].Contains("grille2m")) {
				return;
			}
			
			// A 3 m accessory covers one 2 m grid and half of the next. It is refused at a 2 m
			// grid's centre, and wherever the post two cells away is not followed by another 2 m
			// grid. Example: 2 m grids p..p+8..p+16 with cle p+6 covers p+1 to p+11, with posts at
			// p and p+12.
			if (tabConstruction[cle].Contains("grille2m") && tabConstruction[cle-4].Contains("poteau") && tabConstruction[cle+4].Contains("poteau")) 
			{
				return;
			}
			
			if (tabConstruction[cle+2].Contains("poteau") && !tabConstruction[cle+4].Contains("grille2m"))
			{
				return;
			}
			
			//verif4 de ne pas se retrouver en bout de ligne s'il n'y a pas d'angle
			if (Global.angleType==0) {
				// Without corners, cle 7 and positions within nine cells of the end are refused.
				if ((cle+9 > tabConstruction.Length) || (cle == 7)) {
					return;
				}
			}
			
			if (tabConstruction[cle-2].Contains("poteau") && !tabConstruction[cle-4].Contains("grille2m"))
			{
				return;
			}
		}

		//mise a jour du tableau
		tableau[cle] = "OK";
	}
	
	/// <summary>
	/// Panel accessories replace part of the fence, while bins, bikes and benches stand beside it.
	/// For a panel of t metres centred on position, cells position-(2t-1) to position+2t-1 get its
	/// name and position±2t get posts (basket posts when they fall on an active basket cell); 1 m
	/// at 39 fills 38 to 40 with posts at 37 and 41. The table then goes through RazLigne to
	/// creerTableaux, which inserts the panel in place.
	/// </summary>
	public void ajoutAccessoire(string nomAccessoire, int position) {

		if (ligneActu==0) {
			bInsertAccessoire = true;
		}
	
		if (!nomAccessoire.Contains("Poubelle") && !nomAccessoire.Contains("Velo") && !nomAccessoire.Contains("Banc")) {
			
			if (nomAccessoire.Contains("PMR")) {
				if (ligneActu==0) {
					// A PMR panel sets this line's overflow depth to the PMR depth.
					Global.accessoireDepassePisteHaut = int.Parse(Global.profondeurObjets["accessoirePMR"].ToString());
				} else {
					Global.accessoireDepassePisteBas = int.Parse(Global.profondeurObjets["accessoirePMR"].ToString());
				}
				countNbPMR++;
			}
			
			//cacher les fait buter, montrer les poteaux...
			string[] tabTemp = new string[nbCases+1];
			
			//1m=1 2m=2 3m=3
			int tailleObjet = int.Parse(Global.tailleObjets[nomAccessoire].ToString())/100;
			
			//mettre les poteaux
			for (int i=position-((tailleObjet*2)-1); i<position+(tailleObjet*2) ; i++) {
				// Sizes in Global.tailleObjets are centimetres and /100 keeps whole metres, so 300
				// gives t = 3.
				tabTemp[i] = nomAccessoire;
			}
			
			//exception dans test
			if (position-tailleObjet*2 != case25 && position-tailleObjet*2 != case75) {
				// A post cell that falls on case25 or case75 keeps a basket post when that side's
				// basket is on.
				tabTemp[position-tailleObjet*2] = "poteau1";
			} else {
				if (Global.bPanierBasketLateralGauche && position-tailleObjet*2 == case25) {
					tabTemp[position-tailleObjet*2] = "poteauBasket";
				} else if (Global.bPanierBasketLateralDroite && position-tailleObjet*2 == case75) {
					tabTemp[position-tailleObjet*2] = "poteauBasket";
				} else {
					tabTemp[position-tailleObjet*2] = "poteau1";
				}
			}

			if (position+tailleObjet*2 != case25 && position+tailleObjet*2 != case75) {
				tabTemp[position+tailleObjet*2] = "poteau1";
			} else {
				if (Global.bPanierBasketLateralGauche && position+tailleObjet*2 == case25) {
					tabTemp[position+tailleObjet*2] = "poteauBasket";
				} else if (Global.bPanierBasketLateralDroite && position+tailleObjet*2 == case75) {
					tabTemp[position+tailleObjet*2] = "poteauBasket";
				} else {
					tabTemp[position+tailleObjet*2] = "poteau1";
				}
			}
			
			//enregistrer pour les ramener si besoin lors de l'actualisation de la palissade
			positionInterAccessoire = position;
			// Stored before RazLigne so creerTableaux takes the insertion path and setAccessoire
			// knows which panel to place and where.
			nomInterAccessoire = nomAccessoire;
			RazLigne(tabTemp);
		} else {
	
			//poubelle
			int nbPMRsousPoubelle = 0;
				
			int indiceCase;
			// Counts the 1.5 m grids left of the object, jumping over each one's six cells so it
			// is counted once; each adds a 0.05 m shift, the same step creerBlocsCapteurs uses.
			for (indiceCase=1; indiceCase<position-1; indiceCase++) {
				if (tabConstruction[indiceCase].Contains("grille1m55")) {
					indiceCase+=5; 
					nbPMRsousPoubelle ++;
				}
			}
			
			
			if (ligneActu==0) {
				Global.accessoireDepassePisteHaut = Mathf.Max(Global.accessoireDepassePisteHaut, int.Parse(Global.profondeurObjets["accessoirePoubelle"].ToString()));
			} else {
				Global.accessoireDepassePisteBas = Mathf.Max(Global.accessoireDepassePisteBas, int.Parse(Global.profondeurObjets["accessoirePoubelle"].ToString()));
			}
			
			countNbPoubelles++;
			// Cells are a quarter metre each, so cell 41 lies 10 m from the start of the line.
			float positionPoubelle = (position-1)/4f;
			int rotationPoubelle=0;
			if (nomAccessoire.Contains("Poubelle")) {
				rotationPoubelle=-90;
			}
			GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/" + nomAccessoire), new Vector3(positionPoubelle,0,0), Quaternion.Euler(rotationPoubelle,0,0));
			monPrefab.transform.parent = gameObject.transform;
			Global.ChangeLayers(monPrefab,"Palissades");
			
			float offsetCoteKO = 0;
			if (Global.angleType==2) {
				offsetCoteKO = 0.1f;
			}
			
			monPrefab.transform.localPosition = new Vector3(positionPoubelle + (nbPMRsousPoubelle)*0.05f + offsetCoteKO, 0, 0.8f-ligneActu*1.6f);
			
			//correction visuelle ligne bas face a la piste
			if (ligneActu==1) {
				if (nomAccessoire.Contains("Banc")) {
					monPrefab.transform.localRotation = Quaternion.Euler (0, 180, 0);
				}
			}
			
			monPrefab.GetComponent<accessoires>().indicePos = position;
			monPrefab.GetComponent<accessoires>().nomAccessoire = nomAccessoire;
			//remplacer la case de l'accessoire 
			tabAccessoiresAssisDebout[position] = nomAccessoire;
			
			// The track is rebuilt in both cases; the frontons are refreshed first only when the
			// track is not free.
			if (!scriptPiste.PFLibre) {
				frontonRef.majLigne();
				frontonRefGauche.majLigne();
				scriptPiste.construirePiste();
			} else {
				scriptPiste.construirePiste();
			}
		}
	}
	
	/// <summary>
	/// Finds the grid object that the pending panel replaces and swaps it through supprimerGrille,
	/// then copies all accessory cells over tabConstruction and tabObjetsBase. The lookup reads
	/// tabConstruction before that copy, while it still holds grid names. The width is 3 or 2 when
	/// the name contains '3m' or '2m', otherwise 1.
	/// </summary>
	private void setAccessoire() {
		
		if (nomInterAccessoire != string.Empty) {
			int largeur = 1;
			if (nomInterAccessoire.Contains("3m")) {
				largeur = 3;
			}
			else if (nomInterAccessoire.Contains("2m")) {
				largeur =2;
			}
			
			string nomElement = tabConstruction[positionInterAccessoire];
			int indiceSuppressionGrille = 0;
			int indiceGrilleNext = 0; 
			int indiceGrille2 = -1;
			
			// suppression de la grille centrale
			if (largeur == 1) {
				
				// For a 1 m panel the grid to remove starts one grid cell after its first post. On
				// a 1 m grid p..p+4 the panel sits at p+2; on a 2 m grid it sits at p+2 or p+6,
				// and grilleNext tells which metre stays a grid (1 keeps the right one, -1 the
				// left one).
				if (!tabConstruction[positionInterAccessoire].Contains("2m") ) {//grille 2m sur 1U
					indiceSuppressionGrille = positionInterAccessoire-1; 
				} else if (tabConstruction[positionInterAccessoire+2].Contains("poteau")) {  //si je suis sur la case de gauche
					indiceSuppressionGrille = positionInterAccessoire-5;
					indiceGrilleNext = -1;
				} else if (tabConstruction[positionInterAccessoire-2].Contains("poteau")) { //case de droite
					indiceSuppressionGrille = positionInterAccessoire-1;
					indiceGrilleNext = 1;
				}
				
				supprimerGrille(indiceSuppressionGrille, indiceGrilleNext, indiceGrille2);
			} else if (largeur == 2) { 
				
				// A 2 m panel sits at the centre p+4 of a 2 m grid, so that grid starts at
				// position-3 and no leftover grid is needed.
				if (tabConstruction[positionInterAccessoire].Contains("2m")) {
					indiceSuppressionGrille = positionInterAccessoire-3; 
					indiceGrilleNext = 0;
				}
				
				supprimerGrille(indiceSuppressionGrille, indiceGrilleNext, indiceGrille2);
			} else if (largeur == 3) {
				// A 3 m panel takes a whole 2 m grid and half of its neighbour, so both grid
				// starts are passed, and the leftover half becomes a 1 m grid on the side given by
				// grilleNext.
				if (tabConstruction[positionInterAccessoire].Contains("2m")) {
					if (tabConstruction[positionInterAccessoire+2].Contains("poteau")) {
						indiceSuppressionGrille = positionInterAccessoire-5;
						indiceGrille2 = positionInterAccessoire+3;
						indiceGrilleNext = 1;
						
					} else if (tabConstruction[positionInterAccessoire-2].Contains("poteau")) {
						indiceSuppressionGrille = positionInterAccessoire-1;
						indiceGrille2 = positionInterAccessoire -9;
						indiceGrilleNext = -1;
					}
				}
				
				supprimerGrille(indiceSuppressionGrille, indiceGrilleNext, indiceGrille2);
			}
		}
		
		//reprise des cases accessoires dans le tableau de construction
		for (int i=1; i<(tabAccessoiresConstruction.Length -1); i++) {
			// Also runs without a pending panel, so accessory cells overwrite the grid names that
			// remplirIntervalles wrote there.
			if (tabAccessoiresConstruction[i]!=null) {
				tabConstruction[i] = tabAccessoiresConstruction[i];
				tabObjetsBase[i] = tabAccessoiresConstruction[i];
			}
		}
	}
	
	private void insererPoteauExtremiteAccessoires1mEt3m(int indicePot) {
		poteau tmp = new poteau();
	}
	
	/// <summary>
	/// Destroys the prefab of the grid whose indice matches, or the prefabs of both grids for a 3 m
	/// panel (maxi 2), then places the pending panel at the grid's position through
	/// insererAccessoire. With two grids, the first one found is kept until the second is met; then
	/// both go, along with the post between them. If no grid matches, nothing is inserted.
	/// </summary>
	private void supprimerGrille(int indice, int grilleNext, int indice2eGrille) {
		int trouve = 0;
		int maxi = 1;
		bool perdu = false;
		bool perdu2 = false;
		Vector3 posPereCourant = new Vector3();
		Vector3 posPere2 = new Vector3();
		GameObject monPrefab = null;
		GameObject monPrefab2 = null;
		//gestion d'un entifaitaccueil sur 1U (de chaque cote)
		
		//gestion d'un entifaitaccueil sur 2U (sur la case centrale)
		
		//decouper en 2 la grille du centre pour caser au milieu
		
		//gestion d'un entifaitaccueil sur 3U
		if (indice2eGrille!=-1) {
			//positionne sur la grille de gauche
			maxi=2;
		}
		
		grille[] trouveGrille = gameObject.GetComponentsInChildren<grille>();
		foreach (grille elem in trouveGrille) {

			
			if (elem.indice==indice && !perdu) {
				posPereCourant = elem.transform.parent.position;
				trouve++;
				perdu=true;
				
				// When the second grid of a 3 m panel lies to the left, the insertion point moves
				// back 2 m; insererAccessoire's +1 m for grilleNext -1 then puts the panel 1 m
				// before the found grid's start.
				if (indice2eGrille!=-1) {
					if (indice-indice2eGrille<0) {
						posPereCourant.x = posPereCourant.x;
					} else {
						posPereCourant.x = posPereCourant.x-2;
					}
				}

				if (trouve<maxi) {
					
					monPrefab = elem.transform.parent.gameObject;
					
				} else {
					Destroy(elem.transform.parent.gameObject);
					if (monPrefab2!=null) {
						Destroy(monPrefab2);
						// The post between two adjacent 2 m grids sits one cell before the later
						// grid's start, hence the larger indice minus one.
						int cle = (Mathf.Max(indice,indice2eGrille))-1;
						supprimerPoteauAccessoire3m(cle);
					}
					
					insererAccessoire(posPereCourant, grilleNext, indice);
					return;
				}
			} else if (elem.indice==indice2eGrille && !perdu2) {
				posPere2 = elem.transform.parent.position;
				trouve++;
				perdu2=true;
				
				if (trouve<maxi) {
					
					monPrefab2 = elem.transform.parent.gameObject;
					
				} else {
					Destroy(elem.transform.parent.gameObject);
					if (monPrefab!=null) {
						Destroy(monPrefab);
					}
					int cle = (Mathf.Max(indice,indice2eGrille))-1;
					supprimerPoteauAccessoire3m(cle);
					insererAccessoire(posPereCourant, grilleNext, indice);
					return;
				}
			}
		}
		return;
	}
	
	/// <summary>
	/// Destroys the first post found with that cell index, if there is one.
	/// </summary>
	private void supprimerPoteauAccessoire3m(int indice) {
		poteau[] monPoteau = gameObject.GetComponentsInChildren<poteau>();
		foreach (poteau elem in monPoteau) {
			if (elem.indice==indice) {
				Destroy(elem.gameObject);
				return;
			} 
		}
		return;
	}
	
	/// <summary>
	/// Instantiates the pending panel at the removed grid's position, 1 m further along when
	/// grilleNext is -1. It sets its cell, nets and attach masks from this line's pare-ballon
	/// height and shows the frame children that match the line's default height. A leftover metre
	/// is then filled by insererGrilleAccessoire. The pending name and position are cleared at the
	/// end, so later creerTableaux calls rebuild normally, and both frontons are refreshed.
	/// </summary>
	private void insererAccessoire(Vector3 posGrille, int grilleNext, int indice) {
		
		int positionXoffset = 0;
		
		if (grilleNext==-1) {
			positionXoffset = 1;
		}
		
		GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/" + nomInterAccessoire), new Vector3(posGrille.x+positionXoffset,0,posGrille.z), Quaternion.Euler(-90,180,0));
		monPrefab.transform.parent = gameObject.transform;
		Global.ChangeLayers(monPrefab,"Palissades");
		
		int tailleAccessoire = int.Parse(Global.tailleObjets[nomInterAccessoire].ToString());
		
		float taille = tailleAccessoire*0.01f;
		
		//mis a jour visualisation des boutons de contact assis debout
		monPrefab.GetComponent<accessoires>().indicePos = positionInterAccessoire;
		monPrefab.GetComponent<accessoires>().nomAccessoire = nomInterAccessoire;
		
		//ajout des parfilets immediat
		monPrefab.GetComponent<accessoires>().majPareFilet();
		
		int hauteurFilet=Global.hauteurPareBallonDefaut0;
		if (ligneActu==1) {
			hauteurFilet=Global.hauteurPareBallonDefaut1;
		}
	
		if (hauteurFilet>0) {
			monPrefab.GetComponent<accessoires>().affMasqueAttaches(true);
		} else {
			monPrefab.GetComponent<accessoires>().affMasqueAttaches(false);
		}
		
		//correction visuelle
		if (!nomInterAccessoire.Contains ("PMR")) {
			
			if (ligneActu==0) {
				monPrefab.transform.localScale = new Vector3(1,-1,1);
			}
			
			if (nomInterAccessoire.Contains ("Portail")) {
				
				if (ligneActu==0) {
					grille grillePortail = monPrefab.transform.GetChild(2).GetChild(0).GetComponent<grille>();
					if (grillePortail!=null) {
						grillePortail.palissadeFronton = ligneActu;
						
						if (Global.typeGrille>0 && Global.typeGrille< 3) {
							//grilles standards, inox ou outdooor
							grillePortail.changeMesh (-1);
						} else {
							grillePortail.lancerChangeMateriau(Global.typeGrille);
						}
					}
					
					if (Global.hauteurCadresDefaut0==2) {
						monPrefab.transform.GetChild(0).gameObject.SetActive(false);
						monPrefab.transform.GetChild(1).gameObject.SetActive(true);
						monPrefab.transform.GetChild(2).gameObject.SetActive(false);
					} else if (Global.hauteurCadresDefaut0>=3) {
						monPrefab.transform.GetChild(0).gameObject.SetActive(false);
						// At heights of 3 or more a 3 m portal shows only child 2 and smaller
						// portals show children 1 and 2; at height 2 only child 1 is shown.
						if (tailleAccessoire==300) {
							monPrefab.transform.GetChild(1).gameObject.SetActive(false);
							monPrefab.transform.GetChild(2).gameObject.SetActive(true);
						} else {
							monPrefab.transform.GetChild(1).gameObject.SetActive(true);
							monPrefab.transform.GetChild(2).gameObject.SetActive(true);
						}
					}
				} else {
					grille grillePortail2 = monPrefab.transform.GetChild(2).GetComponentInChildren<grille>();
					if (grillePortail2!=null) {
						grillePortail2.palissadeFronton = ligneActu;

						if (Global.typeGrille>0 && Global.typeGrille< 3) {
							//grilles standards, inox ou outdooor
							grillePortail2.changeMesh (-1);
						} else {
							grillePortail2.lancerChangeMateriau(Global.typeGrille);
						}
					}
					
					if (Global.hauteurCadresDefaut1==2) {
						monPrefab.transform.GetChild(0).gameObject.SetActive(false);
						monPrefab.transform.GetChild(1).gameObject.SetActive(true);
						monPrefab.transform.GetChild(2).gameObject.SetActive(false);
					} else if (Global.hauteurCadresDefaut1>=3) {
						monPrefab.transform.GetChild(0).gameObject.SetActive(false);
						if (tailleAccessoire==300) {
							monPrefab.transform.GetChild(1).gameObject.SetActive(false);
							monPrefab.transform.GetChild(2).gameObject.SetActive(true);
						} else {
							monPrefab.transform.GetChild(1).gameObject.SetActive(true);
							monPrefab.transform.GetChild(2).gameObject.SetActive(true);
						}
					}
				}
			}
		} else {
			
			grille grillePMR = monPrefab.transform.GetChild(2).GetChild(0).GetComponent<grille>();
			if (grillePMR!=null) {
				grillePMR.palissadeFronton = ligneActu;
				
				if (Global.typeGrille>0 && Global.typeGrille< 3) {
					//grilles standards, inox ou outdooor
					grillePMR.changeMesh (-1);
				} else {
					grillePMR.lancerChangeMateriau(Global.typeGrille);
				}
			}
			
			if (ligneActu==1) {
				if (nomInterAccessoire.Contains("PMR22")) {
					monPrefab.transform.position = new Vector3(posGrille.x+taille, 0, posGrille.z);
					monPrefab.transform.localRotation = Quaternion.Euler (-90,0,0);
				} else {
					monPrefab.transform.localRotation = Quaternion.Euler (-90,0,0);
				}
				
				if (Global.hauteurCadresDefaut1==2) {
					monPrefab.transform.GetChild(2).gameObject.SetActive(false);
				} else if (Global.hauteurCadresDefaut1>=3) {
					monPrefab.transform.GetChild(2).gameObject.SetActive(true);
				}
				
			} else {
				if (!nomInterAccessoire.Contains("PMR22")) {
					monPrefab.transform.position = new Vector3(posGrille.x+taille, 0, posGrille.z);
				}
				
				if (Global.hauteurCadresDefaut0==2) {
					monPrefab.transform.GetChild(2).gameObject.SetActive(false);
				} else if (Global.hauteurCadresDefaut0>=3) {
					monPrefab.transform.GetChild(2).gameObject.SetActive(true);
				}
			}
		}
		if (grilleNext!=0) {
			insererGrilleAccessoire(posGrille, grilleNext, indice, tailleAccessoire, monPrefab.GetComponent<accessoires>());
		}
		nomInterAccessoire = string.Empty;
		positionInterAccessoire = 0;

		frontonRef.majLigne();
		frontonRefGauche.majLigne();
	}
	
	/// <summary>
	/// Adds the 1 m grid and the post that complete a 2 m grid partly taken by a panel. With
	/// nextGrille 1 they go after the panel: for a 1 m panel whose grid started at cell p+1 the new
	/// grid gets indice p+5 at x+1 and the post p+4, and for 3 m the grid gets indice+12 at x+3 and
	/// the post indice+11. Otherwise the grid stays at the original start with the post 1 m after
	/// it, and the panel's recorded cell shifts (+4 for 1 m, -4 for 3 m).
	/// </summary>
	private void insererGrilleAccessoire(Vector3 posGrille, int nextGrille, int indice, int largeurAccessoire, accessoires AccessoireInsere) {
		
		int positionXoffset = 0;
		int nouveauIndiceGrille = indice;
		int cleObjet = indice;
		int clePoteau = indice;
		
		if (nextGrille==1) {
			if (largeurAccessoire==100) {
				positionXoffset = 1; //base 0
				nouveauIndiceGrille+=4;
				clePoteau+=3;
			}  else if (largeurAccessoire==300) {
				positionXoffset = 3; //base 1
				nouveauIndiceGrille+=12;
				clePoteau+=11;
			} 
		} else {
			if (largeurAccessoire==100) {
				cleObjet+=4;
				clePoteau+=3;
			} else if (largeurAccessoire==300) {
				nouveauIndiceGrille-=8;
				cleObjet-=4;
				clePoteau-=5;
			}
		}
		
		AccessoireInsere.indicePos = cleObjet;
		
		GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/" + "grille1m"), new Vector3(posGrille.x+positionXoffset, 0, posGrille.z), Quaternion.Euler(-90,180,0));
		monPrefab.transform.parent = gameObject.transform;
		Global.ChangeLayers(monPrefab,"Palissades");
		grille grilleInstancie = monPrefab.GetComponentInChildren<grille>();
		grilleInstancie.indice = nouveauIndiceGrille;
		grilleInstancie.palissadeFronton = ligneActu;
		grilleInstancie.initGrille(true,0);

		grilleInstancie.majPareFilet();

		if (Global.typeGrille>0 && Global.typeGrille< 3) {
			//grilles standards, inox ou outdooor
			grilleInstancie.changeMesh (-1);
		} else {
			grilleInstancie.lancerChangeMateriau(Global.typeGrille);
		}
		
		//gestion des positions en suivant
		float posGrilleX = posGrille.x+positionXoffset;
		if (nextGrille!=1) {
			posGrilleX += 1;
		}
		
		monPrefab = (GameObject) Instantiate(Resources.Load("objets/" + "poteau1"), new Vector3(posGrilleX, 0, posGrille.z), Quaternion.Euler(-90,180,0));
		monPrefab.transform.parent = gameObject.transform;
		Global.ChangeLayers(monPrefab,"Palissades");
		poteau poteauInstancie = monPrefab.GetComponentInChildren<poteau>();
		
		poteauInstancie.indice = clePoteau;
		poteauInstancie.palissadeFronton = ligneActu;
		
		//correction visuelle des poteaux sans orientations
		if (poteauInstancie.taille > 1) {
			if (ligneActu == 1) {
				monPrefab.transform.Rotate(0, 0, 90);
			} else {
				monPrefab.transform.Rotate(0, 0, -90);
			}
		}
		poteauInstancie.iDernierPremier=0;

	}
	
	/// <summary>
	/// Decrements the matching counter and, when it reaches zero, sets this line's overflow depth
	/// to the other kind's depth or to 0. A PMR panel also clears its cells in
	/// tabAccessoiresConstruction from position-2t to position+2t, both posts included. RazLigne
	/// then passes that table to creerTableaux; with no panel pending this ends in a full majLigne
	/// rebuild, after which the sensors are rebuilt.
	/// </summary>
	public void suppressionAccessoire(string nomAccessoire, int position) {
		
		// An alias, not a copy: tableauTrans refers to the same array as
		// tabAccessoiresConstruction.
		string[] tableauTrans = tabAccessoiresConstruction;
		
		if (nomAccessoire.Contains("PMR")) {
			countNbPMR--;
			if (countNbPMR == 0) {
				if (ligneActu==0) {
					bInsertAccessoire=true;
					if (countNbPoubelles > 0) {
						Global.accessoireDepassePisteHaut = int.Parse(Global.profondeurObjets["accessoirePoubelle"].ToString());
					} else {
						Global.accessoireDepassePisteHaut = 0;
					}
				} else {
					if (countNbPoubelles > 0) {
						Global.accessoireDepassePisteBas = int.Parse(Global.profondeurObjets["accessoirePoubelle"].ToString());
					} else {
						Global.accessoireDepassePisteBas = 0;
					}
				}
			}
			
			int tailleObjet = int.Parse(Global.tailleObjets[nomAccessoire].ToString())/100;
			
			// For a 1 m panel at 39 this clears cells 37 to 41.
			for (int i=position-2*tailleObjet; i<position+2*tailleObjet+1 ; i++) {
				tabAccessoiresConstruction[i] = null;
			}
			
			RazLigne(tableauTrans);
		} else {
			if (nomAccessoire.Contains("Poubelle") || nomAccessoire.Contains("Velo") || nomAccessoire.Contains("Banc")) {
				countNbPoubelles--;
				if (countNbPoubelles == 0) {
					if (ligneActu==0) {
						bInsertAccessoire=true;
						if (countNbPMR > 0) {
							Global.accessoireDepassePisteHaut = int.Parse(Global.profondeurObjets["accessoirePMR"].ToString());
						} else {
							Global.accessoireDepassePisteHaut = 0;
						}
					} else {
						if (countNbPMR > 0) {
							Global.accessoireDepassePisteBas = int.Parse(Global.profondeurObjets["accessoirePMR"].ToString());
						} else {
							Global.accessoireDepassePisteBas = 0;
						}
					}
				}
			}
			
			if (tableauTrans!=null) {
				RazLigne(tableauTrans);
			} else {
				RazLigne(tabAccessoiresConstruction);
			}
		}
		creerBlocsCapteurs();
		
		return;
	}

	/// <summary>
	/// Rebuilds this line's sensor blocks: one for each 'OK' cell in the 1, 2 and 3 m tables, one
	/// at each post free for a bin, and one for each 2 m grid for seated/standing objects. Cell i
	/// sits at x = (i-1)*0.25 - posObjets/2, the same centring as deplacePalissade, so cell 1 lands
	/// at the line's left end. Each block stores its cell in indiceBloc.
	/// </summary>
	private void creerBlocsCapteurs() {
		int deltaCapteur=0;
		
		string stringPrec = string.Empty;
		System.Collections.ArrayList tabDecalage = new System.Collections.ArrayList();
		
		//detruire les anciens blocs capteurs
		foreach (Transform elem in conteneurCapteurs1mPalissade.transform) {
			Destroy(elem.gameObject);
		}
		foreach (Transform elem in conteneurCapteurs2mPalissade.transform) {
			Destroy(elem.gameObject);
		}
		foreach (Transform elem in conteneurCapteurs3mPalissade.transform) {
			Destroy(elem.gameObject);
		}
		foreach (Transform elem in ConteneurCapteursPoubellePalissade.transform) {
			Destroy(elem.gameObject);
		}
		foreach (Transform elem in ConteneurCapteursAssisDeboutPalissade.transform) {
			Destroy(elem.gameObject);
		}
		
		conteneurCapteurs1mPalissade.SetActive(true);
		conteneurCapteurs2mPalissade.SetActive(true);
		conteneurCapteurs3mPalissade.SetActive(true);
		ConteneurCapteursPoubellePalissade.SetActive(true);
		ConteneurCapteursAssisDeboutPalissade.SetActive(true);
		
		//1m
		for (int indice=1; indice < tabAccessoires1m.Length; indice+=2) {
			
			// deltaCapteur counts the 1.5 m grids passed; it grows at the first post after each
			// one, shifting the following 1 m blocks by 0.05 m each, and the bin blocks below use
			// its final value.
			if (stringPrec == "grille1m55" && !tabConstruction[indice].ToString().Contains("grille1m55")) {
				deltaCapteur++;
				tabDecalage.Add(indice+2);
			}
			
			stringPrec = tabConstruction[indice].ToString();
			
			if (tabAccessoires1m[indice]!=null) {
				GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/blocCapteur"), new Vector3(indice*0.25f-0.25f-posObjets/2+deltaCapteur*0.05f, 0, 0), Quaternion.Euler(0,180,0));
				monPrefab.GetComponentInChildren<capteurAccessoire>().indiceBloc = indice;
				monPrefab.transform.parent = conteneurCapteurs1mPalissade.transform;
				// The position given to Instantiate is replaced by this local position inside the
				// container.
				monPrefab.transform.localPosition = new Vector3(indice*0.25f-0.25f-posObjets/2+deltaCapteur*0.05f, 0, 0);
				Global.ChangeLayers(monPrefab,"Palissades");
			}
		}
		//2m
		for (int indice=1; indice < tabAccessoires2m.Length; indice+=2) {
			if (tabAccessoires2m[indice]!=null) {
				GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/blocCapteur"), new Vector3(indice*0.25f-0.25f-posObjets/2, 0, 0), Quaternion.Euler(0,180,0));
				monPrefab.GetComponentInChildren<capteurAccessoire>().indiceBloc = indice;
				monPrefab.transform.parent = conteneurCapteurs2mPalissade.transform;
				monPrefab.transform.localPosition = new Vector3(indice*0.25f-0.25f-posObjets/2, 0, 0);
				Global.ChangeLayers(monPrefab,"Palissades");
			}
		}
		//3m
		for (int indice=1; indice < tabAccessoires3m.Length; indice+=2) {
			if (tabAccessoires3m[indice]!=null) {
				GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/blocCapteur"), new Vector3(indice*0.25f-0.25f-posObjets/2, 0, 0), Quaternion.Euler(0,180,0));
				monPrefab.GetComponentInChildren<capteurAccessoire>().indiceBloc = indice;
				monPrefab.transform.parent = conteneurCapteurs3mPalissade.transform;
				monPrefab.transform.localPosition = new Vector3(indice*0.25f-0.25f-posObjets/2, 0, 0);
				Global.ChangeLayers(monPrefab,"Palissades");
			}
		}
		
		float YoffsetSidePoteaux;
		//poubelle
		for (int indice=1; indice < tabAccessoiresPoubelle.Length -1 ; indice+=2) {
			if(tabConstruction[indice]!=null && tabConstruction[indice].Contains("poteau") && tabConstruction[indice-1]!=null && !tabConstruction[indice-1].Contains("accessoire") && !tabConstruction[indice-1].Contains("Bresilien") && !tabConstruction[indice+1].Contains("accessoire") && !tabConstruction[indice+1].Contains("Bresilien")) {
				
				YoffsetSidePoteaux = -0.8f;
				if (ligneActu==1) {
					YoffsetSidePoteaux = 0.8f;
				}			
			
				GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/blocCapteur"), new Vector3(indice*0.25f-0.25f-posObjets/2+deltaCapteur*0.05f, 0, YoffsetSidePoteaux), Quaternion.Euler(0,180,0));
				monPrefab.GetComponentInChildren<capteurAccessoire>().indiceBloc = indice;
				monPrefab.transform.parent = ConteneurCapteursPoubellePalissade.transform;
				monPrefab.transform.localPosition = new Vector3(indice*0.25f-0.25f-posObjets/2+deltaCapteur*0.05f, 0, 0-YoffsetSidePoteaux);
				Global.ChangeLayers(monPrefab,"Palissades");
			}
		}
		
		//assis debout
		stringPrec = string.Empty;
		int deltaCapteurObstacleSup = 0;
		// Seated/standing blocks go at the centre of each 2 m grid: from its first cell c the
		// block is at c+3, and the loop then skips the rest of the grid (c+6, then +2 from the
		// loop).
		for (int indice=2; indice < tabAccessoiresAssisDebout.Length -1 ; indice+=2) {
			if (tabConstruction[indice]!=null) {
				if (stringPrec == "grille1m55" && !tabConstruction[indice].ToString().Contains("grille1m55")) {
					deltaCapteurObstacleSup ++;
				}
				stringPrec = tabConstruction[indice].ToString();
				
				if (tabConstruction[indice].Contains ("grille2m")) {
	
					YoffsetSidePoteaux = 0.8f;
					if (ligneActu==1) {
						YoffsetSidePoteaux = -0.8f;
					}
					int indiceCoteGrilleDecalage = indice+3;
					
					GameObject monPrefab = (GameObject) Instantiate(Resources.Load("objets/blocCapteur"), new Vector3(indiceCoteGrilleDecalage*0.25f-0.25f-posObjets/2+deltaCapteur*0.05f, 0, YoffsetSidePoteaux), Quaternion.Euler(0,180,0));
					monPrefab.GetComponentInChildren<capteurAccessoire>().indiceBloc = indiceCoteGrilleDecalage;
					monPrefab.transform.parent = ConteneurCapteursAssisDeboutPalissade.transform;
					monPrefab.transform.localPosition = new Vector3(indiceCoteGrilleDecalage*0.25f-0.25f-posObjets/2+deltaCapteurObstacleSup*0.05f, 0, YoffsetSidePoteaux);
					Global.ChangeLayers(monPrefab,"Palissades");
					indice+=6;
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the containers to the line's z: the 1, 2 and 3 m ones in local space, the
	/// seated/standing and bin ones in world space.
	/// </summary>
	private void deplaceBlocsCapteurs(float positionZ) {
		
		conteneurCapteurs1mPalissade.transform.localPosition = new Vector3(0,0, positionZ);
		conteneurCapteurs2mPalissade.transform.localPosition = new Vector3(0,0, positionZ);
		conteneurCapteurs3mPalissade.transform.localPosition = new Vector3(0,0, positionZ);
		ConteneurCapteursAssisDeboutPalissade.transform.position = new Vector3(0,0, positionZ);
		ConteneurCapteursPoubellePalissade.transform.position = new Vector3(0,0, positionZ);
	}
	
	/// <summary>
	/// Reapplies saved settings to the first grid whose indice equals grillePerso[4]: [2] is the
	/// height, [5] equal to 1 marks the net as set, [3] chooses the mesh holder (2 the grille2m
	/// child, above 2 the grille3m child, otherwise the grid itself) and [0] is the mesh.
	/// </summary>
	public void rafficheGrillePerso(int[] grillePerso) {
		
		grille[] toutesLesGrille = gameObject.transform.GetComponentsInChildren<grille>();
		foreach (grille elem in toutesLesGrille) {
			if (elem.indice == grillePerso[4]) {
				elem.changeHauteur(grillePerso[2], false);
				elem.initGrille(false, 0);
				
				bool bSetPareFilet = false;
				if (grillePerso[5] == 1) {
					bSetPareFilet = true;
				}
				elem.bPareFiletSet=bSetPareFilet;
				
				if (grillePerso[3] > 1) {
					if (grillePerso[3] == 2) {
						elem.grille2m.GetComponent<grille>().changeMesh(grillePerso[0]);
					} else {
						elem.grille3m.GetComponent<grille>().changeMesh(grillePerso[0]);
					}
				} else {
					elem.changeMesh(grillePerso[0]);
				}
				return;
			}
		}
	}
	
	/// <summary>
	/// Reapplies saved post settings to the first post whose indice equals poteauPerso[1]: [0]
	/// equal to 1 makes it double, and [3] equal to 1 clears bPareBallon and then calls
	/// switchPareBallon. Nothing is searched when neither flag is 1.
	/// </summary>
	public void raffichePoteauPerso(int[] poteauPerso) {
		
		if (poteauPerso[0]==1 || poteauPerso[3]==1) {
			
			poteau[] tousLesPoteaux = gameObject.transform.GetComponentsInChildren<poteau>();
			foreach (poteau elem in tousLesPoteaux) {
				if (elem.indice == poteauPerso[1]) {
					
					if (poteauPerso[0]==1) {
						elem.changeDoublePoteau(true);
					}
					if (poteauPerso[3]==1) {
						elem.bPareBallon=false;
						elem.switchPareBallon();
					}
					return;
				}
			}
		} else {
			return;
		}
	}

	/// <summary>
	/// Starting from case50, a negative sens returns the level-1 non-portal grid with the highest
	/// indice past the middle, and a positive sens the one with the lowest indice before it; the
	/// result is null when no grid qualifies or sens is 0.
	/// </summary>
	public Transform getFirstLastGrille(int sens) {
		int cleLigne = case50;
		Transform monElem = null;

		grille[] listeGrille = gameObject.GetComponentsInChildren<grille>();
		foreach (grille elem in listeGrille) {
			if (elem.niveau == 1 && !elem.bPortail) {
				if (sens < 0) {
					if (cleLigne < elem.indice) {
						monElem = elem.transform;
						cleLigne = elem.indice;
					} 
				} else if (sens > 0) {
					if (cleLigne > elem.indice) {
						monElem = elem.transform;
						cleLigne = elem.indice;
					}
				}
			}
		}
		return monElem;
	}

	/// <summary>
	/// Same search as getFirstLastGrille, over every post regardless of level.
	/// </summary>
	public Transform getFirstLastPoteau(int sens) {
		int cleLigne = case50;
		Transform monElem = null;
		
		poteau[] listePoteaux = gameObject.GetComponentsInChildren<poteau>();
		foreach (poteau elem in listePoteaux) {
			if (sens < 0) {
				if (cleLigne < elem.indice) {
					monElem = elem.transform;
					cleLigne = elem.indice;
				} 
			} else if (sens > 0) {
				if (cleLigne > elem.indice) {
					monElem = elem.transform;
					cleLigne = elem.indice;
				}
			}
		}
		return monElem;
	}

	/// <summary>
	/// Returns the taille of the nearest level-1 grid before indicePoteau (negative sens) or after
	/// it (positive sens), or 1 when there is none. The forward search starts from tabBase.Length-1
	/// and only accepts smaller indices, so a grid at that last cell is not found.
	/// </summary>
	public int getHauteurPrecNextGrille(int indicePoteau, int sens) {

		int itemClePos=0;

		grille monItem = null;
		
		grille[] listeGrille = gameObject.GetComponentsInChildren<grille>();


		if (sens>0) {
			itemClePos = tabBase.Length-1;
		} else {
			itemClePos = 0;
		}

		foreach (grille elem in listeGrille) {
			if (elem.niveau == 1) {
				if (sens < 0) {
					//cases precedentes
					if (elem.indice < indicePoteau) {
						if (elem.indice > itemClePos) {
							monItem = elem;
							itemClePos = elem.indice;
						}
					}
				} else if (sens > 0) {
					//cases parcourir ttes a l'envers
					if (elem.indice > indicePoteau) {
						if (elem.indice<itemClePos) {
							monItem = elem;
							itemClePos = elem.indice;						
						}
					}
				}
			}
		}
		
		if (monItem == null) {
			return 1;
		} else {
			return monItem.taille;
		}
	}


	/// <summary>
	/// Acts only in pare-ballon mode. It stores this line's height and, when the height is 2,
	/// disables this line's grid height toggle 2 and greys its label to 0.706; any other height
	/// enables it in white. It then refreshes nets on level-1 grids (corners only inside the
	/// palissade) and on accessories, and shows attach masks on accessories, posts and basket posts
	/// when the height is above 0.
	/// </summary>
	public void switchPareBallon(int hauteurPareBallon) {
		
		if (Global.bModePareBallon) {
			if (ligneActu==0) {
				Global.hauteurPareBallonDefaut0 = hauteurPareBallon;
				
				Toggle toggleTemp = GameObject.Find("ToggleHauteurGrilles02").GetComponent<Toggle>();
				
				if (hauteurPareBallon==2) {
					
					toggleTemp.interactable = false;
					toggleTemp.GetComponentInChildren<Text>().color = new Color (0.706F,0.706F,0.706F);
				} else {
					toggleTemp.interactable = true;
					toggleTemp.GetComponentInChildren<Text>().color = new Color (1F,1F,1F);
				}
			} else {
				Global.hauteurPareBallonDefaut1 = hauteurPareBallon;
				
				Toggle toggleTemp = GameObject.Find("ToggleHauteurGrilles12").GetComponent<Toggle>();
				
				if (hauteurPareBallon==2) {
					toggleTemp.interactable = false;
					toggleTemp.GetComponentInChildren<Text>().color = new Color (0.706F,0.706F,0.706F);
				} else {
					toggleTemp.interactable = true;
					toggleTemp.GetComponentInChildren<Text>().color = new Color (1F,1F,1F);
				}	
			}
			
			grille[] listeGrilles =	gameObject.GetComponentsInChildren<grille>();
			foreach (grille elem in listeGrilles) {
				if (elem.niveau == 1) {
					if (elem.bAngle) {
						if (Global.bAnglesDansPalissade) {
							elem.majPareFilet();
						}
					} else {
						elem.majPareFilet();
					}
				}
			}
			
			accessoires[] listeAccessoires = gameObject.GetComponentsInChildren<accessoires>();
			foreach (accessoires elem in listeAccessoires) {
				elem.majPareFilet();
				
				if (hauteurPareBallon > 0) {
					elem.affMasqueAttaches(true);
				} else {
					elem.affMasqueAttaches(false);
				}
			}
			
			poteau[] listePoteaux =	gameObject.GetComponentsInChildren<poteau>();
			foreach (poteau elem in listePoteaux) {

				if (hauteurPareBallon > 0) {
					elem.affMasqueAttaches(true);
				} else {
					elem.affMasqueAttaches(false);
				}
			}
			
			poteaBasket[] listeBaskets = gameObject.GetComponentsInChildren<poteaBasket>();
			foreach (poteaBasket elem in listeBaskets) {

				if (hauteurPareBallon > 0) {
					elem.affMasqueAttaches(true, this);
				} else {
					elem.affMasqueAttaches(false, this);
				}
			}
		}
	}
}
