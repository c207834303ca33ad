/*
 * Counts the parts of a multisport court built in the scene, then writes the quote file that lists
 * them. DecomptePalissades drives one count. It resets every counter with razVar, collects the
 * grille, poteau and accessoires components under the two palissades and the two frontons, and
 * passes them through parcoursGrilles, parcoursPoteaux and parcoursAccessoires. It then adds the
 * settings held in Global through parcoursGlobales and derives spacers and net surfaces in
 * calculeEntretoises. The tallies live in instance fields shared by all these methods, so that
 * order must hold: later steps read the post index lists and minimum heights filled by earlier
 * ones. ecrireFichierNEW opens the shared writer sr, and redigerFichierNEW turns the tallies into
 * lines of reference;complement;quantity.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour whose public fields are wired to the four court sides, the colour and track
/// scripts and the alert UI; its private fields are the running tallies of one count.
/// </summary>
public class decompteAccessoires : MonoBehaviour
{
	/// <summary>
	/// Public, but overwritten at each count with every poteau found under palissadeHaut.
	/// </summary>
	public poteau[] listePoteauxHaut;
	public palissade palissadeHaut;
	public palissade palissadeBas;
	public fronton frontonGauche;
	public fronton frontonDroite;
	//jambes de force
	int nbJambesForce = 0;
	//codes références
	//cadres
	int[] nbPoteaux = new int[]{0, 4, 4, 0, 0, 0};
	/// <summary>
	/// Double posts indexed by post height minus 2, so slot 0 holds 2 m posts. The count starts at
	/// 2 and loses one for each basket fitted at a goal.
	/// </summary>
	int[] nbPoteauxDoubles = new int[]{2, 0, 0, 0, 0};
	/// <summary>
	/// Frame counts per material, indexed by largeurGrille 0 to 2; the writers label these slots 1
	/// m, 1 m 50 and 2 m.
	/// </summary>
	int[] nbCadresAcier = new int[3];
	int[] nbCadresBois = new int[3];
	int[] nbCadresPlastique = new int[3];
	int[] nbCadresGalva2018 = new int[3];
	int nbCadresRond = 0;
	/// <summary>
	/// Indexed directly by the four goal-side fill codes from Global, so each code must fall
	/// between 0 and 4 or the increment throws.
	/// </summary>
	int[] nbCadresCotesBut = new int[5];
	//CP et DF
	int nbStructureButsOuvert = 2;
	/// <summary>
	/// Goals start as two open structures; parcoursGlobales moves one from open to closed for each
	/// goal with no side filled with code 2.
	/// </summary>
	int nbStructureButsFerme = 0;
	int nbFiletsBasket = 0;
	int nbPanierBasketBut = 0;
	//panneau info
	int nbPanneauInfo = 1;
	//portillons : droit, gauche ou PMR - 1,00m et 2,00m
	int[] nbPortail = new int[7];
	/// <summary>
	/// Total PMR passages on every side; the two fields below split out only those placed on the
	/// upper or lower palissade.
	/// </summary>
	int nbPMR = 0;
	int nbPMRPalissadeHaut = 0;
	int nbPMRPalissadeBas = 0;
	/// <summary>
	/// Per-palissade counts use the same seven slots as nbPortail, but only the slots of the taller
	/// variants (1, 3, 5, 6) are ever filled.
	/// </summary>
	int[] nbPortailPalissadeHaut = new int[7];
	int[] nbPortailPalissadeBas = new int[7];
	//assis debout
	int nbAssisDebout = 0;
	int nbAssisDeboutDroit = 0;
	//poubelle
	int nbPoubelle = 0;
	//appui velo 
	int nbAppuiVelo = 0;
	//rack velo appui velo 
	int nbRackVelo = 0;
	//but bresilien : rond 1.00m, 3 trous 2m, rond 1.00m compact, non conforme
	int[] nbButsBresilien = new int[4];
	/// <summary>
	/// Baskets mounted behind a Brazilian goal, added two per side that has both options on.
	/// </summary>
	int nbBasketButBresilien = 0;
	//platine / scellement
	string platine = "non";
	/// <summary>
	/// Stored as "oui"/"non" text, because the older CSV writer prints the values as they are;
	/// redigerFichierNEW turns platine back into 1 or 0.
	/// </summary>
	string scellement = "non";
	//ville
	string ville = "";
	int nbPanierBasketPalissade = 0;
	//surfaces filet
	float surfaceFilet140 = 0f;
	/// <summary>
	/// Net surfaces in square metres. The writers add 1 and round up before output, so a surface of
	/// 0 stays 0.
	/// </summary>
	float surfaceFilet45 = 0f;
	//tableau entretoises
	int[] nbEntretoises = new int[11];
	/// <summary>
	/// Set when two consecutive ball-stop posts are more than 6 m apart, or when a palissade has
	/// fewer than two such posts and the ball-stop height exceeds the frame height. The writers
	/// then report spacers differently.
	/// </summary>
	bool erreurEntretoise = false;
	/// <summary>
	/// Post indices of ball-stop posts per side, in quarter-metre steps. calculeEntretoises sorts
	/// them before it reads the gaps between neighbours.
	/// </summary>
	List<int> indicesEntretoisesPalissadeHaut = new List<int>();
	List<int> indicesEntretoisesPalissadeBas = new List<int>();
	List<int> indicesEntretoisesPalissadeGauche = new List<int>();
	List<int> indicesEntretoisesPalissadeDroite = new List<int>();
	//hauteur minimum grilles pour filet arrêt de balle
	int hauteurMinimumPalissadeHaut = 3;
	/// <summary>
	/// Lowest height among level-1 grids on each side. Each starts at 3 and can only go down, and
	/// it sets how much net is needed above the frames.
	/// </summary>
	int hauteurMinimumPalissadeBas = 3;
	int hauteurMinimumFrontonGauche = 3;
	int hauteurMinimumFrontonDroite = 3;
	
	/// <summary>
	/// Height and double flag of the volleyball post on each side, written by parcoursPoteaux;
	/// redigerFichierNEW compares the two sides to choose one or two references.
	/// </summary>
	int taillePoteauVolleyHaut = 2;
	int taillePoteauVolleyBas = 2;
	
	//Résultats à générer
	string filePath;
	string fileName;
	/// <summary>
	/// Writer shared by the writing methods. It is only valid between its creation in ecrireFichier
	/// or ecrireFichierNEW and the Close that follows redigerFichier or redigerFichierNEW.
	/// </summary>
	System.IO.StreamWriter sr;


	public majUIcouleurs scriptCouleurs;
	public piste scriptPiste;

	bool bButDroiteFondGrilleAcier = true;
	bool bButGaucheFondGrilleAcier = true;
	/// <summary>
	/// Double flags of the volleyball posts, reset with the heights in razVar so that a court
	/// without volleyball posts compares equal on both sides.
	/// </summary>
	bool bPoteauVolleyDoubleHaut = false;
	bool bPoteauVolleyDoubleBas = false;

	public CanvasGroup ContainerAlerte;
	public GameObject panelAlerte;
	public GameObject panelDEVISCREE;
	public GameObject panelNumDevis;
	public Text textNumDevis;
	/// <summary>
	/// The quote number typed by the user; DecomptePalissades refuses to count while it is empty,
	/// and the number becomes part of the output file name.
	/// </summary>
	public InputField inputNumDevis;

	// Use this for initialization
	void Start ()
	{
		// Output defaults to a folder on the desktop, created if it is missing, so that the later
		// StreamWriter has an existing directory to write into.
		filePath = Environment.GetFolderPath (Environment.SpecialFolder.Desktop) + "/FreeSport-3D/";
		if (!System.IO.Directory.Exists (this.filePath)) {
			System.IO.Directory.CreateDirectory (this.filePath);
		}

		// Admin users write to a network share when it can be reached; if the share does not
		// exist, the path falls back to the desktop folder created above.
		if (Global.bAdmin) {
			this.filePath = "\\\\fileserver.example\\100\\transfert_offres\\";
			if (!System.IO.Directory.Exists (this.filePath)) {
				this.filePath = Environment.GetFolderPath (Environment.SpecialFolder.Desktop) + "/FreeSport-3D/";
			}
		}
	}

	/// <summary>
	/// Puts every tally back to its starting value. All counting methods use += or -=, so without
	/// this call a second click would add the new count on top of the previous one. Note that
	/// nbPoteaux restarts with 4 posts in slot 1, which parcoursPoteaux reduces by one for each
	/// goal post taller than 4.
	/// </summary>
	void razVar ()
	{
		this.bButDroiteFondGrilleAcier = true;
		this.bButGaucheFondGrilleAcier = true;
		//jambes de force
		this.nbJambesForce = 0;
		//codes références
		//cadres
		this.nbPoteaux = new int[]{0, 4, 0, 0, 0, 0};
		this.nbPoteauxDoubles = new int[]{2, 0, 0, 0, 0};
		this.nbCadresAcier = new int[3];
		this.nbCadresBois = new int[3];
		this.nbCadresPlastique = new int[3];
		this.nbCadresGalva2018 = new int[3];
		this.nbCadresRond = 0;
		this.nbCadresCotesBut = new int[5];
		//CP et DF
		this.nbStructureButsOuvert = 2;
		this.nbStructureButsFerme = 0;
		this.nbFiletsBasket = 0;
		this.nbPanierBasketBut = 0;
		//panneau info
		this.nbPanneauInfo = 1;
		//portillons
		this.nbPortail = new int[7];
		this.nbPMR = 0;
		this.nbPMRPalissadeHaut = 0;
		this.nbPMRPalissadeBas = 0;
		this.nbPortailPalissadeHaut = new int[7];
		this.nbPortailPalissadeBas = new int[7];
		//assis debout
		this.nbAssisDebout = 0;
		this.nbAssisDeboutDroit = 0;
		//poubelle
		this.nbPoubelle = 0;
		//appui vélo
		this.nbAppuiVelo = 0;
		//rack vélo
		this.nbRackVelo = 0;
		//but bresilien: rond 1.00m, 3 trous 2m, rond 1.00m compact, non conforme
		this.nbButsBresilien = new int[4];
		this.nbBasketButBresilien = 0;
		//platine / scellement
		this.platine = "non";
		this.scellement = "non";
		//ville
		this.ville = "";
		this.nbPanierBasketPalissade = 0;
		//surfaces filet
		this.surfaceFilet140 = 0;
		this.surfaceFilet45 = 0;
		//tableau entretoises
		this.nbEntretoises = new int[11];
		this.erreurEntretoise = false;
		this.indicesEntretoisesPalissadeHaut = new List<int> ();
		this.indicesEntretoisesPalissadeBas = new List<int> ();
		this.indicesEntretoisesPalissadeGauche = new List<int> ();
		this.indicesEntretoisesPalissadeDroite = new List<int> ();
		//hauteur minimum grilles pour filet arrêt de balle
		this.hauteurMinimumPalissadeHaut = 3;
		this.hauteurMinimumPalissadeBas = 3;
		this.hauteurMinimumFrontonGauche = 3;
		this.hauteurMinimumFrontonDroite = 3;
		
		this.taillePoteauVolleyHaut = 2;
		this.taillePoteauVolleyBas = 2;
		this.bPoteauVolleyDoubleHaut = false;
		this.bPoteauVolleyDoubleBas = false;
	}

	public void DecomptePalissades ()
	{

		// An empty quote number skips the whole count and the file; the else branch below shows
		// the quote-number panel instead.
		string numDevisControl = this.inputNumDevis.text; 
		if(numDevisControl != string.Empty)
		{		
			// Reset first, because the collection and counting below only add to the fields.
			this.razVar ();
			grille[] listeGrillesHaut = this.palissadeHaut.gameObject.GetComponentsInChildren<grille> ();
			this.listePoteauxHaut = this.palissadeHaut.gameObject.GetComponentsInChildren<poteau> ();
			accessoires[] listeAccessoiresHaut = this.palissadeHaut.gameObject.GetComponentsInChildren<accessoires> ();
			
			grille[] listeGrillesBas = this.palissadeBas.gameObject.GetComponentsInChildren<grille> ();
			poteau[] listePoteauxBas = this.palissadeBas.gameObject.GetComponentsInChildren<poteau> ();
			accessoires[] listeAccessoiresBas = this.palissadeBas.gameObject.GetComponentsInChildren<accessoires> ();
			
			grille[] listeGrillesGauche = this.frontonGauche.gameObject.GetComponentsInChildren<grille> ();
			poteau[] listePoteauxGauche = this.frontonGauche.gameObject.GetComponentsInChildren<poteau> ();
			accessoires[] listeAccessoiresGauche = this.frontonGauche.gameObject.GetComponentsInChildren<accessoires> ();
			
			grille[] listeGrillesDroite = this.frontonDroite.gameObject.GetComponentsInChildren<grille> ();
			poteau[] listePoteauxDroite = this.frontonDroite.gameObject.GetComponentsInChildren<poteau> ();
			accessoires[] listeAccessoiresDroite = this.frontonDroite.gameObject.GetComponentsInChildren<accessoires> ();
			
			// In goals-only mode the fronton grids and accessories are left out; in frontons-only
			// mode the palissade ones are. Either way, the fronton posts are always passed,
			// because parcoursPoteaux checks the mode itself.
			if (!Global.bAfficheButsSeuls) {
				this.parcoursGrilles (listeGrillesGauche);
				this.parcoursGrilles (listeGrillesDroite);
			}
			if (!Global.bAfficheFrontonsSeuls) {
				this.parcoursGrilles (listeGrillesHaut);
				this.parcoursGrilles (listeGrillesBas);
			}
			
			// Fronton posts are passed even in goals-only mode, because parcoursPoteaux still has
			// to count jambes de force and tall goal posts there.
			this.parcoursPoteaux (listePoteauxGauche);
			this.parcoursPoteaux (listePoteauxDroite);
			if (!Global.bAfficheFrontonsSeuls) {
				this.parcoursPoteaux (this.listePoteauxHaut);
				this.parcoursPoteaux (listePoteauxBas);
			}
			// Each goal fitted with a basket uses one fewer of the two starting double posts; with
			// baskets at both goals, slot 0 goes from 2 to 0.
			if (Global.bPanierBasketDroite) {
				this.nbPoteauxDoubles [0] -= 1;
			}
			if (Global.bPanierBasketGauche) {
				this.nbPoteauxDoubles [0] -= 1;
			}
			// The second argument tells parcoursAccessoires which side it is reading: -1 for
			// either fronton, 0 for the upper palissade and 1 for the lower one. Only 0 and 1 feed
			// the per-palissade gate and PMR counts.
			if (!Global.bAfficheButsSeuls) {
				this.parcoursAccessoires (listeAccessoiresGauche, -1);
				this.parcoursAccessoires (listeAccessoiresDroite, -1);
			}
			if (!Global.bAfficheFrontonsSeuls) {
				this.parcoursAccessoires (listeAccessoiresHaut, 0);
				this.parcoursAccessoires (listeAccessoiresBas, 1);
			}
	
			// These must come after the scene passes. parcoursGlobales adjusts counters the passes
			// filled, calculeEntretoises reads the index lists and minimum heights they recorded,
			// and the writer reads everything.
			this.parcoursGlobales ();
			this.calculeEntretoises ();
			this.ecrireFichierNEW (numDevisControl);
		}
		else
		{
			// Makes the alert container visible and clickable and shows the quote-number panel
			// with its label in red; demandeDevis sets the label back to white.
			ContainerAlerte.interactable = true;
			ContainerAlerte.blocksRaycasts = true;
			ContainerAlerte.alpha = 1;
			this.panelNumDevis.SetActive (true);
			this.textNumDevis.color = new Color(1,0,0);
		}
	}

	/// <summary>
	/// Tallies each counted grid. A round-corner grid counts only as a curved frame and skips
	/// everything else. Other grids count by material and width, and the level-1 ones also lower
	/// their side's minimum height and may add corner net surface.
	/// </summary>
	void parcoursGrilles (grille[] listeGrilles)
	{
		foreach (grille scriptGrille in listeGrilles) {
			if (scriptGrille.bCompter) {
				// Curved frames skip the material, height and net steps, so they never lower a
				// side's minimum height.
				if (scriptGrille.bAngleRond) {
					this.nbCadresRond += 1;
				} else {
					// Only widths 0 to 2 index the three-slot frame arrays; wider grids are not
					// counted as frames, but they still take part in the height and net steps
					// below.
					if (scriptGrille.largeurGrille < 3) {
						if (scriptGrille.perso == 0) {
							// Steel (perso 0) and galvanised (perso 3) grids combined with a
							// Brazilian goal are not counted as frames; wood and plastic grids are
							// counted either way.
							if (!scriptGrille.bCombineBresilien) {
								this.nbCadresAcier [scriptGrille.largeurGrille] += 1;
							}
						} else if (scriptGrille.perso == 1) {
							this.nbCadresBois [scriptGrille.largeurGrille] += 1;
						} else if (scriptGrille.perso == 2) {
							this.nbCadresPlastique [scriptGrille.largeurGrille] += 1;
						} else if (scriptGrille.perso == 3) {
							if (!scriptGrille.bCombineBresilien) {
								this.nbCadresGalva2018 [scriptGrille.largeurGrille] += 1;
							}
						}
					}
			
					// Only first-level grids set the minimum height. palissadeFronton selects the
					// side: 0 upper palissade, 1 lower, 2 left fronton, 3 right fronton.
					if (scriptGrille.niveau == 1) {
						switch (scriptGrille.palissadeFronton) {
						case 0:
							if (scriptGrille.taille < this.hauteurMinimumPalissadeHaut) {
								this.hauteurMinimumPalissadeHaut = scriptGrille.taille;
							}
							break;
						case 1:
							if (scriptGrille.taille < this.hauteurMinimumPalissadeBas) {
								this.hauteurMinimumPalissadeBas = scriptGrille.taille;
							}
							break;
						case 2:
							if (scriptGrille.taille < this.hauteurMinimumFrontonGauche) {
								this.hauteurMinimumFrontonGauche = scriptGrille.taille;
							}
							break;
						case 3:
							if (scriptGrille.taille < this.hauteurMinimumFrontonDroite) {
								this.hauteurMinimumFrontonDroite = scriptGrille.taille;
							}
							break;
					
						}
						//pour calculer surface filet : recherche si la grille a un angle activé
						if (Global.angleType == 2 && scriptGrille.bAngle) { //MODIF 2019 Octobre
							int palissadeFronton = scriptGrille.palissadeFronton;
							grilleparefilet45 scriptGrilleFilet45 = scriptGrille.GetComponentInChildren<grilleparefilet45> ();
							grilleparefilet140 scriptGrilleFilet140 = scriptGrille.GetComponentInChildren<grilleparefilet140> ();
							
							// The 140 children are only searched when no 45 child was already
							// found active.
							bool bFiletActif = false;
							if (scriptGrilleFilet45 != null) {
								for (int i = 0; i < scriptGrilleFilet45.transform.childCount; i++) {
									if (scriptGrilleFilet45.transform.GetChild (i).gameObject.activeSelf) {
										bFiletActif = true;
									}
								}
							}
							if (scriptGrilleFilet140 != null && !bFiletActif) {
								for (int i = 0; i < scriptGrilleFilet140.transform.childCount; i++) {
									if (scriptGrilleFilet140.transform.GetChild (i).gameObject.activeSelf) {
										bFiletActif = true;
									}
								}
							}
							if (bFiletActif) {
								//recherche du filet 45 ou 140
								bool bFilet140 = true;
								// Stays 0 for fronton grids (sides 2 and 3), because the switches
								// below only cover the palissades, so those grids add no corner
								// surface.
								int deltaHauteurPBGrille = 0;
								// Grids lower than 3 take the finer 45 mesh; grids of height 3 or
								// more take the 140 mesh.
								if (scriptGrille.taille < 3)
									bFilet140 = false;
								//calcule du différentiel hauteur grille PARE-BALLON
								if (Global.bAnglesDansPalissade) {
									// With the angles inside the palissade, each palissade uses
									// its own default ball-stop height.
									switch (scriptGrille.palissadeFronton) {
									case 0:
										deltaHauteurPBGrille = Global.hauteurPareBallonDefaut0 - scriptGrille.taille;
										break;
									case 1:
										deltaHauteurPBGrille = Global.hauteurPareBallonDefaut1 - scriptGrille.taille;
										break;
									}
								} else {
									// Otherwise the corner grids use the fronton heights: the
									// default2 height up to index 6 and the default3 height
									// beyond. For example, a grid with indice 3, taille 2 and a
									// default2 height of 5 gives a delta of 3, and
									// ajoutSurfaceFiletAngle45 then adds 1.5 × 3 = 4.5 m² of 45
									// mesh.
									int hauteurPareBallonDefaut = Global.hauteurPareBallonDefaut2;
									switch (scriptGrille.palissadeFronton) {
									case 0:
										if (scriptGrille.indice > 6)
											hauteurPareBallonDefaut = Global.hauteurPareBallonDefaut3;
										deltaHauteurPBGrille = hauteurPareBallonDefaut - scriptGrille.taille;
										break;
									case 1:
										if (scriptGrille.indice > 6)
											hauteurPareBallonDefaut = Global.hauteurPareBallonDefaut3;
										deltaHauteurPBGrille = hauteurPareBallonDefaut - scriptGrille.taille;
										break;
									}
								}
							
								//Filet est calculé comme un pan rectangulaire
								if (deltaHauteurPBGrille > 0) {
									// Only a ball-stop taller than the grid needs net; a delta of
									// zero or less adds nothing.
									ajoutSurfaceFiletAngle45 (bFilet140, deltaHauteurPBGrille);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Tallies posts by height. Posts flagged as side-accessory posts add an extra post of 1, 2 or
	/// 3 m. Non-volleyball posts count in nbPoteaux[taille - 1], or move to the double array.
	/// Volleyball posts only record their height and double flag per palissade. Ball-stop posts
	/// record their index for the spacer and net steps. Taille must be between 1 and 6, or indexing
	/// throws.
	/// </summary>
	void parcoursPoteaux (poteau[] listePoteaux)
	{
		foreach (poteau scriptPoteau in listePoteaux) {
			//référencement de ce et poteau
			if (!Global.bAfficheButsSeuls) {
			
				// This extra post is counted on top of the post's own height below, so one
				// accessory post adds two entries.
				if (scriptPoteau.bPoteauCoteAccessoire1m) {
					this.nbPoteaux [0] += 1;
				} else if (scriptPoteau.bPoteauCoteAccessoire2m) {
					this.nbPoteaux [1] += 1;
				} else if (scriptPoteau.bPoteauCoteAccessoire3m) {
					this.nbPoteaux [2] += 1;
				}
			
				if (!scriptPoteau.bVolley) {
					// Goal posts lower than 3 are not counted as simple posts; goal posts of 3 or
					// more are.
					if (!scriptPoteau.bBut || scriptPoteau.taille >= 3) {
						this.nbPoteaux [scriptPoteau.taille - 1] += 1;
					}
					//poteau double
					if (scriptPoteau.bDouble && scriptPoteau.taille - 2 >= 0) {
						// A double post is moved from the simple slot to the double slot. For
						// example, a 4 m double post adds 1 to nbPoteaux[3], takes it back here
						// and adds 1 to nbPoteauxDoubles[2].
						this.nbPoteauxDoubles [scriptPoteau.taille - 2] += 1;
						this.nbPoteaux [scriptPoteau.taille - 1] -= 1;
					}
				} else {
					// Volleyball posts are not added to any count here. Side 0 fills the upper
					// fields and any other side fills the lower ones, and a later volleyball post
					// on the same side replaces the earlier one.
					if (scriptPoteau.palissadeFronton == 0) {
						this.taillePoteauVolleyHaut = scriptPoteau.taille;
						this.bPoteauVolleyDoubleHaut = scriptPoteau.bDouble;
					} else {
						this.taillePoteauVolleyBas = scriptPoteau.taille;
						this.bPoteauVolleyDoubleBas = scriptPoteau.bDouble;
					}
				}
			
				//pour calcul entretoise si unicité sur un coté
				if (scriptPoteau.bPareBallon) {
					// The index goes to its side's list; sides outside 0 to 3 are ignored.
					switch (scriptPoteau.palissadeFronton) {
					case 0:
						this.indicesEntretoisesPalissadeHaut.Add (scriptPoteau.indice);
						break;
					case 1:
						this.indicesEntretoisesPalissadeBas.Add (scriptPoteau.indice);
						break;
					case 2:
						this.indicesEntretoisesPalissadeGauche.Add (scriptPoteau.indice);
						break;
					case 3:
						this.indicesEntretoisesPalissadeDroite.Add (scriptPoteau.indice);
						break;
					}
				}
			}
			//calcul poteau but tubulaire force sup à 4m50
			if (scriptPoteau.bBut && scriptPoteau.taille > 4) {
				// Every goal post taller than 4 takes one post from the starting 2 m count of 4
				// and adds a jambe de force. For example, a 5 m goal post in normal mode ends as
				// +1 in nbPoteaux[4], -1 in nbPoteaux[1] and +1 jambe.
				this.nbPoteaux [1] -= 1;
				this.nbJambesForce += 1;
				// In goals-only mode the block above was skipped, so the tall goal post is counted
				// and its ball-stop index recorded here instead.
				if (Global.bAfficheButsSeuls) {
					this.nbPoteaux [scriptPoteau.taille - 1] += 1;
					//pour calcul entretoise si unicité sur un coté
					if (scriptPoteau.bPareBallon) {
						switch (scriptPoteau.palissadeFronton) {
						case 0:
							this.indicesEntretoisesPalissadeHaut.Add (scriptPoteau.indice);
							break;
						case 1:
							this.indicesEntretoisesPalissadeBas.Add (scriptPoteau.indice);
							break;
						case 2:
							this.indicesEntretoisesPalissadeGauche.Add (scriptPoteau.indice);
							break;
						case 3:
							this.indicesEntretoisesPalissadeDroite.Add (scriptPoteau.indice);
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Classifies each accessory by substrings of its name. The first match in the order below
	/// wins, so a name containing both "Banc" and "PMR" counts only as a bench. paliAccessoire
	/// decides whether PMR passages and tall gates are also added to a palissade's own count.
	/// </summary>
	void parcoursAccessoires (accessoires[] listeAccessoires, int paliAccessoire)
	{
		foreach (accessoires scriptAccessoire in listeAccessoires) {
			//bancs et portillons
			string nameAccessoire = scriptAccessoire.nomAccessoire;
			// The checks below run in a fixed order and the first match wins, so a name that
			// contains more than one of these words counts only once.
			if (nameAccessoire.Contains ("Poubelle")) {
				this.nbPoubelle += 1;
			} else if (nameAccessoire.Contains ("AppuiVelo")) {
				this.nbAppuiVelo += 1;
			} else if (nameAccessoire.Contains ("RackVelo")) {
				this.nbRackVelo += 1;
			} else if (nameAccessoire.Contains ("Banc")) {
				// A bench whose name contains "2017" counts as the straight model; every other
				// bench counts as the curved one.
				if (nameAccessoire.Contains ("2017")) {
					this.nbAssisDeboutDroit += 1;
				} else {
					this.nbAssisDebout += 1;
				}
			} else if (nameAccessoire.Contains ("PMR")) {
				this.nbPMR += 1;
				
				// Fronton accessories pass -1 and count only in the total; 0 is the upper
				// palissade and anything above 0 the lower one.
				if (paliAccessoire > -1) {
					if (paliAccessoire == 0) {
						this.nbPMRPalissadeHaut += 1;
					} else {
						this.nbPMRPalissadeBas += 1;
					}
				}
			} else if (nameAccessoire.Contains ("Portail")) {
			
				// The width comes from the name, tested in the order "1m", "2m", "3m". The height
				// comes from which child object is active: child 0 active gives the low variant,
				// otherwise the taller one.
				if (nameAccessoire.Contains ("1m")) {
					// Assumes the gate has at least one child; a 3 m gate also needs a second
					// child for the test below.
					if (scriptAccessoire.transform.GetChild (0).gameObject.activeSelf) {
						this.nbPortail [0] += 1;
					} else {
						this.nbPortail [1] += 1;
						if (paliAccessoire > -1) {
							if (paliAccessoire == 0) {
								this.nbPortailPalissadeHaut [1] += 1;
							} else {
								this.nbPortailPalissadeBas [1] += 1;
							}
						}
					}
				} else if (nameAccessoire.Contains ("2m")) {
					if (scriptAccessoire.transform.GetChild (0).gameObject.activeSelf) {
						this.nbPortail [2] += 1;
					} else {
						this.nbPortail [3] += 1;
						if (paliAccessoire > -1) {
							if (paliAccessoire == 0) {
								this.nbPortailPalissadeHaut [3] += 1;
							} else {
								this.nbPortailPalissadeBas [3] += 1;
							}
						}
					}
				} else if (nameAccessoire.Contains ("3m")) {
					// For 3 m gates, child 0 means slot 4, child 1 means slot 5, and neither means
					// the tallest variant, slot 6.
					if (scriptAccessoire.transform.GetChild (0).gameObject.activeSelf) {
						this.nbPortail [4] += 1;
					} else if (scriptAccessoire.transform.GetChild (1).gameObject.activeSelf) {
						this.nbPortail [5] += 1;
						if (paliAccessoire > -1) {
							if (paliAccessoire == 0) {
								this.nbPortailPalissadeHaut [5] += 1;
							} else {
								this.nbPortailPalissadeBas [5] += 1;
							}
						}
					} else {
						this.nbPortail [6] += 1;
						if (paliAccessoire > -1) {
							if (paliAccessoire == 0) {
								this.nbPortailPalissadeHaut [6] += 1;
							} else {
								this.nbPortailPalissadeBas [6] += 1;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds the counts that come from Global settings rather than from scene objects: Brazilian
	/// goals and side baskets (skipped in frontons-only mode), fixing type, town, the open or
	/// closed state of the goals, goal-side fills and frames, and baskets at the goals.
	/// </summary>
	void parcoursGlobales ()
	{
		// Each side with a Brazilian goal adds two goals of the chosen width: 100 for round 1 m,
		// 200 for 2 m and 101 for compact 1 m. Any other value counts as non-conforming.
		if (!Global.bAfficheFrontonsSeuls) {
			if (Global.bButBresilienDroite) {
				//global BUT BRESILIEN a droite
				if (Global.largeurButBresilienDroite == 100) { //but brésilien 1m rond
					this.nbButsBresilien [0] += 2;
				} else if (Global.largeurButBresilienDroite == 200) { //but brésilien 2m
					this.nbButsBresilien [1] += 2;
				} else if (Global.largeurButBresilienDroite == 101) { //but brésilien 1m compact
					this.nbButsBresilien [2] += 2;
				} else { //non homologué				
					this.nbButsBresilien [3] += 2;
					// A non-conforming Brazilian goal also removes four 3 m double posts (slot 1);
					// the count can go negative if fewer were found.
					this.nbPoteauxDoubles [1] -= 4;
				}
			
				// Side baskets go behind the Brazilian goal when one is present on that side, and
				// into the palissade when not; both add two baskets and two nets.
				if (Global.bPanierBasketLateralDroite) {
					//global PANIER BASKET DERRIERE BUT BRESILIEN
					this.nbBasketButBresilien += 2;
					this.nbFiletsBasket += 2;
				}
			} else if (Global.bPanierBasketLateralDroite) {
				//global PANIER BASKET INTEGRE A LA PALISSADE
				this.nbPanierBasketPalissade += 2;
				this.nbFiletsBasket += 2;	
			}
		
			//global BUT BRESILIEN a gauche
			if (Global.bButBresilienGauche) {
				// Same rules as the right side, read from the left-side settings.
				if (Global.largeurButBresilienGauche == 100) { //but brésilien 1m rond
					this.nbButsBresilien [0] += 2;
				} else if (Global.largeurButBresilienGauche == 200) { //but brésilien 2m
					this.nbButsBresilien [1] += 2;
				} else if (Global.largeurButBresilienGauche == 101) { //but brésilien 1m compact
					this.nbButsBresilien [2] += 2;
				} else { //non homologué
					this.nbButsBresilien [3] += 2;
					this.nbPoteauxDoubles [1] -= 4;
				}
			
				if (Global.bPanierBasketLateralGauche) {
					//global PANIER BASKET DERRIERE BUT BRESILIEN
					this.nbBasketButBresilien += 2;
					this.nbFiletsBasket += 2;
				}
			} else if (Global.bPanierBasketLateralGauche) {
				//global PANIER BASKET INTEGRE A LA PALISSADE
				this.nbPanierBasketPalissade += 2;
				this.nbFiletsBasket += 2;	
			}
		}
		//global PLATINE ou SCELLEMENT
		if (Global.bPlatine) {
			// Exactly one of the two becomes "oui"; both were reset to "non" in razVar.
			this.platine = "oui";
		} else {
			this.scellement = "oui";
		}
		//ville
		this.ville = accueil.ville + " - " + accueil.CodePostal;
	
		//global BUT DROITE
		if (Global.butDroiteRemplissageCoteDroite != 2 && Global.butDroiteRemplissageCoteGauche != 2) {
			// A goal with no side filled with code 2 becomes a closed structure. For example,
			// sides with codes 0 and 3 turn one of the two open structures into a closed one.
			this.nbStructureButsOuvert -= 1;
			this.nbStructureButsFerme += 1;
		}
		//global BUT GAUCHE
		if (Global.butGaucheRemplissageCoteDroite != 2 && Global.butGaucheRemplissageCoteGauche != 2) {
			this.nbStructureButsOuvert -= 1;
			this.nbStructureButsFerme += 1;
		}
	
		// Every goal side adds one to the slot of its fill code; the writers only print slot 1 and
		// slot 4.
		this.nbCadresCotesBut [Global.butDroiteRemplissageCoteDroite] += 1;
		this.nbCadresCotesBut [Global.butDroiteRemplissageCoteGauche] += 1;
		this.nbCadresCotesBut [Global.butGaucheRemplissageCoteDroite] += 1;
		this.nbCadresCotesBut [Global.butGaucheRemplissageCoteGauche] += 1;
	
		// Fill code 3 on a goal side adds one 1 m wide, 2 m high gate (nbPortail[1]).
		if (Global.butDroiteRemplissageCoteDroite == 3) {
			this.nbPortail [1] += 1;
		}
		if (Global.butDroiteRemplissageCoteGauche == 3) {
			this.nbPortail [1] += 1;
		}
		if (Global.butGaucheRemplissageCoteDroite == 3) {
			this.nbPortail [1] += 1;
		}
		if (Global.butGaucheRemplissageCoteGauche == 3) {
			this.nbPortail [1] += 1;
		}
	
		// Fill code 0 on a goal side adds two 1 m frames: steel when Global.typeGrille is below 3,
		// galvanised otherwise.
		if (Global.butDroiteRemplissageCoteDroite == 0) {
			if (Global.typeGrille < 3) {
				this.nbCadresAcier [0] += 2;
			} else {
				this.nbCadresGalva2018 [0] += 2;
			}
		}
		if (Global.butDroiteRemplissageCoteGauche == 0) {
			if (Global.typeGrille < 3) {
				this.nbCadresAcier [0] += 2;
			} else {
				this.nbCadresGalva2018 [0] += 2;
			}
		}
		if (Global.butGaucheRemplissageCoteDroite == 0) {
			if (Global.typeGrille < 3) {
				this.nbCadresAcier [0] += 2;
			} else {
				this.nbCadresGalva2018 [0] += 2;
			}
		}
		if (Global.butGaucheRemplissageCoteGauche == 0) {
			if (Global.typeGrille < 3) {
				this.nbCadresAcier [0] += 2;
			} else {
				this.nbCadresGalva2018 [0] += 2;
			}
		}
	
		//bas du but droite
		switch (Global.butDroiteRemplissageBas) {
		// The bottom of each goal takes four 1 m 50 frames of the chosen material; codes outside 0
		// to 3 add nothing.
		case 0:
			this.bButDroiteFondGrilleAcier = true;
			this.nbCadresAcier [1] += 4;
			break;
		case 1:
			this.bButDroiteFondGrilleAcier = false;
			this.nbCadresBois [1] += 4;
			break;
		case 2:
			this.bButDroiteFondGrilleAcier = false;
			this.nbCadresPlastique [1] += 4;
			break;
		case 3:
			this.bButDroiteFondGrilleAcier = false;
			this.nbCadresGalva2018 [1] += 4;
			break;
		}
		//haut du but droite
		if (Global.bGrilleHauteButDroite) {
			// The optional top of a goal adds two more 1 m 50 frames of its own material.
			switch (Global.butDroiteRemplissageHaut) {
			case 0:
				this.nbCadresAcier [1] += 2;
				break;
			case 1:
				this.nbCadresBois [1] += 2;
				break;
			case 2:
				this.nbCadresPlastique [1] += 2;
				break;
			case 3:
				this.nbCadresGalva2018 [1] += 2;
				break;
			}
		}
		//bas du but gauche
		switch (Global.butGaucheRemplissageBas) {
		case 0:
			this.bButGaucheFondGrilleAcier = true;
			this.nbCadresAcier [1] += 4;
			break;
		case 1:
			this.bButGaucheFondGrilleAcier = false;
			this.nbCadresBois [1] += 4;
			break;
		case 2:
			this.bButGaucheFondGrilleAcier = false;
			this.nbCadresPlastique [1] += 4;
			break;
		case 3:
			this.bButGaucheFondGrilleAcier = false;
			this.nbCadresGalva2018 [1] += 4;
			break;
		}
		//haut du but gauche
		if (Global.bGrilleHauteButGauche) {
			switch (Global.butGaucheRemplissageHaut) {
			case 0:
				this.nbCadresAcier [1] += 2;
				break;
			case 1:
				this.nbCadresBois [1] += 2;
				break;
			case 2:
				this.nbCadresPlastique [1] += 2;
				break;
			case 3:
				this.nbCadresGalva2018 [1] += 2;
				break;
			}
		}
	
		//panier au but 
		if (Global.bPanierBasketDroite) {
			// Each goal basket adds one basket and one net; DecomptePalissades has already removed
			// one double post for it.
			this.nbFiletsBasket += 1;
			this.nbPanierBasketBut += 1;
		}
		if (Global.bPanierBasketGauche) {
			this.nbFiletsBasket += 1;
			this.nbPanierBasketBut += 1;
		}
	}

	/// <summary>
	/// Turns the ball-stop post indices into spacer counts and net surfaces for each side whose
	/// default ball-stop height is above 0. The palissades are handled only when neither
	/// display-only mode is on; the frontons are handled in every mode.
	/// </summary>
	void calculeEntretoises ()
	{
		// Skipped in either display-only mode, so the palissade indices collected in goals-only
		// mode give no spacers or palissade net surface.
		if (!Global.bAfficheFrontonsSeuls && !Global.bAfficheButsSeuls) {
			//PALISSADE - HAUT
			if (Global.hauteurPareBallonDefaut0 > 0) {
				// At least two posts are needed to form a gap. A single post or none, with a
				// ball-stop taller than the frames, is flagged as an error instead.
				if (this.indicesEntretoisesPalissadeHaut.Count > 1) {
					this.indicesEntretoisesPalissadeHaut.Sort ();
					this.ajouteEntretoise (this.indicesEntretoisesPalissadeHaut);
				} else if (Global.hauteurPareBallonDefaut0 > Global.hauteurCadresDefaut0) {
					this.erreurEntretoise = true;
				}
				// Runs even when the spacers were not counted, because the net surface only needs
				// the posts and the minimum height.
				this.calculeSurfaceFilet (this.indicesEntretoisesPalissadeHaut, this.hauteurMinimumPalissadeHaut, Global.hauteurPareBallonDefaut0, 0);
			}
			//PALISSADE - BAS
			if (Global.hauteurPareBallonDefaut1 > 0) {
				if (this.indicesEntretoisesPalissadeBas.Count > 1) {
					this.indicesEntretoisesPalissadeBas.Sort ();
					this.ajouteEntretoise (this.indicesEntretoisesPalissadeBas);
				} else if (Global.hauteurPareBallonDefaut1 > Global.hauteurCadresDefaut1)
					this.erreurEntretoise = true;
				this.calculeSurfaceFilet (this.indicesEntretoisesPalissadeBas, this.hauteurMinimumPalissadeBas, Global.hauteurPareBallonDefaut1, 1);
			}
		}
		//FRONTON - DROITE ou FRONTON GAUCHE SI ANGLE
		//MODIF 10 2019 angle droit, parfois le programme n'ajoutait pas le pare ballon adequat
		if (Global.hauteurPareBallonDefaut2 > 0) {
			// With square corners (angleType 0), indices 1 and the last base index are added as
			// the fronton's end posts, so the spacers span the whole fronton width.
			if (!Global.bAfficheButsSeuls && Global.angleType == 0) {
				this.indicesEntretoisesPalissadeGauche.Add (1);
				this.indicesEntretoisesPalissadeGauche.Add (frontonGauche.tabBase.Length - 1);
			}
			// The list must be sorted, because ajouteEntretoise measures the gap between
			// neighbours in list order, and an unsorted pair would give a negative distance that
			// matches no spacer size.
			this.indicesEntretoisesPalissadeGauche.Sort ();
			this.ajouteEntretoise (this.indicesEntretoisesPalissadeGauche);
			this.calculeSurfaceFilet (this.indicesEntretoisesPalissadeGauche, this.hauteurMinimumFrontonGauche, Global.hauteurPareBallonDefaut2, 2);
		}
		//FRONTON - GAUCHE ou FRONTON DROITE SI ANGLE
		if (Global.hauteurPareBallonDefaut3 > 0) {
			if (!Global.bAfficheButsSeuls && Global.angleType == 0) {
				this.indicesEntretoisesPalissadeDroite.Add (1);
				this.indicesEntretoisesPalissadeDroite.Add (frontonDroite.tabBase.Length - 1);
			}
			// Same treatment for the right fronton, using its own base length and height.
			this.indicesEntretoisesPalissadeDroite.Sort ();
			this.ajouteEntretoise (this.indicesEntretoisesPalissadeDroite);
			this.calculeSurfaceFilet (this.indicesEntretoisesPalissadeDroite, this.hauteurMinimumFrontonDroite, Global.hauteurPareBallonDefaut3, 3);
		}
	}

	/// <summary>
	/// Counts one spacer for each gap between consecutive indices. The list must already be sorted,
	/// and fewer than two entries give nothing.
	/// </summary>
	void ajouteEntretoise (List<int> ligne)
	{
		if (ligne.Count > 1) {
			for (int i = 1; i < ligne.Count; i++) {//parcours des indices poteaux
				// Indices are quarter-metre steps, so a gap of 8 gives 2 m. For example, posts at
				// 4 and 12 add one spacer to slot 2.
				float distance = (ligne [i] - ligne [i - 1]) / 4f;
				// Gaps over 6 m are not counted and raise the error flag instead.
				if (distance > 6f) { //distance entre poteau > 6m
					this.erreurEntretoise = true;
				} else { 
					// Only multiples of 0.5 m from 1 to 6 m match a slot. A gap of 3 steps (0.75
					// m) or a duplicate index (0 m) is skipped without an error. Quarter values
					// are exact in float, so the cast to int does not lose the match.
					switch ((int)(distance * 100)) {
					case 100:
						this.nbEntretoises [0] += 1;
						break;
					case 150:
						this.nbEntretoises [1] += 1;
						break; 
					case 200:
						this.nbEntretoises [2] += 1;
						break; 
					case 250:
						this.nbEntretoises [3] += 1;
						break; 
					case 300:
						this.nbEntretoises [4] += 1;
						break; 
					case 350:
						this.nbEntretoises [5] += 1;
						break; 
					case 400:
						this.nbEntretoises [6] += 1;
						break;
					case 450:
						this.nbEntretoises [7] += 1;
						break;
					case 500:
						this.nbEntretoises [8] += 1;
						break;
					case 550:
						this.nbEntretoises [9] += 1;
						break;
					case 600:
						this.nbEntretoises [10] += 1;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds the net needed above the lowest frame of one side: side length × (ball-stop height −
	/// minimum frame height). Side 0 and 1 are the palissades and 2 and 3 the frontons. Sides with
	/// a minimum above 2 take the 140 mesh, otherwise the 45 mesh. For frontons, a corner strip is
	/// then taken back off.
	/// </summary>
	void calculeSurfaceFilet (List<int> ligne, int hauteurMinimum, int hauteurPB, int iCoteTerrain)
	{
		float longueurCoteTerrainObjet = 0f;
		if (hauteurPB > 0) {//une hauteur a été donnée
			//calcul surface filet en utilisant la formule trapézoidal
			int deltaHauteurPBGrille = hauteurPB - hauteurMinimum;
			// When the ball-stop is no higher than the lowest frame, no net is added.
			if (deltaHauteurPBGrille > 0) {
				// Start values for the search for the lowest and highest post index; post indices
				// are expected to stay below 100.
				int iminimum = 100;
				int imaximum = 0;
				poteau[] poteauxAccessoire = null;
				int longueurFronton = 0;
				//définir les poteaux du coté du fronton OU de la palissade
				if (iCoteTerrain > 1) {
					// Frontons read their own posts and their length, rounded down from posObjets;
					// palissades read only their posts.
					fronton frontonCote = iCoteTerrain == 2 ? this.frontonGauche : this.frontonDroite;
					poteauxAccessoire = frontonCote.GetComponentsInChildren<poteau> ();
					// Only used when the fronton has square corners; a length of 12.7 becomes 12.
					longueurFronton = Mathf.FloorToInt (frontonCote.posObjets);
				} else {
					palissade palissadeCote = iCoteTerrain == 0 ? this.palissadeHaut : this.palissadeBas;
					poteauxAccessoire = palissadeCote.GetComponentsInChildren<poteau> ();
				}
				//pour chaque poteau : recherche les indices minimum et maximum par exemple : 27 et 15
				if (iCoteTerrain <= 1 || Global.angleType != 0) {
					
					// The length is the span between the outermost posts, in quarter-metre steps.
					// For example, indices 0 to 96 give 24 m.
					foreach (poteau scriptPoteau in poteauxAccessoire) {
						if (scriptPoteau.indice < iminimum) {
							iminimum = scriptPoteau.indice;
						}
						if (scriptPoteau.indice > imaximum) {
							imaximum = scriptPoteau.indice;
						}
					}
					//calcule longueur rapportée à la palissade (donc 24 poteaux pour 48m soit 2w par poteau) w = espace entre poteaux en m
					longueurCoteTerrainObjet = (imaximum - iminimum) / 4f;
				} else {
					// With square corners the fronton length comes from posObjets rather than from
					// the posts.
					longueurCoteTerrainObjet = longueurFronton;
				}
				// The mesh follows the lowest frame rather than the ball-stop height: a minimum of
				// 3 gives 140 mesh, and anything lower gives 45 mesh.
				if (hauteurMinimum > 2) {
					this.surfaceFilet140 += longueurCoteTerrainObjet * deltaHauteurPBGrille;
				} else {
					this.surfaceFilet45 += longueurCoteTerrainObjet * deltaHauteurPBGrille;
				}
				//Retrait de virgule surface d'extrémité pad - la hauteur des cadres est de 3 : soit 3 X (hauter des cadres - hauteur des déb/fin pad)
				if (iCoteTerrain > 1) {
					// For a fronton with a 4 m ball-stop over 2 m frames and 12 m of length: 12 ×
					// 2 = 24 m² of 45 mesh, minus 3 × (3 − 2) = 3, leaving 21. Up to a 3 m
					// ball-stop, 3 × (ball-stop − minimum) is removed instead.
					if (hauteurPB > 3) {
						if (hauteurMinimum > 2) {
							this.surfaceFilet140 -= 3 * (3 - hauteurMinimum);
						} else {
							this.surfaceFilet45 -= 3 * (3 - hauteurMinimum);
						}
					} else {
						if (hauteurMinimum > 2) {
							this.surfaceFilet140 -= 3 * (hauteurPB - hauteurMinimum);
						} else {
							this.surfaceFilet45 -= 3 * (hauteurPB - hauteurMinimum);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds one 1.5 m wide corner strip of net, delta metres high, to the mesh chosen by the
	/// caller.
	/// </summary>
	void ajoutSurfaceFiletAngle45 (bool bFilet140, int deltaHauteurPBGrille)
	{
		// The caller chose 140 mesh for grids of height 3 or more and 45 mesh for lower ones.
		if (bFilet140) {
			this.surfaceFilet140 += 1.5f * deltaHauteurPBGrille;
		} else {
			this.surfaceFilet45 += 1.5f * deltaHauteurPBGrille;
		}
		// Each corner strip also takes one 1 m 50 spacer (slot 1) when the spacer option is on.
		if (Global.bEntretoiseVisible) {
			this.nbEntretoises [1] += 1;
		}
	}




	/// <summary>
	/// Writes a semicolon-separated CSV report with section titles, labels and counts, named after
	/// the contact fields and the current time.
	/// </summary>
	void  ecrireFichier ()
	{
		// The name combines postal code, international prefix, telephone, day and the hour,
		// minutes and seconds, so two reports written within the same second get the same name.
		this.fileName = String.Format (
			"{0}-+{1}{2}--{3}--a--{4}h{5}mn{6}s.csv", 
			accueil.CodePostal, 
			accueil.international,
			accueil.telephone,
			DateTime.Now.ToString ("dd-MM-yyyy"),
			DateTime.Now.ToString ("HH"),
			DateTime.Now.ToString ("mm"),
			DateTime.Now.ToString ("ss")
		);	
		
		string file = this.filePath + this.fileName;
		// An existing file is never replaced; the method just logs and returns without writing or
		// showing the confirmation panel.
		if (System.IO.File.Exists (file)) {
			Debug.Log (file + " existe déjà.");
			return;
		}
		
		// The writer is stored in the field because redigerFichier writes through sr.
		this.sr = new System.IO.StreamWriter (file);
		
		this.redigerFichier ();
		
		this.sr.Close ();
		ContainerAlerte.alpha = 1;
		ContainerAlerte.interactable = true;
		ContainerAlerte.blocksRaycasts = true;
		panelDEVISCREE.SetActive (true);
	}

	//écriture du fichier
	void redigerFichier ()
	{
		
		// redigerFichier writes the report through sr, so sr must already be open. The UI Text
		// objects it reads are found by name, and a missing one makes the lookup throw.
		sr.WriteLine ("Références JALVEVO pour multisports à {0} - ({1})", accueil.ville, accueil.CodePostal);
		// The dimensions are copied as the text shown in the UI, not recomputed.
		string longueurstr = GameObject.Find ("ValueLongueur").GetComponent<Text> ().text;	
		string largeurstr = GameObject.Find ("ValueLargeur").GetComponent<Text> ().text;	
		string longueurpfstr = GameObject.Find ("ValueLongueurPF").GetComponent<Text> ().text;	
		string largeurpfstr = GameObject.Find ("ValueLargeurPF").GetComponent<Text> ().text;	
	
		sr.WriteLine ("Dimensions");
		sr.WriteLine (";Longueur multisport;;; {0}", longueurstr);	
		sr.WriteLine (";Largeur multisport;;; {0}", largeurstr);	
		sr.WriteLine (";Longueur plate-forme;;; {0}", longueurpfstr);	
		sr.WriteLine (";Largeur plate-forme;;; {0}", largeurpfstr);
	
		sr.WriteLine ("Piste");
		sr.WriteLine (";Nombre couloirs;;; {0}", this.scriptPiste.nbCouloirs);	
		if (this.scriptPiste.nbCouloirs > 0)
			sr.WriteLine (";Largeur couloirs;;; {0}", this.scriptPiste.largeurCouloirs);
	
		sr.WriteLine ("Coloris");	
		// Each colour name comes from a Global array indexed by the current choice in the colour
		// script, so those indices must be within the arrays.
		sr.WriteLine (";Couleur terrain;;; {0}", Global.sCouleursTerrain [this.scriptCouleurs.indiceCouleurTerrain]);	
		sr.WriteLine (";Couleur raquette;;; {0}", Global.sCouleursRaquette [this.scriptCouleurs.indiceCouleurRaquette]);	
		sr.WriteLine (";Couleur poteaux;;; {0}", Global.tabNomCouleur [this.scriptCouleurs.indiceCouleurPoteaux]);	
		sr.WriteLine (";Couleur acier;;; {0}", Global.tabNomCouleur [this.scriptCouleurs.indiceCouleurGrilles]);	
		sr.WriteLine (";Couleur plastique;;; {0}", Global.sCouleursPlastique [this.scriptCouleurs.indiceCouleurPlastique]);	
		sr.WriteLine (";Couleur bois;;; {0}", Global.sCouleursBois [this.scriptCouleurs.indiceCouleurBois]);	
		
		//série 957 Vie du site
		sr.WriteLine ("---------------------------");
		
		//série 95500 Etude technique
		sr.WriteLine ("---------------------------");
		sr.WriteLine ("---------------------------");
		
		//série 95600 - Poteaux, colisages, cadres
		int[] poteaux = nbPoteaux;
		sr.WriteLine ("Catégorie; Ref;Complément;Désignation;Qté");
		sr.WriteLine ("Poteaux simples");
		sr.WriteLine (";95720;;1m; {0}", poteaux [0]);
		sr.WriteLine (";95721;;2m; {0}", poteaux [1]);
		sr.WriteLine (";95722;;3m; {0}", poteaux [2]);
		sr.WriteLine (";95723;;4m; {0}", this.nbPoteaux [3]);
		sr.WriteLine (";95724;;5m; {0}", this.nbPoteaux [4]);
		sr.WriteLine (";95725;;6m; {0}", this.nbPoteaux [5]);
		sr.WriteLine ("Poteaux doubles");		
		sr.WriteLine (";95726;;2m; {0}", this.nbPoteauxDoubles [0]);
		sr.WriteLine (";95727;;3m; {0}", this.nbPoteauxDoubles [1]);
		sr.WriteLine (";95728;;4m; {0}", this.nbPoteauxDoubles [2]);
		sr.WriteLine (";95729;;5m; {0}", this.nbPoteauxDoubles [3]);
		sr.WriteLine (";95730;;6m; {0}", this.nbPoteauxDoubles [4]);
		
		//série 95700 - Accessoires
		//pare-ballons
		sr.WriteLine ("Accessoires pour pare-ballons");
		sr.WriteLine (";95763;;Jambe de force; {0}", this.nbJambesForce);
		//FILETS
		sr.WriteLine ("Filet de protection (m²)");
		// Adds 1 and then rounds up, so 21 becomes 22 and 4.5 becomes 6, while 0 stays 0.
		float surfaceFilet140Arrondi = this.surfaceFilet140 != 0 ? this.surfaceFilet140 + 1 : this.surfaceFilet140;
		float surfaceFilet45Arrondi = this.surfaceFilet45 != 0 ? this.surfaceFilet45 + 1 : this.surfaceFilet45;
		sr.WriteLine (";95600;;Maille 140; {0}", Mathf.Ceil (surfaceFilet140Arrondi));
		sr.WriteLine (";95601;;Maille 45; {0}", Mathf.Ceil (surfaceFilet45Arrondi));
		
		//ENTRETOISES
		sr.WriteLine ("Entretoise");
		if (!Global.bEntretoiseVisible) {
			sr.WriteLine (";;;;OPTION ENTRETOISE NON RETENUE");
		} else {
			//avertissement distance trop longue
			if (this.erreurEntretoise) {
				sr.WriteLine ("UNE DISTANCE ENTRE POTEAUX PARE-BALLON EST SUPERIEURE A 6M. ELLE NE SERA PAS RAPPORTEE DANS CE COMPTE-RENDU;;;;");
			}
			sr.WriteLine (";95764;;1m; {0}", this.nbEntretoises [0]);
			sr.WriteLine (";95765;;1m50; {0}", this.nbEntretoises [1]);
			sr.WriteLine (";95766;;2m; {0}", this.nbEntretoises [2]);
			sr.WriteLine (";95767;;2m50; {0}", this.nbEntretoises [3]);
			sr.WriteLine (";95768;;3m; {0}", this.nbEntretoises [4]);
			sr.WriteLine (";95769;;3m50; {0}", this.nbEntretoises [5]);
			sr.WriteLine (";95770;;4m; {0}", this.nbEntretoises [6]);
			sr.WriteLine (";95771;;4m50; {0}", this.nbEntretoises [7]);
			sr.WriteLine (";95772;;5m; {0}", this.nbEntretoises [8]);
			sr.WriteLine (";95773;;5m50; {0}", this.nbEntretoises [9]);
			sr.WriteLine (";95774;;6m; {0}", this.nbEntretoises [10]);
		}
		// Steel frames are printed once: in the raw galvanised rows when the grid colour index is
		// 9, and in the powder-coated rows otherwise. The other set of rows prints zeros.
		int[] nbCadresAcierA = new int[3];
		int[] nbCadresAcierGP = this.nbCadresAcier;
		
		// Swaps which array is printed; the counts themselves are not changed.
		if (this.scriptCouleurs.indiceCouleurGrilles == 9) {
			nbCadresAcierA = this.nbCadresAcier;
			nbCadresAcierGP = new int[3];
		}
		sr.WriteLine ("Cadres acier barreaudés galva brut");
		sr.WriteLine (";95740;;1m; {0}", nbCadresAcierA [0]);
		sr.WriteLine (";95741;;1m50; {0}", nbCadresAcierA [1]);
		sr.WriteLine (";95742;;2m; {0}", nbCadresAcierA [2]);
		
		sr.WriteLine ("Cadres acier barreaudés galva poudre");
		sr.WriteLine (";95740;GP;1m; {0}", nbCadresAcierGP [0]);
		sr.WriteLine (";95741;GP;1m50; {0}", nbCadresAcierGP [1]);
		sr.WriteLine (";95742;GP;2m; {0}", nbCadresAcierGP [2]);
		
		// Wood frames go to the pine rows unless the wood colour index is 1, in which case they go
		// to the other wood rows.
		int[] nbCadresBoisA = this.nbCadresBois;
		int[] nbCadresBoisIPE = new int[3];
		if (this.scriptCouleurs.indiceCouleurBois == 1) {
			nbCadresBoisA = new int[3];
			nbCadresBoisIPE = this.nbCadresBois;
		}
		sr.WriteLine ("Cadres acier/bois pin classe IV");		
		sr.WriteLine (";95750;PIN;1m; {0}", nbCadresBoisA [0]);
		sr.WriteLine (";95751;PIN;1m50; {0}", nbCadresBoisA [1]);
		sr.WriteLine (";95752;PIN;2m; {0}", nbCadresBoisA [2]);
		sr.WriteLine ("Cadres acier/bois exotique");		
		sr.WriteLine (";95750;;1m; {0}", nbCadresBoisIPE [0]);
		sr.WriteLine (";95751;;1m50; {0}", nbCadresBoisIPE [1]);
		sr.WriteLine (";95752;;2m; {0}", nbCadresBoisIPE [2]);
		
		sr.WriteLine ("Cadres acier/plastique recyclé");
		sr.WriteLine (";95754;;1m; {0}", this.nbCadresPlastique [0]);
		sr.WriteLine (";95755;;1m50; {0}", this.nbCadresPlastique [1]);
		sr.WriteLine (";95756;;2m; {0}", this.nbCadresPlastique [2]);
		sr.WriteLine ("Cadres inox");
		sr.WriteLine (";95740I;I;1m; {0}", this.nbCadresGalva2018 [0]);
		sr.WriteLine (";95741I;I;1m50; {0}", this.nbCadresGalva2018 [1]);
		sr.WriteLine (";95742I;I;2m; {0}", this.nbCadresGalva2018 [2]);
		sr.WriteLine ("Cadres spécifiques");
		sr.WriteLine (";95743;;Courbe; {0}", this.nbCadresRond);
		sr.WriteLine (";95745;;Coté semi ouvert pour but; {0}", this.nbCadresCotesBut [1]);
		
		// Poteaux VOLLEY
		int nbPoteauxVolley = 0;
		// Volleyball is a single yes or no here: one set of posts and one net, whatever post
		// heights were recorded.
		if (Global.bVolley) {
			nbPoteauxVolley = 1;
		}
		sr.WriteLine ("Poteaux Volley");
		sr.WriteLine (";95620;;; {0}", nbPoteauxVolley);
		sr.WriteLine (";9.010207M;;1 filet de volleyball; {0}", nbPoteauxVolley);
		
		//PORTAILLONS			
		sr.WriteLine ("Portillon");
		sr.WriteLine (";95672M;Hauteur 1m;1m - 1 vantail; {0}", this.nbPortail [0]);
		sr.WriteLine (";95673M;Hauteur 2m;1m - 1 vantail; {0}", this.nbPortail [1]);
		sr.WriteLine (";95674M;Hauteur 1m;2m - 1 vantail; {0}", this.nbPortail [2]);
		sr.WriteLine (";95675M;Hauteur 2m;2m - 2 vantaux; {0}", this.nbPortail [3]);
		sr.WriteLine (";95676M;Hauteur 1m;3m - 2 vantaux; {0}", this.nbPortail [4]);
		sr.WriteLine (";9567X;Hauteur 2m;3m - 2 vantaux; {0}", this.nbPortail [5]);
		sr.WriteLine (";9567Y;Hauteur 3m;3m - 2 vantaux; {0}", this.nbPortail [6]);

		//série 95500 - Buts
		//Filet basket
		sr.WriteLine ("But multisports tout acier");
		// The basket net quantity in this section is fixed at 2.
		sr.WriteLine (";9.3641.01;;1 filet de basket; {0}", 2);
		sr.WriteLine (";95520;S;Structure de but ouvert; {0}", this.nbStructureButsOuvert);
		
		//série 95600 - Mobilier et Gadgets
		//ASSIS DEBOUT
		sr.WriteLine ("Assis debout");	
		sr.WriteLine (";95631;;Cintré; {0}", this.nbAssisDebout);
		//POUBELLE
		sr.WriteLine ("Poubelle");
		sr.WriteLine (";95640;;; {0}", this.nbPoubelle);
		sr.WriteLine ("Option filet renforcé");
		//APPUI VELO
		sr.WriteLine ("Appui Vélo");
		sr.WriteLine (";76200;;; {0}", this.nbAppuiVelo);
		//RACK VELO			
		sr.WriteLine ("Rack Vélo");
		sr.WriteLine (";95652;;; {0}", this.nbRackVelo);
		
		//PASSAGE HANDICAPE COTE BUT
		sr.WriteLine ("Passage handicapé coté but");
		sr.WriteLine (";95679;;; {0}", this.nbCadresCotesBut [4]);

		//série 95600 - Mobilier et Gadgets 
		//2019 MODIF PANIER DE BASKET AU BUT
		sr.WriteLine ("Basket double jeu");
		sr.WriteLine (";95680;;; {0}", this.nbPanierBasketBut);
		sr.WriteLine (";9.3641.01;;1 filet; {0}", this.nbPanierBasketBut);
		sr.WriteLine ("But basket cintré");
		sr.WriteLine (";95681.1;;But basket intégré à la palissade; {0}", this.nbPanierBasketPalissade);
		sr.WriteLine (";95682;;But basket intégré derrière le but brésilien; {0}", this.nbBasketButBresilien);
		sr.WriteLine (";9.3641.01;;1 filet; {0}", this.nbBasketButBresilien + this.nbPanierBasketPalissade);
		//BUT BRESILIEN ROND 1M
		sr.WriteLine ("But Brésilien");
		sr.WriteLine (";95610M;;2m; {0}", this.nbButsBresilien [1]);
		sr.WriteLine (";95611M;;1m Circulaire; {0}", this.nbButsBresilien [0]);
		sr.WriteLine (";95615M;;1m Compact; {0}", this.nbButsBresilien [2]);
		
		//PASSAGE HANDICAPE		(PMR dans les palissades)	
		sr.WriteLine ("Passage sélectif (PMR palissades)");
		sr.WriteLine (";95671M;;; {0}", this.nbPMR);
		
		//PANNEAUX INFORMATION			
		sr.WriteLine ("Panneau information");
		sr.WriteLine (";95693;;; {0}", this.nbPanneauInfo);
		
		//série 95500 - Etude Technique
		//montage
		sr.WriteLine ("Kit montage");
		sr.WriteLine (";95980;;Platine; {0}", this.platine);
		sr.WriteLine (";95981;;Scellement direct; {0}", this.scellement);
		
		//série 957 Vie du site
		//transport
		sr.WriteLine ("Transport");
		sr.WriteLine (";00114;;; {0}", this.ville);	
	}
	
	/// <summary>
	/// Writes the quote as devis_&lt;number&gt;.txt in the chosen folder, then shows the
	/// confirmation panel.
	/// </summary>
	void ecrireFichierNEW(string numDevis)
	{
		// Only the quote number varies in the name, so a second count with the same number goes to
		// the same file.
		this.fileName = String.Format(
			"devis_{0}.txt",
			numDevis
			);	
		
			string file = this.filePath + this.fileName;
		
		// The path-only StreamWriter constructor creates the file or overwrites an existing one,
		// so the previous quote with this number is replaced.
		this.sr = new System.IO.StreamWriter (file);
		
		this.redigerFichierNEW();
		
		this.sr.Close ();
		// Shown only after Close, so the confirmation appears once the file is flushed and closed.
		ContainerAlerte.alpha = 1;
		ContainerAlerte.interactable = true;
		ContainerAlerte.blocksRaycasts = true;
		panelDEVISCREE.SetActive (true);
	}
	
	/// <summary>
	/// Writes one line of reference;complement;quantity, skipping zero or negative quantities
	/// except the marker -1.
	/// </summary>
	private void ecrireLigne(string reference, string comart, float qte)
	{
		// -1 passes so that spacer references can be listed with an unknown quantity when
		// erreurEntretoise is set.
		if(qte > 0 || qte == -1)
		{
			// Callers pass whole numbers, so a count of 22 prints as "22.000" and the marker
			// prints as "-1.000".
			sr.WriteLine ("{0};{1};{2}.000", reference, comart, qte);
		}
	}
	
	//écriture du fichier avec la nouvelle nommenclature
	void redigerFichierNEW ()
	{
		// redigerFichierNEW writes only the references with a positive quantity (or the -1
		// marker), one per line, plus a few fixed lines. It starts by turning the platine text
		// back into 1 or 0.
		int platineInt = (this.platine == "oui") ? 1 : 0;
		//Ecriture tous multisports sanss option
		sr.WriteLine ("95500;;1.000");
		
		//Ecriture poteaux simple
		int[] poteaux = nbPoteaux;
		// Post heights 1 to 6 m map in order onto six consecutive references.
		ecrireLigne("95720", "", poteaux[0]);
		ecrireLigne("95721", "", poteaux[1]);
		ecrireLigne("95722", "", poteaux[2]);
		ecrireLigne("95723", "", this.nbPoteaux[3]);
		ecrireLigne("95724", "", this.nbPoteaux[4]);
		ecrireLigne("95725", "", this.nbPoteaux[5]);
		
		//Ecriture poteaux doubles
		ecrireLigne("95726", "", this.nbPoteauxDoubles[0]);
		ecrireLigne("95727", "", this.nbPoteauxDoubles[1]);
		ecrireLigne("95728", "", this.nbPoteauxDoubles[2]);
		ecrireLigne("95729", "", this.nbPoteauxDoubles[3]);
		ecrireLigne("95730", "", this.nbPoteauxDoubles[4]);
		
		//Ecriture jambe de force
		ecrireLigne("95763", "", this.nbJambesForce);

		//Ecriture filets de protection
		float surfaceFilet140Arrondi = this.surfaceFilet140 != 0 ? this.surfaceFilet140 + 1 : this.surfaceFilet140;
		// The same +1 and rounding up as in the older writer.
		float surfaceFilet45Arrondi = this.surfaceFilet45 != 0 ? this.surfaceFilet45 + 1 : this.surfaceFilet45;
		// With no spacer error, all net is listed under one reference: the 140 mesh alone when
		// there is no 45 mesh, otherwise 45 and 140 summed under the 45-mesh reference.
		if(erreurEntretoise == false)
		{
			// For example, 22 m² of 140 and 6 m² of 45 give one line of 28 under the 45-mesh
			// reference.
			if(surfaceFilet45Arrondi <= 0)
				ecrireLigne("95600", "", Mathf.Ceil (surfaceFilet140Arrondi));
			else
				ecrireLigne("95601", "", Mathf.Ceil (surfaceFilet45Arrondi + surfaceFilet140Arrondi));
		}else{
			// With a spacer error, the two meshes are listed separately; ecrireLigne drops
			// whichever is zero.
			ecrireLigne("95600", "", Mathf.Ceil (surfaceFilet140Arrondi));
			ecrireLigne("95601", "", Mathf.Ceil (surfaceFilet45Arrondi));
		}


		
		//Ecriture des entretoises si des entretoises sont demandées
		if (Global.bEntretoiseVisible) {
		// Without an error, each spacer size is listed with its count; sizes with a count of 0 are
		// dropped by ecrireLigne.
		if(erreurEntretoise == false)
		{
			ecrireLigne ("95764", "", this.nbEntretoises [0]);
			ecrireLigne ("95765", "", this.nbEntretoises [1]);
			ecrireLigne ("95766", "", this.nbEntretoises [2]);
			ecrireLigne ("95767", "", this.nbEntretoises [3]);
			ecrireLigne ("95768", "", this.nbEntretoises [4]);
			ecrireLigne ("95769", "", this.nbEntretoises [5]);
			ecrireLigne ("95770", "", this.nbEntretoises [6]);
			ecrireLigne ("95771", "", this.nbEntretoises [7]);
			ecrireLigne ("95772", "", this.nbEntretoises [8]);
			ecrireLigne ("95773", "", this.nbEntretoises [9]);
			ecrireLigne ("95774", "", this.nbEntretoises [10]);
		}else{
			// With an error, each spacer size that was found is listed with the marker -1 rather
			// than a count.
			if(this.nbEntretoises [0]>0) ecrireLigne ("95764", "", -1);
			if(this.nbEntretoises [1]>0) ecrireLigne ("95765", "", -1);
			if(this.nbEntretoises [2]>0) ecrireLigne ("95766", "", -1);
			if(this.nbEntretoises [3]>0) ecrireLigne ("95767", "", -1);
			if(this.nbEntretoises [4]>0) ecrireLigne ("95768", "", -1);
			if(this.nbEntretoises [5]>0) ecrireLigne ("95769", "", -1);
			if(this.nbEntretoises [6]>0) ecrireLigne ("95770", "", -1);
			if(this.nbEntretoises [7]>0) ecrireLigne ("95771", "", -1);
			if(this.nbEntretoises [8]>0) ecrireLigne ("95772", "", -1);
			if(this.nbEntretoises [9]>0) ecrireLigne ("95773", "", -1);
			if(this.nbEntretoises [10]>0) ecrireLigne ("95774", "", -1);
		}
		}
		
		//Ecriture cadres en acier
		ecrireLigne ("95740", "GP", this.nbCadresAcier [0]);
		ecrireLigne ("95741", "GP", this.nbCadresAcier [1]);
		ecrireLigne ("95742", "GP", this.nbCadresAcier [2]);
		
		// Steel frames always use the powder-coated complement here; galvanised frames use the
		// same references with an empty complement.
		ecrireLigne ("95740", "", this.nbCadresGalva2018 [0]);
		ecrireLigne ("95741", "", this.nbCadresGalva2018 [1]);
		ecrireLigne ("95742", "", this.nbCadresGalva2018 [2]);
		
		//Ecriture cadres bois
		int[] nbCadresBoisA = this.nbCadresBois;
		int[] nbCadresBoisIPE = new int[3];
		// Same wood split as the older writer: index 1 moves every wood frame to the empty
		// complement.
		if (this.scriptCouleurs.indiceCouleurBois == 1) {
			nbCadresBoisA = new int[3];
			nbCadresBoisIPE = this.nbCadresBois;
		}

		ecrireLigne ("95750", "PIN",nbCadresBoisA [0]);
		ecrireLigne ("95751", "PIN",nbCadresBoisA [1]);
		ecrireLigne ("95752", "PIN",nbCadresBoisA [2]);
		
		ecrireLigne ("95750", "",nbCadresBoisIPE [0]);
		ecrireLigne ("95751", "",nbCadresBoisIPE [1]);
		ecrireLigne ("95752", "",nbCadresBoisIPE [2]);
		
		//Ecriture cadres plastique
		ecrireLigne ("95754", "",this.nbCadresPlastique [0]);
		ecrireLigne ("95755", "",this.nbCadresPlastique [1]);
		ecrireLigne ("95756", "",this.nbCadresPlastique [2]);
		
		//Ecriture cadres angle rond
		ecrireLigne ("95743", "",this.nbCadresRond);
		
		//Ecriture panier de basket au but
		int paniersBasketBut = (Global.bButPanierBasketPrincipalGauche) ? 1 : 0;
		// One main-goal basket per goal whose Global flag is set, listed only when at least one
		// is.
		int paniersBasketButD = (Global.bButPanierBasketPrincipalDroite) ? 1 : 0;
		paniersBasketBut = paniersBasketBut + paniersBasketButD;
		if(paniersBasketBut > 0)
			ecrireLigne ("95537M", "", paniersBasketBut);

		//Ecriture passage handicapé coté but
		ecrireLigne ("95745", "",this.nbCadresCotesBut [1]);
		
		//Ecriture structures de but
		if(platineInt == 1)
		{
			// Open and closed goal structures are written as two lines under the same reference,
			// each only when its count is positive.
			if(nbStructureButsOuvert > 0) ecrireLigne ("95536M", "", nbStructureButsOuvert);
			if(nbStructureButsFerme > 0) ecrireLigne ("95536M", "", nbStructureButsFerme);
		}else{
			if(nbStructureButsOuvert > 0) ecrireLigne ("95536M", "", nbStructureButsOuvert);
			if(nbStructureButsFerme > 0) ecrireLigne ("95536M", "", nbStructureButsFerme);
		}

		ecrireLigne ("95679", "", this.nbCadresCotesBut [4]);
		ecrireLigne ("95680", "", this.nbPanierBasketBut);

		//Ecriture panneaux information
		ecrireLigne ("95693", "", this.nbPanneauInfo);
		
		//Ecriture poteaux volley si gestion des FRONTONS
		if(!Global.bAfficheFrontonsSeuls)
		{
			// Volleyball posts and nets are written only when the palissades are part of the
			// quote.
			int nbPoteauxVolley = 0;
			if (Global.bVolley) {
				nbPoteauxVolley = 1;
			}
			
			if(nbPoteauxVolley == 1)
			{
				// If the upper and lower volleyball posts differ in height or in the double flag,
				// each side gets its own line with quantity 1.
				if(this.bPoteauVolleyDoubleBas != this.bPoteauVolleyDoubleHaut || this.taillePoteauVolleyBas != this.taillePoteauVolleyHaut)//POTEAU DIFFERENT
				{
					string sRefPoteauxBas = "95620";
					
					// Heights 3 to 6 map to their own references; any other height, including the
					// default 2, uses the base reference. A "D" suffix marks a double post.
					switch(this.taillePoteauVolleyBas)
					{
					case 3: sRefPoteauxBas = "95622"; break;
					case 4: sRefPoteauxBas = "95623"; break;
					case 5: sRefPoteauxBas = "95624"; break;
					case 6: sRefPoteauxBas = "95625"; break;
					default: sRefPoteauxBas = "95620"; break;
					}
					if(this.bPoteauVolleyDoubleBas)
					{
						sRefPoteauxBas = sRefPoteauxBas + "D";
					}
					ecrireLigne (sRefPoteauxBas, "", nbPoteauxVolley);
					//POTEAU HAUT
					sRefPoteauxBas = "95620";
					switch(this.taillePoteauVolleyHaut)
					{
					case 3: sRefPoteauxBas = "95622"; break;
					case 4: sRefPoteauxBas = "95623"; break;
					case 5: sRefPoteauxBas = "95624"; break;
					case 6: sRefPoteauxBas = "95625"; break;
					default: sRefPoteauxBas = "95620"; break;
					}
					if(this.bPoteauVolleyDoubleHaut)
					{
						sRefPoteauxBas = sRefPoteauxBas + "D";
					}
					ecrireLigne (sRefPoteauxBas, "", nbPoteauxVolley);
					
				}else
				{
					// If both sides match, a single reference is written with quantity 2, based on
					// the lower side's values.
					string sRefPoteauxBas = "95620";
					switch(this.taillePoteauVolleyBas)
					{
					case 3: sRefPoteauxBas = "95622"; break;
					case 4: sRefPoteauxBas = "95623"; break;
					case 5: sRefPoteauxBas = "95624"; break;
					case 6: sRefPoteauxBas = "95625"; break;
					default: sRefPoteauxBas = "95620"; break;
					}
					//POTEAU DOUBLE
					if(this.bPoteauVolleyDoubleBas == true)
					{
						sRefPoteauxBas = sRefPoteauxBas + "D";
					}
					// Quantity 2 covers both matching posts.
					ecrireLigne (sRefPoteauxBas, "", 2);
				}
			}

			//Ecriture filet poteaux de volley
			if (frontonDroite.posObjets <= 12f) {
				// The volleyball net reference depends on the right fronton's length: 12 or less
				// picks the first reference, anything longer the second. It is written only when
				// volleyball is on.
				ecrireLigne ("9.010207M", "", nbPoteauxVolley);//2020
			} else {
				ecrireLigne ("9.010307M", "", nbPoteauxVolley);//2020
			}
		}
		
		//Ecriture des portillons si gestion des PALISSADES
		if(!Global.bAfficheFrontonsSeuls)
		{
			// The seven gate slots map in order onto seven references; slot 3 and slot 5 use
			// references different from the older CSV writer.
			ecrireLigne ("95672M", "", this.nbPortail [0]);
			ecrireLigne ("95673M", "", this.nbPortail [1]);
			ecrireLigne ("95674M", "", this.nbPortail [2]);
			ecrireLigne ("95677M", "", this.nbPortail [3]);
			ecrireLigne ("95676M", "", this.nbPortail [4]);
			ecrireLigne ("95678M", "", this.nbPortail [5]);
			ecrireLigne ("9567Y", "", this.nbPortail [6]);
			ecrireLigne ("95681.1", "", this.nbPanierBasketPalissade);
			ecrireLigne ("95682", "", this.nbBasketButBresilien);
		
		//Ecriture but brésilien
			ecrireLigne ("95610M", "",this.nbButsBresilien [1]);
			ecrireLigne ("95611M", "",this.nbButsBresilien [0]);
			ecrireLigne ("95615M", "",this.nbButsBresilien [2]);
			ecrireLigne ("95683", "",this.nbButsBresilien [3]);
			
		//Ecriture passage handicapé palissade
			ecrireLigne ("95671M", "",this.nbPMR);
		}
		
	//Ecriture filet basket des buts
		sr.WriteLine ("9.3641.01;;{0}.000", paniersBasketBut+this.nbPanierBasketBut + this.nbBasketButBresilien + this.nbPanierBasketPalissade + this.nbButsBresilien[3]);
		
	//Ecriture assis debout
		ecrireLigne ("95631", "",this.nbAssisDebout);
		// After the gate and goal block, the basket-net total is written directly with
		// sr.WriteLine, so it appears even at zero. It adds the main-goal baskets, goal baskets,
		// side baskets and non-conforming Brazilian goals. The street furniture follows.
		ecrireLigne ("95632", "",this.nbAssisDeboutDroit);
		ecrireLigne ("95640", "", this.nbPoubelle);//POUBELLE
		ecrireLigne ("76200", "", this.nbAppuiVelo);//APPUI VELO	
		ecrireLigne ("95652", "", this.nbRackVelo);//RACK VELO		
		//Ecriture type de montage
		if(platineInt == 1)
		{
		// Exactly one fixing kit line is written, with quantity 1: platine or direct sealing.
		ecrireLigne("95980", "", 1);
		}
		else{
		ecrireLigne("95981", "", 1);
		}
		
		//Ecriture ville pour déplacement monteur
		sr.WriteLine ("00114;;1.000");
	}


	/// <summary>
	/// Entry point for a quote request. Admin users get the quote-number panel, and every other
	/// user gets the alert panel instead; only the quote-number panel leads on to
	/// DecomptePalissades.
	/// </summary>
	public void demandeDevis ()
	{
		if(Global.bAdmin)
		{
			ContainerAlerte.interactable = true;
			ContainerAlerte.blocksRaycasts = true;
			ContainerAlerte.alpha = 1;
			this.panelNumDevis.SetActive (true);
			// White resets the label that DecomptePalissades turns red when the number is empty.
			this.textNumDevis.color = new Color(1,1,1);
		}else{
			ContainerAlerte.interactable = true;
			ContainerAlerte.blocksRaycasts = true;
			ContainerAlerte.alpha = 1;
			this.panelAlerte.SetActive (true);
		}
	}
}
