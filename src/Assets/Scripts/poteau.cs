/*
 * Keeps one post model in step with its height: it shows one child model per height, sizes the
 * BoxCollider to match, and toggles the double, pare-ballon and attachment pieces. Start picks a
 * starting height from the Global defaults. The choice depends on which wall the post sits on
 * (palissadeFronton), where it sits on that wall (iDernierPremier, indice) and the angle settings.
 * It then calls changeHauteur or changeHauteurVolley, and lancerAffMasquePB last.
 * recupTaillePareBallon returns a pair of heights, the pare-ballon one and the neighbouring frame
 * one, which switchPareBallon and affMasqueAttaches use to pick a height or an attachment. OnClick
 * either selects the post through Global.poteauSelec and the panel, or toggles the pare-ballon
 * when Global.bModePareBallon is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class poteau : MonoBehaviour {
	/// <summary>
	/// Set by changeDoublePoteau and copied into the "TogglePoteauDouble" toggle by majUIPoteau.
	/// </summary>
	public bool bDouble ;
	public Color couleur ;
	/// <summary>
	/// The child model shown right now, reassigned on every height change; in heights 2 and 3 its
	/// child 2 is the pare-ballon piece.
	/// </summary>
	public GameObject poteauActif ;

	public bool bPersonnalise ;// pour savoir si la hauteur a été définie manuellement, et donc a changé

	/// <summary>
	/// Raised only while OnClick updates the panel and toggle, then lowered again.
	/// </summary>
	bool bEmpecherNotificationToggle ;

	/// <summary>
	/// Wall index: 0 "PalissadeHaut", 1 "palissadeBas", 2 "FrontonGauche", 3 "FrontonDroite". Any
	/// other value leaves paliFrontonObjet unset in Start and takes the default branch of
	/// recupTaillePareBallon.
	/// </summary>
	public int palissadeFronton ;
	/// <summary>
	/// Volley posts use changeHauteurVolley, whose child 0 is height 2, so taille is never below 2
	/// for them.
	/// </summary>
	public bool bVolley ;
	/// <summary>
	/// Flipped by switchPareBallon; changeHauteur reads it to show or hide the pare-ballon piece.
	/// </summary>
	public bool bPareBallon ;
	public bool bBut ;// si ce poteau représente le centre d'un but
	/// <summary>
	/// Current height, used as a child index by activerPoteau: 1 to 6 for normal posts, 2 to 6 for
	/// volley posts.
	/// </summary>
	public int taille = 1;

	/// <summary>
	/// changeDoublePoteau toggles child 0 of each of these five, so all five must be assigned
	/// before it runs.
	/// </summary>
	public GameObject poteau2, poteau3, poteau4, poteau5, poteau6 ; 

	/// <summary>
	/// Found by name in Start and read later by recupTaillePareBallon and changeHauteur, so Start
	/// must run before either of them.
	/// </summary>
	public GameObject paliFrontonObjet ;
	public int indice = -1 ; // indice dans le tableau du fronton ou du mur (pour trouver la dernière grille poteau à droite 
	/// <summary>
	/// 0 means a middle post. End posts compare their height with the adjacent wall.
	/// </summary>
	public int iDernierPremier ;// si c'est le dernier, indice est à 1, si c'est le premier -1
							// lorsque la hauteur du mur change, on recherche la hauteur la plus haute à gauche ou à droite
							// et on redéfinie la grille de départ

	public bool bPoteauCoteAccessoire1m, bPoteauCoteAccessoire2m, bPoteauCoteAccessoire3m ;

	/// <summary>
	/// Read once in Start for fronton posts at indice 39 or 11, then cleared at the end of Start.
	/// </summary>
	public bool bCreationProjet ;// à true si on crée un projet !

	/// <summary>
	/// changeHauteur does nothing while this is set, and Start skips all resizing, but the
	/// attachments are still refreshed.
	/// </summary>
	public bool bFigé ;// lorsqu'il est figé, il ne change pas de taille, mais s'affiche si pareballon est à true

	// Use this for initialization
	void Start () {
		// Start begins from the wall 0 default; each wall branch below replaces it with its own
		// default unless the post is frozen.
		int hauteur = Global.hauteurCadresDefaut0;

		if(bFigé){hauteur = 3;
		}
		if (palissadeFronton == 0) {
			// The lookups go by scene object name, so these objects must exist under exactly these
			// names.
			paliFrontonObjet= GameObject.Find ("PalissadeHaut");
		}
		else if (palissadeFronton == 1) {
			paliFrontonObjet = GameObject.Find ("palissadeBas");
			if(!bFigé){hauteur = Global.hauteurCadresDefaut1;}
		}
		else if (palissadeFronton == 2) {
			paliFrontonObjet = GameObject.Find ("FrontonGauche");
			// When a project is created, fronton posts at indice 39 or 11 start at height 3 and
			// become double; changeDoublePoteau also sets bPersonnalise.
			if(bCreationProjet && (indice == 39 || indice == 11)) {	hauteur = 3; 
			changeDoublePoteau (true);
			}else{hauteur = Global.hauteurCadresDefaut2;}
		}
		else if (palissadeFronton == 3) {
			paliFrontonObjet = GameObject.Find ("FrontonDroite");
			if(bCreationProjet && (indice == 39 || indice == 11)) {	hauteur = 3;
			changeDoublePoteau (true);
			}else{ hauteur = Global.hauteurCadresDefaut3;}
		}
		if(!bFigé){
		// s'il n'est pas dans la liste pour être changé de taille...
	if(!bVolley && !bBut){
		// Middle posts. With angles outside the palissade (angleType > 0 and
		// !bAnglesDansPalissade), palissade posts at corner indices take the higher of their
		// height and the adjacent fronton default. Index 5 pairs with hauteurCadresDefaut2, and
		// tabBase.Length - 5 pairs with hauteurCadresDefaut3. Example: hauteur 2 and
		// hauteurCadresDefaut2 4 give 4 at indice 5.
		if (iDernierPremier == 0) {// Tant que c'est pas le premier ou le dernier poteau, on vérifie qu'on est pas dans le dernier ou premier fronton latéral pour changer de hauteur
			if (Global.angleType > 0) {
				if (!Global.bAnglesDansPalissade) {
					if (indice == 5) {
						if (palissadeFronton < 2) {
							int finalHauteur = Mathf.Max (hauteur, Global.hauteurCadresDefaut2);
							changeHauteur (finalHauteur);
						}
					} else {
						if (palissadeFronton < 2) {
							palissade palFronton = paliFrontonObjet.GetComponent<palissade> ();
							// Without a palissade component changeHauteur is not called here, so
							// taille stays at its field value.
							if (palFronton) {
								if (indice == palFronton.tabBase.Length - 5) {// le premier fronton latéral
									int finalHauteur = Mathf.Max (hauteur, Global.hauteurCadresDefaut3);
									changeHauteur (finalHauteur);
								} else {
									changeHauteur (hauteur);
								}
							}
						} else {
							changeHauteur (hauteur);
						}
					}
				} else {
					changeHauteur (hauteur);					
				}
			} else {
				changeHauteur (hauteur);					
			}

		} else if (iDernierPremier == -1) {
			if (palissadeFronton < 2) {
				int finalHauteur = Mathf.Max (hauteur, Global.hauteurCadresDefaut2);
				changeHauteur (finalHauteur);
			} else {
				if(!Global.bAnglesDansPalissade){
				changeHauteur (hauteur);}else{
				int finalHauteur = Mathf.Max (hauteur, Global.hauteurCadresDefaut0);

				changeHauteur (finalHauteur);}
			}
		} else if (iDernierPremier == 1) {
			if (palissadeFronton < 2) {
				int finalHauteur = Mathf.Max (hauteur, Global.hauteurCadresDefaut3);
				changeHauteur (finalHauteur);
			} else {
				if(!Global.bAnglesDansPalissade){
				changeHauteur (hauteur);
				}else{
				int finalHauteur = Mathf.Max (hauteur, Global.hauteurCadresDefaut1);
				
				changeHauteur (finalHauteur);}
			}
		}
	} else {
		// Volley posts are resized only on palissades (0 or 1). But posts get no height in Start
		// at all.
		if (!bBut) {
			if (palissadeFronton < 2) {
				changeHauteurVolley (hauteur);
			}
		}
	}
		}// fin de "si pas figé"

		// Runs after the resize so the attachment check compares against the final taille.
		lancerAffMasquePB ();
		bCreationProjet = false ;
	}

	/// <summary>
	/// Shows attachments only when the pare-ballon height is above the current taille and the post
	/// is a middle one. For walls 0 to 3 the condition reduces to iDernierPremier != 0. Example:
	/// tabHautPB[0] 4, taille 2 and a middle post give affMasqueAttaches(true); an end post gets
	/// false.
	/// </summary>
	void lancerAffMasquePB(){
		int[] tabHautPB = recupTaillePareBallon ();
		if (tabHautPB [0] > taille) {
			if ((iDernierPremier != 0 && (palissadeFronton == 2 || palissadeFronton == 3)) ||
				(iDernierPremier != 0 && (palissadeFronton == 0 || palissadeFronton == 1))) {
				// si c'est un fronton Droite ou Gauche
				affMasqueAttaches (false);
			} else {
				affMasqueAttaches (true);
			}
		} else {
			affMasqueAttaches (false);
		}
	}

	/// <summary>
	/// Outside pare-ballon mode, a click on an editable, non-but post selects it, unless the
	/// pointer is over a UI element. In pare-ballon mode the click toggles the pare-ballon instead.
	/// </summary>
	void OnClick(){
		if (!Global.bModePareBallon) {
			if (!bBut) {
				if (Global.bPoteauxEditables) {
					if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject ()) {

						// Et ouvrir le panneau "poteau" ----
						bEmpecherNotificationToggle = true;


						// Unhighlights the previously selected post first, so only one post shows
						// its highlight.
						if (Global.poteauSelec != null && Global.poteauSelec != this) {
							Global.poteauSelec.activerPoteau (false);
							Global.poteauSelec = null;
						}
						// on affiche le panneau panel 41

						GameObject.Find ("PanelE41").GetComponent<notifierAnimPanneaux> ().ouvrirPanneau41 (true);
						// on part à sa recherche et on deselectionne le poteau sur lequel le user avait cliqué avant
						Global.poteauSelec = this;
						activerPoteau (true);

						// Must follow the assignment to Global.poteauSelec so the panel reflects
						// this post.
						majUIPoteau ();

						bEmpecherNotificationToggle = false;
					}
				}
			}
		} else {
			switchPareBallon ();
		}
	}

	/// <summary>
	/// Shows or hides the highlight child of the active model. For taille 1 it is child 0 of model
	/// 0; for taille n &gt; 1 it is child 1 of model n - 1. Volley models start at height 2, so
	/// they use child taille - 2; for example volley taille 4 uses model 2.
	/// </summary>
	public void activerPoteau (bool bEtat)
	{
		if (!bVolley) {
			if (taille == 1) {
				if (gameObject.transform.GetChild (0).GetChild (0) != null) {
					gameObject.transform.GetChild (0).GetChild (0).gameObject.SetActive (bEtat);
				}
			} else {
				if (gameObject.transform.GetChild (taille - 1).GetChild (1) != null) {
					gameObject.transform.GetChild (taille - 1).GetChild (1).gameObject.SetActive (bEtat);
				}
			}
		} else {
			if (gameObject.transform.GetChild (taille - 2).GetChild (1) != null) {
				gameObject.transform.GetChild (taille - 2).GetChild (1).gameObject.SetActive (bEtat);
			}
		}
	}

	/// <summary>
	/// Turns the double piece (child 0) of poteau2 to poteau6 on or off together. bPersonnalise
	/// follows the value, so turning double off also clears it.
	/// </summary>
	public void changeDoublePoteau(bool bPoteauDouble){
		GameObject objDouble1 = poteau2.transform.GetChild(0).gameObject ;
		GameObject objDouble2 = poteau3.transform.GetChild(0).gameObject ;
		GameObject objDouble3 = poteau4.transform.GetChild(0).gameObject ;
		GameObject objDouble4 = poteau5.transform.GetChild(0).gameObject ;
		GameObject objDouble5 = poteau6.transform.GetChild(0).gameObject ;
		bDouble = bPoteauDouble ;
		objDouble1.SetActive( bDouble);
		objDouble2.SetActive(bDouble); 
		objDouble3.SetActive(bDouble); 
		objDouble4.SetActive(bDouble); 
		objDouble5.SetActive(bDouble);
		bPersonnalise = bPoteauDouble ;
	}	


	// Met à jour les panneaux de l'interface à partir des infos de ce poteau
	void majUIPoteau(){
		
		// Volley posts leave the toggle untouched.
		if (!bVolley) {
			
			// A height-1 post cannot be double, so the toggle is forced off and disabled. Setting
			// isOn fires the toggle's onValueChanged listeners; OnClick raises
			// bEmpecherNotificationToggle around this call.
			if (taille > 1) {// donc on peut changer le poteau en poteau double
				
				// push or relase !
				GameObject.Find ("TogglePoteauDouble").GetComponent<Toggle> ().isOn = bDouble;
				GameObject.Find ("TogglePoteauDouble").GetComponent<Toggle> ().enabled = true; 
			} else {
				// mais ici on ne peut pas !
				GameObject.Find ("TogglePoteauDouble").GetComponent<Toggle> ().isOn = false;
				GameObject.Find ("TogglePoteauDouble").GetComponent<Toggle> ().enabled = false;
			}
		}
	}


	/// <summary>
	/// Children 0 to 5 are the models for heights 1 to 6, and exactly one is left active. The
	/// collider depth is hauteur + 0.1 with its centre at half that, so it grows up from the base;
	/// hauteur 3 gives size z 3.1 and centre 1.55. Any value outside 1 to 6 shows the height-1
	/// model while taille keeps the raw value.
	/// </summary>
	public void changeHauteur(int hauteur){
		if (!bFigé) {
			taille = hauteur;
			BoxCollider boxcol = gameObject.GetComponent<BoxCollider> ();
			if (hauteur == 1) {
				poteauActif = gameObject.transform.GetChild (0).gameObject;
				poteauActif.SetActive (true);
				gameObject.transform.GetChild (1).gameObject.SetActive (false);
				gameObject.transform.GetChild (2).gameObject.SetActive (false);
				gameObject.transform.GetChild (3).gameObject.SetActive (false);
				gameObject.transform.GetChild (4).gameObject.SetActive (false);
				gameObject.transform.GetChild (5).gameObject.SetActive (false);
				boxcol.size = new Vector3 (0.5f, 0.5f, 1.1f);
				boxcol.center = new Vector3 (0.0f, 0.0f, 0.55f);
			} else if (hauteur == 2) {
				poteauActif = gameObject.transform.GetChild(1).gameObject;
				gameObject.transform.GetChild (0).gameObject.SetActive (false);
				poteauActif.SetActive (true);
				gameObject.transform.GetChild (2).gameObject.SetActive (false);
				gameObject.transform.GetChild (3).gameObject.SetActive (false);
				gameObject.transform.GetChild (4).gameObject.SetActive(false);
				gameObject.transform.GetChild(5).gameObject.SetActive(false);
				boxcol.size = new Vector3 ( 0.5f, 0.5f, 2.1f);
				boxcol.center = new Vector3 (0.0f, 0.0f, 1.05f);
				// At height 2 the pare-ballon piece is child 2 of the active model.
				if (bPareBallon) {
					poteauActif.transform.GetChild (2).gameObject.SetActive(true);
				} else {
					poteauActif.transform.GetChild (2).gameObject.SetActive (false);
				}

			} else if (hauteur == 3) {
				poteauActif = gameObject.transform.GetChild(2).gameObject;
				gameObject.transform.GetChild (0).gameObject.SetActive (false);
				gameObject.transform.GetChild (1).gameObject.SetActive (false);
				poteauActif.SetActive (true);
				// At height 3 a non-but post just follows bPareBallon. A but post shows its piece
				// only when its fronton's pare-ballon default is 3 and its frame default is 2.
				if (!bBut) {
					if (bPareBallon) {
						poteauActif.transform.GetChild (2).gameObject.SetActive (true);
					} else {
						poteauActif.transform.GetChild (2).gameObject.SetActive (false);
					}
				} else {
					// cas spécifique
					if(bPareBallon){
						if( (palissadeFronton == 2 && Global.hauteurPareBallonDefaut2 == 3 && Global.hauteurCadresDefaut2 == 2) ||
							(palissadeFronton == 3 && Global.hauteurPareBallonDefaut3 == 3 && Global.hauteurCadresDefaut3 == 2)){
							poteauActif.transform.GetChild (2).gameObject.SetActive (true);
							// Needs a fronton component on paliFrontonObjet. Posts before
							// fronton.case50 show sub-piece 0, the others sub-piece 1.
							if (paliFrontonObjet.GetComponent<fronton> ().case50 > indice) {
								poteauActif.transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
							} else {
								poteauActif.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
							}
						} else {
							poteauActif.transform.GetChild (2).gameObject.SetActive (false);
							poteauActif.transform.GetChild (2).GetChild (0).gameObject.SetActive (false);
							poteauActif.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
						}
					} else {
						poteauActif.transform.GetChild (2).gameObject.SetActive (false);
						poteauActif.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
						poteauActif.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
					}
				}

				// Heights 4 to 6 have no pare-ballon handling here.
				gameObject.transform.GetChild (3).gameObject.SetActive (false);
				gameObject.transform.GetChild (4).gameObject.SetActive (false);
				gameObject.transform.GetChild (5).gameObject.SetActive (false);
				boxcol.size = new Vector3 ( 0.5f, 0.5f, 3.1f);
				boxcol.center = new Vector3 (0.0f, 0.0f, 1.55f);
			} else if (hauteur == 4) {
				poteauActif = gameObject.transform.GetChild(3).gameObject;
				gameObject.transform.GetChild (0).gameObject.SetActive (false);
				gameObject.transform.GetChild (1).gameObject.SetActive (false);
				gameObject.transform.GetChild (2).gameObject.SetActive (false);
				poteauActif.SetActive (true);
				gameObject.transform.GetChild (4).gameObject.SetActive (false);
				gameObject.transform.GetChild (5).gameObject.SetActive (false);
				boxcol.size = new Vector3 ( 0.5f, 0.5f, 4.1f);
				boxcol.center = new Vector3 (0.0f, 0.0f, 2.05f);
			} else if (hauteur == 5) {
				poteauActif = gameObject.transform.GetChild(4).gameObject;
				gameObject.transform.GetChild (0).gameObject.SetActive (false);
				gameObject.transform.GetChild (1).gameObject.SetActive (false);
				gameObject.transform.GetChild (2).gameObject.SetActive (false);
				gameObject.transform.GetChild (3).gameObject.SetActive (false);
				gameObject.transform.GetChild (5).gameObject.SetActive (false);
				poteauActif.SetActive (true);
				boxcol.size = new Vector3 ( 0.5f, 0.5f, 5.1f);
				boxcol.center = new Vector3 (0.0f, 0.0f, 2.55f);
				
			} else if (hauteur == 6) {
				poteauActif = gameObject.transform.GetChild(5).gameObject;
				gameObject.transform.GetChild (0).gameObject.SetActive (false);
				gameObject.transform.GetChild (1).gameObject.SetActive (false);
				gameObject.transform.GetChild (2).gameObject.SetActive (false);
				gameObject.transform.GetChild (3).gameObject.SetActive (false);
				gameObject.transform.GetChild (4).gameObject.SetActive (false);
				poteauActif.SetActive (true);
				boxcol.size = new Vector3 (0.5f, 0.5f, 6.1f);
				boxcol.center = new Vector3 (0.0f, 0.0f, 3.05f);
			} else {
				poteauActif = gameObject.transform.GetChild (0).gameObject;
				poteauActif.SetActive (true);
				gameObject.transform.GetChild (1).gameObject.SetActive (false);
				gameObject.transform.GetChild (2).gameObject.SetActive (false);
				gameObject.transform.GetChild (3).gameObject.SetActive (false);
				gameObject.transform.GetChild (4).gameObject.SetActive (false);
				gameObject.transform.GetChild (5).gameObject.SetActive (false);
				boxcol.size = new Vector3 (0.5f, 0.5f, 1.1f);
				boxcol.center = new Vector3 (0.0f, 0.0f, 0.55f);
			}
		}
	}

	/// <summary>
	/// Volley layout: children 0 to 4 are heights 2 to 6, and values below 2 are raised to 2.
	/// Unlike changeHauteur it ignores bFigé. A value above 6 updates taille but changes no child
	/// or collider.
	/// </summary>
	public void changeHauteurVolley(int hauteur){
		if (hauteur < 2) {
			hauteur = 2;
		}
		taille = hauteur;
		BoxCollider boxcol = gameObject.GetComponent<BoxCollider> ();

		if (hauteur == 2) {
			poteauActif = gameObject.transform.GetChild(0).gameObject;
			poteauActif.SetActive (true);
			gameObject.transform.GetChild (1).gameObject.SetActive (false);
			gameObject.transform.GetChild (2).gameObject.SetActive (false);
			gameObject.transform.GetChild (3).gameObject.SetActive (false);
			gameObject.transform.GetChild (4).gameObject.SetActive (false);
			boxcol.size = new Vector3 ( 0.5f, 0.5f, 2.1f);
			boxcol.center = new Vector3 (0.0f, 0.0f, 1.05f);
		} else if (hauteur == 3) {
			poteauActif = gameObject.transform.GetChild(1).gameObject;
			poteauActif.SetActive (true);
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			gameObject.transform.GetChild (2).gameObject.SetActive (false);
			gameObject.transform.GetChild (3).gameObject.SetActive (false);
			gameObject.transform.GetChild (4).gameObject.SetActive (false);
			boxcol.size = new Vector3 ( 0.5f, 0.5f, 3.1f);
			boxcol.center = new Vector3 (0.0f, 0.0f, 1.55f);
		} else if (hauteur == 4) {
			poteauActif = gameObject.transform.GetChild(2).gameObject;
			poteauActif.SetActive (true);
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			gameObject.transform.GetChild (1).gameObject.SetActive (false);
			gameObject.transform.GetChild (3).gameObject.SetActive (false);
			gameObject.transform.GetChild (4).gameObject.SetActive (false);
			boxcol.size = new Vector3 ( 0.5f, 0.5f, 4.1f);
			boxcol.center = new Vector3 (0.0f, 0.0f, 2.05f);
		} else if (hauteur == 5) {
			poteauActif = gameObject.transform.GetChild(3).gameObject;
			poteauActif.SetActive (true);
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			gameObject.transform.GetChild (1).gameObject.SetActive (false);
			gameObject.transform.GetChild (2).gameObject.SetActive (false);
			gameObject.transform.GetChild (4).gameObject.SetActive (false);
			boxcol.size = new Vector3 ( 0.5f, 0.5f, 5.1f);
			boxcol.center = new Vector3 (0.0f, 0.0f, 2.55f);
			
		} else if (hauteur == 6) {
			poteauActif = gameObject.transform.GetChild(4).gameObject;
			poteauActif.SetActive (true);
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			gameObject.transform.GetChild (1).gameObject.SetActive (false);
			gameObject.transform.GetChild (2).gameObject.SetActive (false);
			gameObject.transform.GetChild (3).gameObject.SetActive (false);
			boxcol.size = new Vector3 (0.5f, 0.5f, 6.1f);
			boxcol.center = new Vector3 (0.0f, 0.0f, 3.05f);
		}
	}

	/// <summary>
	/// Flips the pare-ballon and marks the post as customised. It then resizes to the pare-ballon
	/// height when turning on, or to the frame height when turning off. A pare-ballon height of 0
	/// falls back to the frame height.
	/// </summary>
	public void switchPareBallon(){
		bPersonnalise = true ;
		bPareBallon = !bPareBallon ;// on switch !
		int[] tabHautPB = recupTaillePareBallon ();
		int hPB;
		if (bPareBallon) {
			hPB = tabHautPB [0];
		} else {
			hPB = tabHautPB [1];
		}
		if (hPB == 0) {
			hPB = tabHautPB [1] ;// s'il n'y a pas de cadre on prend le tableau des cadres qui donne hauteur 0 aussi
		}
		// But posts below 4 are set to 3; for example 2 becomes 3 and 5 stays 5.
		if (bBut && hPB < 4) {
			hPB = 3;
		}
		// The attachments are refreshed after the resize, because lancerAffMasquePB compares
		// against the new taille.
		if (!bVolley) {changeHauteur (hPB);} else {changeHauteurVolley (hPB);}
		lancerAffMasquePB ();
	}

	/// <summary>
	/// Returns [pare-ballon height, frame height]. Element 0 comes from the Global pare-ballon
	/// defaults; end and corner posts take the max of their own wall's default and the adjacent
	/// wall's. Element 1 is the higher of the two neighbouring grid heights. Example: neighbours 2
	/// and 3 give 3.
	/// </summary>
	int[] recupTaillePareBallon(){
		int hauteurPB ;
		int[] hauteurPBCadres = new int[2] ;
		int hauteurPBCadres1 ;
		switch (palissadeFronton) {
		case 0:// palissade haut
			if (iDernierPremier == -1) {
				hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut0, Global.hauteurPareBallonDefaut2);
				// First post of the top palissade reads the first grid of FrontonGauche; the last
				// post reads the first grid of FrontonDroite. The other side comes from
				// getHauteurPrecNextGrille on its own palissade.
				hauteurPBCadres[0] = GameObject.Find ("FrontonGauche").GetComponent<fronton> ().premiereGrille.taille;
				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
			} else if (iDernierPremier == 1) {
				hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut0, Global.hauteurPareBallonDefaut3);
				hauteurPBCadres[0] = GameObject.Find ("FrontonDroite").GetComponent<fronton> ().premiereGrille.taille;
				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
			} else if (Global.angleType > 0) {
				if(!Global.bAnglesDansPalissade){
					int lenTabBase = paliFrontonObjet.GetComponent<palissade>().tabBase.Length;
				// Corner posts when angles sit outside the palissade: indice 5 pairs with the left
				// fronton and tabBase.Length - 5 with the right one.
				if (indice == 5 || indice == lenTabBase-5) {
					if(indice == 5){
						hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut2, Global.hauteurPareBallonDefaut0);
						hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
						hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
					}else{
						hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut3, Global.hauteurPareBallonDefaut0);
						hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
						hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
					}
				} else {
					hauteurPB = Global.hauteurPareBallonDefaut0;
					hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
					hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
				}
				}else{
				hauteurPB = Global.hauteurPareBallonDefaut0;
				hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
			}
			} else {
				hauteurPB = Global.hauteurPareBallonDefaut0;
				hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
			}
			// The max makes the order of the two slots irrelevant; the end branches fill them in
			// different orders.
			hauteurPBCadres1 = Mathf.Max (hauteurPBCadres[0], hauteurPBCadres[1]);

			break;
		case 1:// palissade bas
			if (iDernierPremier == -1) {
				hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut1, Global.hauteurPareBallonDefaut2);
				// The bottom palissade reads the last grid of each fronton, where the top
				// palissade reads the first.
				hauteurPBCadres[0] = GameObject.Find ("FrontonGauche").GetComponent<fronton> ().derniereGrille.taille;

				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);

			} else if (iDernierPremier == 1) {
				hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut1, Global.hauteurPareBallonDefaut3);
				hauteurPBCadres[1] = GameObject.Find ("FrontonDroite").GetComponent<fronton> ().derniereGrille.taille;
				hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
			} else if (Global.angleType > 0) {
				
					if(!Global.bAnglesDansPalissade){
					int lenTabBase = paliFrontonObjet.GetComponent<palissade>().tabBase.Length;
				if (indice == 5 || indice == lenTabBase-5) {
					if(indice == 5){
						hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut2, Global.hauteurPareBallonDefaut1);
						hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
						hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
					}else{
						hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut3, Global.hauteurPareBallonDefaut1);
						hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
						hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
					}
				} else {
					hauteurPB = Global.hauteurPareBallonDefaut1;
					hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
					hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
				}
				}else{
				hauteurPB = Global.hauteurPareBallonDefaut1;
				hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
			}
			} else {
				hauteurPB = Global.hauteurPareBallonDefaut1;
				hauteurPBCadres[0] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, -1);
				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice, 1);
			}
			hauteurPBCadres1 = Mathf.Max (hauteurPBCadres[0], hauteurPBCadres[1]);

			break;
		case 2:// fronton gauche
			if (iDernierPremier == -1) {
				// With angles outside the palissade, fronton end posts use only their own default;
				// otherwise they take the max with the palissade they meet. The left fronton reads
				// first grids, the right fronton reads last grids.
				if (Global.angleType > 0 && !Global.bAnglesDansPalissade) {
					hauteurPB = Global.hauteurPareBallonDefaut2;
					hauteurPBCadres[0] = GameObject.Find ("PalissadeHaut").GetComponent<palissade> ().premiereGrille.taille;
					hauteurPBCadres[1] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, 1);
				} else {
					hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut2, Global.hauteurPareBallonDefaut0);
					hauteurPBCadres[0] = GameObject.Find ("PalissadeHaut").GetComponent<palissade> ().premiereGrille.taille;
					hauteurPBCadres[1] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, 1);
				}

			} else if (iDernierPremier == 1) {
				if (Global.angleType > 0 && !Global.bAnglesDansPalissade) {
					hauteurPB = Global.hauteurPareBallonDefaut2;
					hauteurPBCadres[1] = GameObject.Find ("palissadeBas").GetComponent<palissade> ().premiereGrille.taille;
					hauteurPBCadres[0] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, -1);
				} else {
					hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut2, Global.hauteurPareBallonDefaut1);// le bas du fronton gauche ==> palissade du bas
					hauteurPBCadres[1] = GameObject.Find ("palissadeBas").GetComponent<palissade> ().premiereGrille.taille;
					hauteurPBCadres[0] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, -1);
				}
			} else {
				hauteurPB = Global.hauteurPareBallonDefaut2;

				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, 1);
				hauteurPBCadres[0] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, -1);
			}
			hauteurPBCadres1 = Mathf.Max (hauteurPBCadres[0], hauteurPBCadres[1]);
			break;
		case 3:// frontonDroite idem qu'au desus
			if (iDernierPremier == -1) {
				if (Global.angleType > 0 && !Global.bAnglesDansPalissade) {
					hauteurPB = Global.hauteurPareBallonDefaut3;
					hauteurPBCadres[0] = GameObject.Find ("PalissadeHaut").GetComponent<palissade> ().derniereGrille.taille;
					hauteurPBCadres[1] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, 1);
				} else {
					hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut3, Global.hauteurPareBallonDefaut0);
					hauteurPBCadres[0] = GameObject.Find ("PalissadeHaut").GetComponent<palissade> ().derniereGrille.taille;
					hauteurPBCadres[1] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, 1);
				}

			} else if (iDernierPremier == 1) {
				if (Global.angleType > 0 && !Global.bAnglesDansPalissade) {
					hauteurPB = Global.hauteurPareBallonDefaut3;
					hauteurPBCadres[1] = GameObject.Find ("palissadeBas").GetComponent<palissade> ().derniereGrille.taille;
					hauteurPBCadres[0] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, -1);
				} else {
					hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut3, Global.hauteurPareBallonDefaut1);// le bas du fronton droite ==> palissade du bas
					hauteurPBCadres[1] = GameObject.Find ("palissadeBas").GetComponent<palissade> ().derniereGrille.taille;
					hauteurPBCadres[0] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, -1);
				}
			} else {
				hauteurPB = Global.hauteurPareBallonDefaut3;
				hauteurPBCadres[1] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, 1);
				hauteurPBCadres[0] = paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice, -1);
			}
			hauteurPBCadres1 = Mathf.Max (hauteurPBCadres[0], hauteurPBCadres[1]);

			break;
		// Any other wall index gets no neighbour lookup, and the frame height is simply
		// hauteurCadresDefaut0.
		default:// pareil qu'au dessus
			if (iDernierPremier == -1) {
				hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut0, Global.hauteurPareBallonDefaut2);
			} else if (iDernierPremier == 1) {
				hauteurPB = Mathf.Max (Global.hauteurPareBallonDefaut0, Global.hauteurPareBallonDefaut3);
			} else {
				hauteurPB = Global.hauteurPareBallonDefaut0;
			}
			hauteurPBCadres1 = Global.hauteurCadresDefaut0;
			break;
		}
		int[] toutretour = new int[2];
		toutretour [0] = hauteurPB;
		toutretour [1] = hauteurPBCadres1;	

		return toutretour ;
	}

	/// <summary>
	/// Works only when a poteauAttaches component is found in the children. Its five children are
	/// the attachments for heights 2 to 6, at index height - 2.
	/// </summary>
	public void affMasqueAttaches(bool bAfficher){
		poteauAttaches poteauA = gameObject.GetComponentInChildren<poteauAttaches> ();
		// All five attachments are hidden first, so a false argument, or a height outside 2 to 6,
		// leaves none visible.
		if (poteauA != null) {
			// d'abord on ferme toutes les attaches
			poteauA.transform.GetChild (0).gameObject.SetActive (false);
			poteauA.transform.GetChild (1).gameObject.SetActive (false);
			poteauA.transform.GetChild (2).gameObject.SetActive (false);
			poteauA.transform.GetChild (3).gameObject.SetActive (false);
			poteauA.transform.GetChild (4).gameObject.SetActive (false);

			// et on ouvre celle qui correspond !
			if (bAfficher) {
				// recup hauteur dans recupTaillePareBallon
				int[] tabHautPB = recupTaillePareBallon ();
				// tabHautCadres holds element 0, the pare-ballon height, and selects the case.
				// Heights 2 and 3 show their attachment only when the frame height is lower;
				// heights 4 to 6 always show theirs. Example: pair {3, 2} shows child 1.
				if (!bPareBallon) {
					int tabHautCadres = tabHautPB [0] ;
					switch (tabHautCadres) {
					case 2 : if (tabHautPB [1] < tabHautPB [0]) {
							poteauA.transform.GetChild (0).gameObject.SetActive (true);
						}
						break;
					case 3 : if (tabHautPB [1] < tabHautPB [0]) {
							poteauA.transform.GetChild (1).gameObject.SetActive (true);
						}
						break;
					case 4 : 
						poteauA.transform.GetChild (2).gameObject.SetActive (true);
						break;
					case 5 : 
						poteauA.transform.GetChild (3).gameObject.SetActive (true);
						break;
					case 6 : 
						poteauA.transform.GetChild (4).gameObject.SetActive (true);
						break;
					}
				} else {
					// With the pare-ballon on, no attachment is shown; the post is resized to the
					// pare-ballon height instead, under the same frame-height conditions.
					int tabHautCadres = tabHautPB [0] ;
					switch (tabHautCadres) {
					case 2 : if (tabHautPB [1] < tabHautPB [0]) {
							if (!bVolley) {changeHauteur (2);}else {changeHauteurVolley (2);}
						}
						break;
					case 3 : if (tabHautPB [1] < tabHautPB [0]) {
							if (!bVolley) {changeHauteur (3);}else {changeHauteurVolley (3);}
						}
						break;
					case 4 : 
						if (!bVolley) {changeHauteur (tabHautCadres);}else {changeHauteurVolley (tabHautCadres);}
						break;
					case 5 : 
						if (!bVolley) {changeHauteur (tabHautCadres);}else {changeHauteurVolley (tabHautCadres);}
						break;
					case 6 : 
						if (!bVolley) {changeHauteur (tabHautCadres);}else {changeHauteurVolley (tabHautCadres);}
						break;
					}
				}
			}
		}
	}
}
