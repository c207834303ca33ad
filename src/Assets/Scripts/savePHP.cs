/*
 * Creates, saves, reopens and versions a sports-court project by posting form data to remote PHP
 * scripts; it also checks the app version and sends a screenshot link by email. Each entry method
 * builds a WWWForm in the shared `form` field, sets `urlEnvoyee` to the base `url` plus a script
 * name, and starts a coroutine. The coroutine posts the form, then splits the plain-text reply on
 * separators such as "///", "/-/", "---" and "//--//". Opening a project runs as a chain:
 * ouvertureProjet starts openProjet and openPiste, and the piste reply triggers openGlobales,
 * whose reply ends in scriptAccueil.ouvrirAppli. Saving writes piste, globals, colours, posts,
 * grids and accessories in sequence, either into a freshly created project or into a new variant.
 * Parsed values land in static fields of `accueil` and `Global`, in the `piste` component and in
 * UI controls looked up by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CaptureAndSave;
using System;
using System.Text.RegularExpressions;


/// <summary>
/// MonoBehaviour wired to scene objects through its public fields; the other scripts and UI events
/// call its public methods to trigger server exchanges.
/// </summary>
public class savePHP : MonoBehaviour {
	/// <summary>
	/// Shared alert overlay; afficheAlerte makes it visible, interactive and raycast-blocking
	/// before showing one of the two alerts below.
	/// </summary>
	public CanvasGroup PanneauAlertes;
	public GameObject AlerteSave;
	public GameObject AlerteSaveEtQuit;
	public Toggle toggleBNouveau;
	/// <summary>
	/// Base address ending in a slash; every request appends a script file name to it.
	/// </summary>
	public string url = "https://arenalux.example/";
	/// <summary>
	/// Full address of the request being prepared. It is overwritten by each entry method and read
	/// by the coroutine it starts.
	/// </summary>
	private string urlEnvoyee;
	/// <summary>
	/// Form shared by all requests. Each entry method replaces it before starting its coroutine,
	/// and the coroutine reads its data before its first yield.
	/// </summary>
	WWWForm form;
	/// <summary>
	/// Accumulates accessory entries from all four palissade/fronton walks during saveAccessoires;
	/// it is cleared at the start of each save.
	/// </summary>
	JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
	/// <summary>
	/// Reused buffer of customised grid entries, cleared at the start of each saveGrilles.
	/// </summary>
	JSONObject jGrilles = new JSONObject(JSONObject.Type.OBJECT);
	/// <summary>
	/// Reused buffer of customised post entries, cleared at the start of each savePoteaux.
	/// </summary>
	JSONObject jPoteaux = new JSONObject(JSONObject.Type.OBJECT);
	public piste piste;
	public palissade palissadeHaut;
	public palissade palissadeBas;
	public fronton frontonGauche;
	public fronton frontonDroite;
	/// <summary>
	/// Project code typed by the user in testCode or returned by the server in PostDataNouveau;
	/// majUI(0) displays it.
	/// </summary>
	public string codeProjet = string.Empty;
	public accueil scriptAccueil;
	public majUIcouleurs scriptCouleurs;

	/// <summary>
	/// Static, so any script can set the screenshot address that sendEmail posts as imgURL.
	/// </summary>
	public static string lastScreenshotURL;
	public GameObject panelMailERROR;
	public GameObject panelMailOK;
	public InputField inputScreenEmail;
	public GameObject paneauMercidePatienter;
	public Scrollbar scrollWait;
	/// <summary>
	/// Last value passed to majEmail; sendEmail requires it to be non-empty and to contain "@".
	/// </summary>
	private string email = string.Empty;

	/// <summary>
	/// Hidden by renvoiCodeProject once a code resend request has been started.
	/// </summary>
	public GameObject btnRenvoiCode;

	/// <summary>
	/// Receives the version message built by PostVersion.
	/// </summary>
	public Text texteVersion;

	/// <summary>
	/// Runs the version check as soon as the component starts.
	/// </summary>
	void Start () {
		getVersion ();
	}

	/// <summary>
	/// Only request here that uses a plain GET without a form; PostVersion builds its request from
	/// urlEnvoyee alone.
	/// </summary>
	void getVersion() {
		urlEnvoyee = url + "version.php";
		StartCoroutine (PostVersion ());
	}
	/// <summary>
	/// Asks the server to recover a project code from the phone number and postal code typed on the
	/// recall screen; the reply is only logged.
	/// </summary>
	public void recoverCode() {
		urlEnvoyee = url + "recoverCode2.php";
		form = new WWWForm ();
		// The phone number is the international prefix field followed directly by the number
		// field, with nothing between them.
		form.AddField ("telephone", GameObject.Find ("InputRappelTelephoneInternational").GetComponent<InputField> ().text + string.Empty + GameObject.Find ("InputRappelTel").GetComponent<InputField> ().text);
		form.AddField ("CP", GameObject.Find ("InputRappelCP").GetComponent<InputField> ().text);
		StartCoroutine (PostData ());
	}
	/// <summary>
	/// Creates a new project record from the identity stored in accueil; PostDataNouveau handles
	/// the reply.
	/// </summary>
	public void saveProject() {
		// Global.bBloquerNouveau blocks repeated submissions. PostDataNouveau clears it only when
		// the reply is malformed, so after a successful creation the flag stays set.
		if (!Global.bBloquerNouveau) {
			Global.bBloquerNouveau = true;
			urlEnvoyee = url + "saveProject2.php";
			// Admin sessions post to a different creation script with the same fields.
			if (Global.bAdmin) {
				urlEnvoyee = url + "saveProjectDesktop2.php";
			}
			form = new WWWForm ();
			// The international prefix and the number are concatenated into one telephone string,
			// e.g. "33" and 123456789 give "33123456789".
			form.AddField ("telephone", accueil.international + string.Empty + accueil.telephone);
			form.AddField ("CP", accueil.CodePostal);
			form.AddField ("ville", accueil.ville);
			form.AddField ("nom", accueil.nomU);
			form.AddField ("societe", accueil.bSociete);
			StartCoroutine (PostDataNouveau ());
		}
	}
	/// <summary>
	/// Requests a resend of the project code for the stored phone, postal code and city; the reply
	/// is only logged.
	/// </summary>
	public void renvoiCodeProject() {
		urlEnvoyee = url + "renvoiCodeProject2.php";
		form = new WWWForm ();
		form.AddField ("telephone", accueil.international + string.Empty + accueil.telephone);
		form.AddField ("CP", accueil.CodePostal);
		form.AddField ("ville", accueil.ville);
		StartCoroutine (PostData ());
		// The button is hidden right after the request starts, so it cannot be pressed again until
		// another script shows it.
		btnRenvoiCode.SetActive (false);
	}
	/// <summary>
	/// Validates the code shown in TextCode against the server. bNouveau decides whether
	/// PostDataCode just opens the app or also loads the saved project.
	/// </summary>
	public void testCode(bool bNouveau) {
		string code = GameObject.Find ("TextCode").GetComponent<Text> ().text;
		urlEnvoyee = url + "testCode2018.php";
		// Stored before the reply arrives so that majUI(0), called from PostDataCode, can display
		// it.
		codeProjet = code;
		form = new WWWForm ();
		form.AddField ("code", code);
		form.AddField ("TEST", "TESTOO");
		StartCoroutine (PostDataCode (bNouveau));
	}
	/// <summary>
	/// Posts the track and field dimensions of the current project. Lengths are integers that
	/// majUIPiste divides by 100 for display, e.g. 4000 shows as 40.
	/// </summary>
	public void savePiste() {
		urlEnvoyee = url + "savePiste.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		form.AddField ("longueurPF", piste.longueurPF);
		form.AddField ("largeurPF", piste.largeurPF);
		form.AddField ("longueurTerrain", piste.longueurTerrain);
		form.AddField ("largeurTerrain", piste.largeurTerrain);
		form.AddField ("longueurPFMax", piste.longueurPFMax);
		form.AddField ("largeurPFMax", piste.largeurPFMax);
		form.AddField ("nbCouloirs", piste.nbCouloirs);
		form.AddField ("largeurCouloirs", piste.largeurCouloirs);
		form.AddField ("securiteAutourPiste", piste.securiteAutourPiste);
		form.AddField ("securiteInterieurPiste", piste.securiteInterieurPiste);
		// Booleans travel as 0 or 1; on reading, stringToBool turns any value other than "0" back
		// into true.
		form.AddField ("PFLibre", boolToInt(piste.PFLibre));
		form.AddField ("QuartOuDemi", boolToInt(piste.QuartOuDemi));
		form.AddField ("bRemplirPiste", boolToInt(Global.bRemplirPiste));
		StartCoroutine (PostData ());
	}
	/// <summary>
	/// Loads the track settings; PostDataPiste continues the opening chain with openGlobales.
	/// </summary>
	void openPiste() {
		urlEnvoyee = url + "openPiste.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		StartCoroutine (PostDataPiste ());
	}
	/// <summary>
	/// Lists the variants of the base project identified by accueil.id_parent and rebuilds the
	/// variant dropdown from the reply.
	/// </summary>
	void chercherVariantes() {
		urlEnvoyee = url + "chercherVariantes.php";
		form = new WWWForm ();
		form.AddField ("id_parent", accueil.id_parent);
		StartCoroutine (PostDataChercherVariantes ());
	}
	/// <summary>
	/// Loads the identity data of the current project. bChangeVariante true skips the variant
	/// lookup that PostDataProjet would otherwise start.
	/// </summary>
	void openProjet(bool bChangeVariante) {
		urlEnvoyee = url + "openProjet.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		StartCoroutine (PostDataProjet (bChangeVariante));
	}
	/// <summary>
	/// Posts every global layout option. PostDataGlobales reads the reply fields back by position
	/// in this exact send order, so a new field must be added at the same index on both sides.
	/// </summary>
	public void saveGlobales() {
		urlEnvoyee = url + "saveGlobales.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		form.AddField ("bVolley", boolToInt(Global.bVolley));
		form.AddField ("bButBresilienGauche", boolToInt(Global.bButBresilienGauche));
		form.AddField ("bButBresilienDroite", boolToInt(Global.bButBresilienDroite));
		form.AddField ("largeurButBresilienGauche", Global.largeurButBresilienGauche);
		form.AddField ("largeurButBresilienDroite", Global.largeurButBresilienDroite);
		form.AddField ("angleType", Global.angleType);
		form.AddField ("bPareFilet", boolToInt(Global.bPareFilet));
		form.AddField ("hauteurCadresDefaut0", Global.hauteurCadresDefaut0);
		form.AddField ("hauteurCadresDefaut1", Global.hauteurCadresDefaut1);
		form.AddField ("hauteurCadresDefaut2", Global.hauteurCadresDefaut2);
		form.AddField ("hauteurCadresDefaut3", Global.hauteurCadresDefaut3);
		form.AddField ("bPanierBasketLateralGauche", boolToInt(Global.bPanierBasketLateralGauche));
		form.AddField ("bPanierBasketLateralDroite", boolToInt(Global.bPanierBasketLateralDroite));
		form.AddField ("hauteurPanierBasketLateralGauche", Global.hauteurPanierBasketLateralGauche);
		form.AddField ("hauteurPanierBasketLateralDroite", Global.hauteurPanierBasketLateralDroite);
		form.AddField ("typeGrille", Global.typeGrille);
		form.AddField ("butGaucheRemplissageCoteGauche", Global.butGaucheRemplissageCoteGauche);
		form.AddField ("butGaucheRemplissageCoteDroite", Global.butGaucheRemplissageCoteDroite);
		form.AddField ("butDroiteRemplissageCoteGauche", Global.butDroiteRemplissageCoteGauche);
		form.AddField ("butDroiteRemplissageCoteDroite", Global.butDroiteRemplissageCoteDroite);
		form.AddField ("butGaucheRemplissageHaut", Global.butGaucheRemplissageHaut);
		form.AddField ("butGaucheRemplissageBas", Global.butGaucheRemplissageBas);
		form.AddField ("butDroiteRemplissageHaut", Global.butDroiteRemplissageHaut);
		form.AddField ("butDroiteRemplissageBas", Global.butDroiteRemplissageBas);
		form.AddField ("hauteurPareBallonDefaut0", Global.hauteurPareBallonDefaut0);
		form.AddField ("hauteurPareBallonDefaut1", Global.hauteurPareBallonDefaut1);
		form.AddField ("hauteurPareBallonDefaut2", Global.hauteurPareBallonDefaut2);
		form.AddField ("hauteurPareBallonDefaut3", Global.hauteurPareBallonDefaut3);
		form.AddField ("bAnglesDansPalissade", boolToInt(Global.bAnglesDansPalissade));
		form.AddField ("hauteurPanierBasketGauche", Global.hauteurPanierBasketGauche);
		form.AddField ("hauteurPanierBasketDroite", Global.hauteurPanierBasketDroite);
		form.AddField ("bPlatine", boolToInt(Global.bPlatine));
		form.AddField ("bEntretoise", boolToInt(Global.bEntretoiseVisible));
		// Save counter, already incremented by sauvegardeProjet before this call on a first save.
		form.AddField ("nbSave", Global.nbSave);
		form.AddField ("bPanierBasketPrincipalGauche", boolToInt(Global.bButPanierBasketPrincipalGauche));
		form.AddField ("bPanierBasketPrincipalDroite", boolToInt(Global.bButPanierBasketPrincipalDroite));
		form.AddField ("bGrillesButPrincipalGauche", boolToInt(Global.bGrilleHauteButGauche));
		form.AddField ("bGrillesButPrincipalDroite", boolToInt(Global.bGrilleHauteButDroite));
		StartCoroutine (PostData ());
	}
	/// <summary>
	/// Loads the global options; PostDataGlobales applies them and then opens the application.
	/// </summary>
	void openGlobales() {
		urlEnvoyee = url + "openGlobales.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		StartCoroutine (PostDataGlobales ());
	}
	/// <summary>
	/// Posts the colour index chosen for each of seven surfaces, taken from the colour script.
	/// </summary>
	public void saveCouleurs() {
		urlEnvoyee = url + "saveCouleurs.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		form.AddField ("raquette", scriptCouleurs.indiceCouleurRaquette);
		form.AddField ("terrain", scriptCouleurs.indiceCouleurTerrain);
		form.AddField ("poteaux", scriptCouleurs.indiceCouleurPoteaux);
		form.AddField ("acier", scriptCouleurs.indiceCouleurGrilles);
		form.AddField ("bois", scriptCouleurs.indiceCouleurBois);
		form.AddField ("plastique", scriptCouleurs.indiceCouleurPlastique);
		form.AddField ("piste", scriptCouleurs.indiceCouleurPiste);
		StartCoroutine (PostData ());
	}
	/// <summary>
	/// Loads the saved colours; PostDataCouleurs applies them through the colour script.
	/// </summary>
	public void openCouleurs() {
		urlEnvoyee = url + "openCouleurs.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		StartCoroutine (PostDataCouleurs ());
	}
	/// <summary>
	/// Collects every grille in the scene marked bPersonnalisee and posts them as one JSON string
	/// in the Grilles field.
	/// </summary>
	public void saveGrilles() {
		urlEnvoyee = url + "saveGrilles.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		// Cleared first so that grids from a previous save are not sent again.
		jGrilles.Clear ();

		// FindObjectsOfType returns only active objects, so inactive grids are not saved.
		grille[] tabGrilles = FindObjectsOfType(typeof(grille)) as grille[];
		foreach(grille gr in tabGrilles){
			if (gr.bPersonnalisee) {
				JSONObject jobj = new JSONObject (JSONObject.Type.ARRAY);
				jGrilles.Add (jobj);
				// Grids at level 2 or 3 record the taille of their parent grille instead of their
				// own; any other level keeps its own value.
				int t = gr.taille;
				if (gr.niveau == 2) {
					t = gr.transform.parent.GetComponent<grille> ().taille;
				} else if(gr.niveau == 3){
					t = gr.transform.parent.GetComponent<grille> ().taille;
				}
				jobj.AddField ("palissadeFronton", gr.palissadeFronton);
				jobj.AddField ("perso", gr.perso);
				jobj.AddField ("taille", t);
				jobj.AddField ("niveau", gr.niveau);
				jobj.AddField ("indice", gr.indice);
				jobj.AddField ("bPareFiletSet", boolToInt(gr.bPareFiletSet));
			}
		}
		if (jGrilles != null) {
			string jsonString = jGrilles.Print(false);
			Debug.Log (jsonString);
			form.AddField ("Grilles", jsonString);
			StartCoroutine (PostData ());
		}
	}
	/// <summary>
	/// Loads the customised grids into scriptAccueil.resultat, where rafficherGrillesPerso later
	/// reads them.
	/// </summary>
	public void openGrilles() {
		urlEnvoyee = url + "openGrilles.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		Debug.Log ("Open GRILLES " + accueil.id_projet);
		StartCoroutine (PostDataGrilles ());
	}
	/// <summary>
	/// Same pattern as saveGrilles for posts with bPersonnalise set, sent in the Poteaux field.
	/// </summary>
	public void savePoteaux() {
		urlEnvoyee = url + "savePoteaux.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		// Cleared so each save sends only the posts currently customised.
		jPoteaux.Clear ();

		poteau[] tabPoteaux = FindObjectsOfType(typeof(poteau)) as poteau[];
		foreach(poteau po in tabPoteaux){
			if (po.bPersonnalise) {
				JSONObject jobj = new JSONObject (JSONObject.Type.ARRAY);
				jPoteaux.Add (jobj);
				jobj.AddField ("palissadeFronton", po.palissadeFronton);
				jobj.AddField ("bDouble", boolToInt(po.bDouble));
				jobj.AddField ("taille", po.taille);
				jobj.AddField ("indice", po.indice);
				jobj.AddField ("bPareBallon", po.bPareBallon);
			}
		}
		if (jPoteaux != null) {
			string jsonString = jPoteaux.Print(false);
			form.AddField ("Poteaux", jsonString);
			StartCoroutine (PostData ());
		}
	}
	/// <summary>
	/// Loads customised posts into scriptAccueil.resultat2, which rafficherPoteauxPerso later uses.
	/// </summary>
	public void openPoteaux() {
		urlEnvoyee = url + "openPoteaux.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		StartCoroutine (PostDataPoteaux ());
	}
	/// <summary>
	/// Walks both palissades, then both frontons, appending every placed accessory to j, and posts
	/// them as one JSON string.
	/// </summary>
	public void saveAccessoires() {
		j.Clear ();
		parcourPalissade (palissadeHaut);
		parcourPalissade (palissadeBas);
		parcourFronton (frontonGauche);
		parcourFronton (frontonDroite);
		// With no accessory placed, nothing is posted at all.
		if (j.Count > 0) {
			urlEnvoyee = url + "saveAccessoires.php";
			form = new WWWForm ();
			form.AddField ("id_projet", accueil.id_projet);
			string jsonString = j.Print(false);
			form.AddField ("Acc", jsonString);
			StartCoroutine (PostData ());
		}
	}
	/// <summary>
	/// Loads the saved accessories; PostDataAccessoires then starts the timed redisplay of
	/// accessories, grids and posts.
	/// </summary>
	public void openAccessoires() {
		urlEnvoyee = url + "openAccessoires.php";
		form = new WWWForm ();
		form.AddField ("id_projet", accueil.id_projet);
		StartCoroutine (PostDataAccessoires ());
	}
	/// <summary>
	/// Entry point for loading an existing project. The project and track requests run
	/// concurrently, and the track reply then chains to the global options.
	/// </summary>
	public void ouvertureProjet(bool bChangeVariante) {
		// Turning the toggle off marks the session as an opened project rather than a new one.
		toggleBNouveau.isOn = false;
		openProjet (bChangeVariante);
		openPiste ();
	}
	/// <summary>
	/// On the first save after creation (bNouveauPasEnregistre true), everything is written into
	/// the current project. Every later save goes through creerVarianteProjet, whose reply performs
	/// the same six saves into the new variant.
	/// </summary>
	public void sauvegardeProjet() {
		if (scriptGlobal.bNouveauPasEnregistre) {
			// Cleared immediately, so any following save creates a variant instead.
			scriptGlobal.bNouveauPasEnregistre = false;
			// Incremented before saveGlobales so the new count is the one posted.
			Global.nbSave++;
			string cartouche = GameObject.Find ("CartoucheCodeProjet").GetComponent<Text> ().text;
			// Regex.Split reads " v." as a pattern in which the dot matches any character. The
			// text before the first match is kept and the dropdown index is appended, e.g. "- Code
			// X du D v.0" becomes "- Code X du D v.2" when the value is 2.
			string[] splitexte = Regex.Split (cartouche, " v.");
			GameObject.Find ("CartoucheCodeProjet").GetComponent<Text> ().text = splitexte [0] + " v." + dropVariantes.value;
			// Each save starts its coroutine synchronously up to the first yield, which captures
			// form and urlEnvoyee, so the next call can safely replace the shared fields.
			savePiste ();
			saveGlobales ();
			saveCouleurs ();
			savePoteaux ();
			saveGrilles ();
			saveAccessoires ();
			afficheAlerte ();
		} else {
			// Existing or already saved projects are never overwritten here; a new variant is
			// created and saved instead.
			creerVarianteProjet ();
		}
	}
	/// <summary>
	/// Shows the overlay and then either the plain save alert or the save-and-quit alert, chosen by
	/// Global.saveAndQuit.
	/// </summary>
	private void afficheAlerte() {
		if (!Global.saveAndQuit) {
			PanneauAlertes.alpha = 1.0f;
			PanneauAlertes.interactable = true;
			PanneauAlertes.blocksRaycasts = true;
			AlerteSave.SetActive (true);
		} else {
			PanneauAlertes.alpha = 1.0f;
			PanneauAlertes.interactable = true;
			PanneauAlertes.blocksRaycasts = true;
			AlerteSaveEtQuit.SetActive (true);
		}
	}
	//DROPDOWN VARIANTES
	public Dropdown dropVariantes;
	/// <summary>
	/// Re-enabled by PostDataVariante once a variant has been created.
	/// </summary>
	public Button btnSauvegarder;
	/// <summary>
	/// Asks the server to create a variant of the base project accueil.id_parent. Unlike
	/// saveProject, the telephone is sent without the international prefix.
	/// </summary>
	public void creerVarianteProjet() {
		urlEnvoyee = url + "creerVariante.php";
		form = new WWWForm ();
		form.AddField ("id_parent", accueil.id_parent);
		form.AddField ("nomU", accueil.nomU);
		form.AddField ("telephone", accueil.telephone);
		form.AddField ("CP", accueil.CodePostal);
		form.AddField ("ville", accueil.ville);
		StartCoroutine (PostDataVariante ());
	}

	/// <summary>
	/// Scans one palissade's construction cells and its seated/standing cells for names containing
	/// "accessoire". Each hit adds to j an entry of name, position and palissade number (0 for
	/// palissadeHaut, 1 for palissadeBas).
	/// </summary>
	private JSONObject parcourPalissade(palissade pal) {
		for (int i = 0; i < pal.tabAccessoiresConstruction.Length - 1; i++) {
			if (pal.tabAccessoiresConstruction [i] != null && pal.tabAccessoiresConstruction [i] != string.Empty && pal.tabAccessoiresConstruction [i].Contains ("accessoire")) {
				int numPal = 0;
				// Identified by reference to the bottom palissade field; any other palissade
				// passed in counts as 0.
				if (pal == palissadeBas) {
					numPal = 1;
				}
				// The accessory size comes from the Global.tailleObjets table, keyed by the cell's
				// name.
				int taille = int.Parse (Global.tailleObjets [pal.tabAccessoiresConstruction [i]].ToString ());
				// An accessory of size 100, 200 or 300 fills 4, 8 or 12 cells. The recorded
				// position is i+1, i+3 or i+5, and the loop jumps past the filled cells. Example:
				// a size-200 accessory found at i=6 gives position 9, and the next cell checked is
				// 14.
				if (taille == 1 * 100) {
					JSONObject jobj = new JSONObject (JSONObject.Type.ARRAY);
					j.Add (jobj);
					jobj.AddField ("nom", pal.tabAccessoiresConstruction [i]);
					jobj.AddField ("position", i + 1);
					jobj.AddField ("palissade", numPal);
					// Combined with the loop's i++, this advances i by exactly 4.
					i += 4 - 1;
				} else if (taille == 2 * 100) {
					JSONObject jobj = new JSONObject (JSONObject.Type.ARRAY);
					j.Add (jobj);
					jobj.AddField ("nom", pal.tabAccessoiresConstruction [i]);
					jobj.AddField ("position", i + 3);
					jobj.AddField ("palissade", numPal);
					// Combined with the loop's i++, this advances i by exactly 8; a size that is
					// not 100, 200 or 300 adds no entry and skips nothing.
					i += 8 - 1;
				} else if (taille == 3 * 100) {
					JSONObject jobj = new JSONObject (JSONObject.Type.ARRAY);
					j.Add (jobj);
					jobj.AddField ("nom", pal.tabAccessoiresConstruction [i]);
					jobj.AddField ("position", i + 5);
					jobj.AddField ("palissade", numPal);
					i += 12 - 1;
				}
			}
		}
		// Seated/standing accessories take one cell each: the raw index is the position, and no
		// cells are skipped.
		for (int i = 0; i < pal.tabAccessoiresAssisDebout.Length - 1; i++) {
			if (pal.tabAccessoiresAssisDebout [i] != null && pal.tabAccessoiresAssisDebout [i] != string.Empty && pal.tabAccessoiresAssisDebout [i].Contains ("accessoire")) {
				int numPal = 0;
				if (pal == palissadeBas) {
					numPal = 1;
				}
				int taille = int.Parse (Global.tailleObjets [pal.tabAccessoiresAssisDebout [i]].ToString ());
				JSONObject jobj = new JSONObject (JSONObject.Type.ARRAY);
				j.Add (jobj);
				jobj.AddField ("nom", pal.tabAccessoiresAssisDebout [i]);
				jobj.AddField ("position", i);
				jobj.AddField ("palissade", numPal);
			}
		}
		// Returns the shared j buffer; saveAccessoires ignores the return value and reads j
		// directly.
		return j;
	}
	/// <summary>
	/// Same single-cell scan over a fronton's bike-accessory cells, numbering the left fronton 2
	/// and the right fronton 3, after the palissades' 0 and 1.
	/// </summary>
	private JSONObject parcourFronton(fronton pal) {
		for (int i = 0; i < pal.tabAccessoiresVelo.Length - 1; i++) {
			if (pal.tabAccessoiresVelo [i] != null && pal.tabAccessoiresVelo [i] != string.Empty && pal.tabAccessoiresVelo [i].Contains ("accessoire")) {
				// Anything other than the frontonDroite reference counts as the left fronton.
				int numPal = 2;
				if (pal == frontonDroite) {
					numPal = 3;
				}
				int taille = int.Parse (Global.tailleObjets [pal.tabAccessoiresVelo [i]].ToString ());
				JSONObject jobj = new JSONObject (JSONObject.Type.ARRAY);
				j.Add (jobj);
				jobj.AddField ("nom", pal.tabAccessoiresVelo [i]);
				jobj.AddField ("position", i);
				jobj.AddField ("palissade", numPal);
			}
		}
		return j;
	}
	/// <summary>
	/// Maps true to 1 and false to 0 for form fields.
	/// </summary>
	private int boolToInt(bool valeur){
		int val = 0;
		if (valeur) {
			val = 1;
		}
		return val;
	}
	/// <summary>
	/// Only the exact string "0" yields false; "", "1", "false" or any other text yields true.
	/// </summary>
	private bool stringToBool(string valeur){
		bool val = true;
		if (valeur == "0") {
			val = false;
		}
		return val;
	}

	/// <summary>
	/// Generic fire-and-forget post whose reply is only logged. form.data and form.headers are read
	/// before the yield, so the request already holds its payload when the caller reuses the shared
	/// form.
	/// </summary>
	IEnumerator PostData() {
		// Reading form.data here, before the first yield, happens synchronously inside
		// StartCoroutine.
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		// The header is added only if WWWForm did not already supply a Content-Type.
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		// WWW sends a POST because a body is given; the yield resumes once the response or an
		// error has arrived.
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (urlEnvoyee);
		Debug.Log (www.text);
	}
	/// <summary>
	/// Handles project creation. The reply is "id///flag///code": it sets the project and parent
	/// ids, displays the code, and passes the flag inverted to accueil.validerInfos.
	/// </summary>
	IEnumerator PostDataNouveau() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (urlEnvoyee);
		Debug.Log (www.text);
		string text = www.text;
		// Regex.Split on "///" of an empty or unexpected reply gives fewer than three parts, which
		// is treated as failure.
		string[] received_data = Regex.Split (text, "///");
		// On failure the lock set by saveProject is released so the user can retry.
		if (received_data.Length < 3) {
			Debug.Log ("ECHEC");
			Global.bBloquerNouveau = false;
			yield break;
		}
		bool bValider = true;
		// Only the exact string "true" in the second field turns validation off; any other value
		// keeps it on.
		if (received_data [1] == "true") {
			bValider = false;
		}
		if (received_data [2] != null) {
			codeProjet = received_data [2];
		}
		// Throws if the first field is not an integer; the lock then stays set because the
		// coroutine stops before reaching any reset.
		accueil.id_projet = int.Parse (received_data [0]);
		// A new project is its own base, so later variants are created under this id.
		accueil.id_parent = accueil.id_projet;
		// Makes the next sauvegardeProjet write directly into this project instead of creating a
		// variant.
		scriptGlobal.bNouveauPasEnregistre = true;
		// majUI(0) writes "- Code <code>" and then appends today's date through majUI(2).
		majUI (0);
		scriptAccueil.validerInfos(bValider);
	}
	/// <summary>
	/// Rebuilds the variant lists of accueil and the dropdown from a reply made of a status field,
	/// then "id---date" items separated by "///".
	/// </summary>
	IEnumerator PostDataChercherVariantes() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (urlEnvoyee);
		Debug.Log (www.text);
		string text = www.text;
		string[] received_data = Regex.Split (text, "///");
		// Both lists are emptied before parsing, so an error reply leaves them empty and the
		// dropdown hidden.
		if (accueil.tabIdVariantes != null) {
			accueil.tabIdVariantes.Clear ();
		}
		if (accueil.tabDatesVariantes != null) {
			accueil.tabDatesVariantes.Clear ();
		}
		// Only a first field of exactly "ERREUR" counts as an error; any other first field is
		// skipped and the items after it are parsed.
		if (received_data [0] == "ERREUR") {
			Debug.Log ("erreur chercher variantes");
		} else {
			// Starts at 1 because index 0 is the status. Items without a "---" separator are
			// ignored.
			for(int i = 1, c = received_data.Length; i<c; i++){
				string[] received_data2 = Regex.Split (received_data[i], "---");
				if (received_data2 != null && received_data2.Length>1) {
					// The base project is inserted at index 0 only when the first item is a valid
					// pair. Example: "S///12---d1///15---d2" gives ids [parent, 12, 15] and dates
					// ["", d1, d2].
					if (i == 1) {
						accueil.tabIdVariantes.Add (accueil.id_parent);
						accueil.tabDatesVariantes.Add (string.Empty);
					}
					accueil.tabIdVariantes.Add (int.Parse (received_data2 [0]));
					accueil.tabDatesVariantes.Add (received_data2 [1]);
				}
			}
		}

		// Index 0 becomes "Version de Base" and index i becomes "Variante i du <date>", so
		// dropdown indices line up with tabIdVariantes.
		List<string> tabSOption = new List<string>();
		for (int i = 0; i < accueil.tabIdVariantes.Count; i++) {
			if (i == 0) {
				tabSOption.Add ("Version de Base");
			} else {
				tabSOption.Add ("Variante " + i + " du " + accueil.tabDatesVariantes [i]);
			}
		}

		dropVariantes.ClearOptions ();
		// Setting value here keeps the dropdown's listeners attached, so any onValueChanged
		// handler runs for the newly selected last entry.
		if (tabSOption.Count > 0) {
			dropVariantes.AddOptions (tabSOption);
			// Selects the newest variant, the last one in the list.
			dropVariantes.value = dropVariantes.options.Count - 1;
			dropVariantes.gameObject.SetActive (true);
		} else {
			dropVariantes.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Handles variant creation. The reply "status///newId" makes newId the current project,
	/// appends it to the dropdown and lists, then saves the whole project into it.
	/// </summary>
	IEnumerator PostDataVariante() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (urlEnvoyee);
		Debug.Log (www.text);
		string text = www.text;
		string[] received_data = Regex.Split (text, "///");
		bool bValider = true;
		// Exactly "ERREUR" in the first field, or a reply with no "///", logs an error and saves
		// nothing.
		if (received_data [0] == "ERREUR") {
			Debug.Log ("erreur création variante");
		} else if (received_data.Length > 1) {
			// Only id_projet changes; id_parent keeps pointing at the base project.
			accueil.id_projet = int.Parse (received_data [1]);
			List<string> tabSOption = new List<string>();
			// Saving is allowed again once the server has returned a variant id.
			btnSauvegarder.interactable = true;
			//rajout de la version de base
			if (dropVariantes.options.Count == 0) {
				tabSOption.Add ("Version de base");
				dropVariantes.AddOptions (tabSOption);
				dropVariantes.gameObject.SetActive (true);
				if (accueil.tabIdVariantes != null) {
					accueil.tabIdVariantes.Clear ();
				}
				if (accueil.tabDatesVariantes != null) {
					accueil.tabDatesVariantes.Clear ();
				}
				accueil.tabIdVariantes.Add (accueil.id_parent);
				accueil.tabDatesVariantes.Add (string.Empty);
			}
			//on continue
			string sDateAjourdhui;
			// The date shown in the dropdown uses day/month/year order.
			DateTime dateAj = DateTime.Now;
			sDateAjourdhui = dateAj.ToString("dd/MM/yyyy");

			// The lists grow in step with the dropdown options, so dropdown index n maps to
			// tabIdVariantes[n].
			accueil.tabIdVariantes.Add (accueil.id_projet);
			accueil.tabDatesVariantes.Add (sDateAjourdhui);
			// Numbered by the option count before adding, e.g. with base and variant 1 present the
			// new label is "Variante 2 créée à l'instant".
			int numVariante = dropVariantes.options.Count;
			tabSOption = new List<string>();
			tabSOption.Add ("Variante " + numVariante + " créée à l'instant");
			dropVariantes.AddOptions (tabSOption);
			// The listeners are detached while the value changes, so selecting the new entry does
			// not trigger variant-change handlers; the original event is restored right after.
			Dropdown.DropdownEvent oldEvent = dropVariantes.onValueChanged;
			dropVariantes.onValueChanged = new Dropdown.DropdownEvent();
			dropVariantes.value = dropVariantes.options.Count - 1; //la dernière fut ajoutée
			dropVariantes.RefreshShownValue();
			dropVariantes.onValueChanged = oldEvent;
			// Same cartouche rewrite as in sauvegardeProjet, now showing the new variant's index.
			string cartouche = GameObject.Find ("CartoucheCodeProjet").GetComponent<Text> ().text;
			string[] splitexte = Regex.Split (cartouche, " v.");
			GameObject.Find ("CartoucheCodeProjet").GetComponent<Text> ().text = splitexte [0] + " v." + dropVariantes.value;
			// Same six saves as a first save, but nbSave is not incremented on this path.
			savePiste ();
			saveGlobales ();
			saveCouleurs ();
			savePoteaux ();
			saveGrilles ();
			saveAccessoires ();

			afficheAlerte ();
		} else {
			Debug.Log ("erreur création variante");
		}
	}
	/// <summary>
	/// Instance reference used for bNouveauPasEnregistre, while the other Global members used here
	/// are static.
	/// </summary>
	public Global scriptGlobal;
	/// <summary>
	/// Compares the server's version text with scriptAccueil.version. An exact match reports up to
	/// date; otherwise builds without "BETA" or "ALPHA" are told to update, and test builds are
	/// labelled as such.
	/// </summary>
	IEnumerator PostVersion() {
		WWW www = new WWW(urlEnvoyee);
		yield return www;
		string tVersion = string.Empty;
		// The comparison is exact, so extra whitespace or a newline in the reply counts as a
		// different version.
		if (scriptAccueil.version == www.text) {
			tVersion = "Vous disposez de la dernière version de l'application : " + scriptAccueil.version;
		} else if(!scriptAccueil.version.Contains("BETA") && !scriptAccueil.version.Contains("ALPHA")){
			tVersion = "Votre version de l'application n'est pas à jour (" + scriptAccueil.version + "). Veuillez contacter Arenalux pour obtenir la dernière version : " + www.text;
		} else {
			tVersion = "Cette version de l'application ets une version de test. (" + scriptAccueil.version + ")";
		}
		texteVersion.text = tVersion;
	}
	/// <summary>
	/// Handles code validation with the reply "parentId---projectId". Any reply without "---" is
	/// logged as a failure and leaves ids and UI unchanged.
	/// </summary>
	IEnumerator PostDataCode(bool bNouveau) {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (www.text + " , " + urlEnvoyee);
		// The first part is the parent (base) id and the second is the project id; this is the
		// reverse of the assignment order below.
		string[] retours = Regex.Split (www.text, "---");

		// Any reply without "---" is treated as a rejected code.
		if (retours.Length > 1) {
			Debug.Log (retours [0]);
			accueil.id_projet = int.Parse (retours [1]);
			accueil.id_parent = int.Parse (retours [0]);
			majUI (0);
			// With bNouveau the app opens without loading data. Otherwise bNouveauPasEnregistre is
			// cleared, so later saves create variants, and the full opening chain loads the
			// project.
			if (bNouveau) {
				scriptAccueil.ouvrirAppli ();
			} else {
				scriptGlobal.bNouveauPasEnregistre = false;
				ouvertureProjet(false);
			}
		} else {
			Debug.Log ("ECHEC");
		}
	}
	/// <summary>
	/// Applies the track reply, 13 "/-/"-separated fields in savePiste order, refreshes the track
	/// controls, and always continues the opening chain.
	/// </summary>
	IEnumerator PostDataPiste() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (www.text);
		string[] received_data = Regex.Split (www.text, "/-/");
		// More than 12 parts, i.e. at least the 13 fields 0 to 12, are required; extra fields are
		// ignored.
		if (received_data.Length > 12) {
			piste.longueurPF = int.Parse (received_data [0]);
			piste.largeurPF = int.Parse (received_data [1]);
			piste.longueurTerrain = int.Parse (received_data [2]);
			piste.largeurTerrain = int.Parse (received_data [3]);
			piste.longueurPFMax = int.Parse (received_data [4]);
			piste.largeurPFMax = int.Parse (received_data [5]);
			piste.nbCouloirs = int.Parse (received_data [6]);
			// The previous lane count is seeded with the loaded value so that no lane change is
			// detected right after loading.
			piste.nbCouloirsPrec = int.Parse (received_data [6]);
			piste.largeurCouloirs = int.Parse (received_data [7]);
			piste.securiteAutourPiste = int.Parse (received_data [8]);
			piste.securiteInterieurPiste = int.Parse (received_data [9]);
			// Booleans come back as "0"/"1" and are decoded by stringToBool.
			piste.PFLibre = stringToBool (received_data [10]);
			piste.QuartOuDemi = stringToBool (received_data [11]);
			Global.bRemplirPiste= stringToBool (received_data[12]);
			majUIPiste ();
		} else {
			Debug.Log ("ECHEC");
		}
		// Called even when the reply fails, so the global options still load and can open the app.
		openGlobales ();
	}
	/// <summary>
	/// Copies the piste values into the track panel. Stored centimetre-style integers are shown
	/// divided by 100, e.g. 2650 appears as 26.5.
	/// </summary>
	private void majUIPiste() {
		GameObject.Find("inputlLongueurPF").GetComponent<InputField>().text = string.Empty + piste.longueurPF / 100.0f;
		GameObject.Find("inputlLargeurPF").GetComponent<InputField>().text = string.Empty + piste.largeurPF / 100.0f;
		GameObject.Find("inputlLongueurTerrain").GetComponent<InputField>().text = string.Empty + piste.longueurTerrain / 100.0f;
		GameObject.Find("inputlLargeurTerrain").GetComponent<InputField>().text = string.Empty + piste.largeurTerrain / 100.0f;
		GameObject.Find("TogglePFFigee").GetComponent<Toggle>().isOn = piste.PFLibre;
		// The quarter-circle toggle is switched on only when set; a false value leaves it as it
		// was.
		if (piste.QuartOuDemi) {
			GameObject.Find("Toggle14cercle").GetComponent<Toggle>().isOn = piste.QuartOuDemi;
		}
		// With zero lanes the athletics toggle is turned off and the lane input is disabled; with
		// lanes it is turned on, but its interactable state is left as it was.
		if (piste.nbCouloirs > 0) {
			GameObject.Find ("TogglePisteAthlé").GetComponent<Toggle> ().isOn = true;
			GameObject.Find("inputNbCouloirs").GetComponent<InputField>().text = string.Empty + piste.nbCouloirs;
		} else {
			GameObject.Find ("TogglePisteAthlé").GetComponent<Toggle> ().isOn = false;
			GameObject.Find("inputNbCouloirs").GetComponent<InputField>().interactable = false;
			GameObject.Find("inputNbCouloirs").GetComponent<InputField>().text = string.Empty + piste.nbCouloirs;
		}
		// Only widths of 70, 80, 90 or 100 select a toggle; any other value leaves the current
		// selection.
		if (piste.largeurCouloirs == 70) {
			GameObject.Find("Toggle70cm").GetComponent<Toggle>().isOn = true;
		} else if (piste.largeurCouloirs == 80) {
			GameObject.Find("Toggle80cm").GetComponent<Toggle>().isOn = true;
		} else if (piste.largeurCouloirs == 90) {
			GameObject.Find("Toggle90cm").GetComponent<Toggle>().isOn = true;
		} else if (piste.largeurCouloirs == 100) {
			GameObject.Find("Toggle100cm").GetComponent<Toggle>().isOn = true;
		}
		GameObject.Find("inputSecuriteInt").GetComponent<InputField>().text = string.Empty + piste.securiteInterieurPiste / 100.0f;
		GameObject.Find("inputSecuriteExt").GetComponent<InputField>().text = string.Empty + piste.securiteAutourPiste / 100.0f;
		// The fill toggle is only ever switched on here, never off.
		if (Global.bRemplirPiste) {
			GameObject.Find("ToggleRemplissagePiste").GetComponent<Toggle>().isOn = true;
		}
	}
	/// <summary>
	/// Applies the project identity reply (city, postal code, phone, name, company flag, variant
	/// count) and, if variants exist, loads the variant list.
	/// </summary>
	IEnumerator PostDataProjet(bool bChangeVariante) {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (www.text);
		// The "/-/" fields are read by position 0 to 5, so at least six are required.
		string[] received_data = Regex.Split (www.text, "/-/");
		if (received_data.Length > 5) {
			accueil.ville = received_data[0];
			accueil.CodePostal = received_data[1];
			// A phone string of 10 or more characters is split into a two-character international
			// prefix and the rest, e.g. "3312345678" gives "33" and 12345678. Shorter strings get
			// the prefix "33" and are parsed whole.
			if(received_data[2].Length >= 10){
				string tel = received_data[2];
				string teli = tel.Substring (0, 2);
				string tele = tel.Substring (2);
				accueil.international = teli;
				accueil.telephone = int.Parse (tele);
			} else {
				accueil.international = "33";
				accueil.telephone = int.Parse (received_data[2]);
			}
			accueil.nomU = received_data [3];
			accueil.bSociete = int.Parse (received_data [4]);
			// Throws if the field is not an integer, which stops the coroutine before majUI(1).
			accueil.nb_variantes = int.Parse (received_data [5]);
			majUI (1);
			// When switching variants the list already exists, so the lookup is skipped.
			if (accueil.nb_variantes > 0 && !bChangeVariante) {
				chercherVariantes ();
			}
		} else {
			Debug.Log ("ECHEC");
		}
	}
	/// <summary>
	/// Applies the global options reply: 38 "/-/" fields, indices 0 to 37 in the same order
	/// saveGlobales posts them. It then updates the toggles and opens the application.
	/// </summary>
	IEnumerator PostDataGlobales() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (www.text);
		string[] received_data = Regex.Split (www.text, "/-/");
		// More than 37 parts, i.e. all 38 fields, are required; on failure the app is not opened
		// from here.
		if (received_data.Length > 37) {
			Global.bVolley = stringToBool(received_data[0]);
			Global.bButBresilienGauche = stringToBool(received_data[1]);
			Global.bButBresilienDroite = stringToBool(received_data[2]);
			Global.largeurButBresilienGauche = int.Parse (received_data[3]);
			Global.largeurButBresilienDroite = int.Parse (received_data[4]);
			Global.angleType = int.Parse (received_data[5]);
			Global.bPareFilet = stringToBool(received_data[6]);
			Global.hauteurCadresDefaut0 = int.Parse (received_data[7]);
			Global.hauteurCadresDefaut1 = int.Parse (received_data[8]);
			Global.hauteurCadresDefaut2 = int.Parse (received_data[9]);
			Global.hauteurCadresDefaut3 = int.Parse (received_data[10]);
			Global.bPanierBasketLateralGauche = stringToBool(received_data[11]);
			Global.bPanierBasketLateralDroite = stringToBool(received_data[12]);
			Global.hauteurPanierBasketLateralGauche = int.Parse (received_data[13]);
			Global.hauteurPanierBasketLateralDroite = int.Parse (received_data[14]);
			Global.typeGrille = int.Parse (received_data[15]);
			Global.butGaucheRemplissageCoteGauche = int.Parse (received_data[16]);
			Global.butGaucheRemplissageCoteDroite = int.Parse (received_data[17]);
			Global.butDroiteRemplissageCoteGauche = int.Parse (received_data[18]);
			Global.butDroiteRemplissageCoteDroite = int.Parse (received_data[19]);
			Global.butGaucheRemplissageHaut = int.Parse (received_data[20]);
			Global.butGaucheRemplissageBas = int.Parse (received_data[21]);
			Global.butDroiteRemplissageHaut = int.Parse (received_data[22]);
			Global.butDroiteRemplissageBas = int.Parse (received_data[23]);
			Global.hauteurPareBallonDefaut0 = int.Parse (received_data[24]);
			Global.hauteurPareBallonDefaut1 = int.Parse (received_data[25]);
			Global.hauteurPareBallonDefaut2 = int.Parse (received_data[26]);
			Global.hauteurPareBallonDefaut3 = int.Parse (received_data[27]);
			Global.bAnglesDansPalissade = stringToBool(received_data[28]);
			Global.hauteurPanierBasketGauche = int.Parse (received_data[29]);
			// A positive height switches the main basket on; a zero height leaves the existing
			// flag untouched rather than clearing it.
			if (Global.hauteurPanierBasketGauche > 0) {
				Global.bPanierBasketGauche = true;
			}
			Global.hauteurPanierBasketDroite = int.Parse (received_data[30]);
			if (Global.hauteurPanierBasketDroite > 0) {
				Global.bPanierBasketDroite = true;
			}
			Global.bPlatine = stringToBool(received_data[31]);
			Global.bEntretoiseVisible = stringToBool(received_data[32]);
			// Restored so that the next first-save increment continues from the saved count.
			Global.nbSave = int.Parse (received_data [33]);
			// Refreshes the " v.<index>" suffix of the cartouche with the dropdown's current
			// value.
			string cartouche = GameObject.Find ("CartoucheCodeProjet").GetComponent<Text> ().text;
			string[] splitexte = Regex.Split (cartouche, " v.");
			GameObject.Find ("CartoucheCodeProjet").GetComponent<Text> ().text = splitexte [0] + " v." + dropVariantes.value;

			Global.bButPanierBasketPrincipalGauche = stringToBool(received_data [34]);
			Global.bButPanierBasketPrincipalDroite = stringToBool(received_data [35]);
			Global.bGrilleHauteButGauche = stringToBool(received_data [36]);
			Global.bGrilleHauteButDroite = stringToBool(received_data [37]);

			// The UI is synced before ouvrirAppli so the application opens with matching controls.
			majUIGlobales();
			scriptAccueil.ouvrirAppli ();
		} else {
			Debug.Log ("ECHEC");
		}
	}
	/// <summary>
	/// Reflects the loaded Global options in the settings toggles by switching one toggle on per
	/// group. Values outside the handled cases leave that group unchanged, except where a final
	/// else picks a default toggle.
	/// </summary>
	private void majUIGlobales() {
		// Entretoise and scellement are only ever switched on here; the opposite state leaves the
		// toggles as they were.
		if (Global.bEntretoiseVisible) {
			GameObject.Find("ToggleEntretoises").GetComponent<Toggle>().isOn = true;
		}
		GameObject.Find("ToggleVolley").GetComponent<Toggle>().isOn = Global.bVolley;
		if (!Global.bPlatine) {
			GameObject.Find("ToggleScellement").GetComponent<Toggle>().isOn = true;
		}
		// Widths 100, 200 and 101 map to dedicated toggles. Any other width falls to a combined
		// basket toggle, chosen by whether the lateral basket height is 0.
		if (Global.bButBresilienGauche) {
			if (Global.largeurButBresilienGauche == 100) {
				GameObject.Find("TogglebbGauche1").GetComponent<Toggle>().isOn = true;
			} else if (Global.largeurButBresilienGauche == 200) {
				GameObject.Find("TogglebbGauche2").GetComponent<Toggle>().isOn = true;
			} else if (Global.largeurButBresilienGauche == 101) {
				GameObject.Find("TogglebbGauche11").GetComponent<Toggle>().isOn = true;
			} else if (Global.hauteurPanierBasketLateralGauche == 0) {
				GameObject.Find("ToggleBasketGaucheComb0").GetComponent<Toggle>().isOn = true;
			} else {
				GameObject.Find("ToggleBasketGaucheComb1").GetComponent<Toggle>().isOn = true;
			}
		} else {
			GameObject.Find("TogglebbGauche0").GetComponent<Toggle>().isOn = true;
		}
		if (Global.bButBresilienDroite) {
			if (Global.largeurButBresilienDroite == 100) {
				GameObject.Find ("TogglebbDroite1").GetComponent<Toggle> ().isOn = true;
			} else if (Global.largeurButBresilienDroite == 200) {
				GameObject.Find ("TogglebbDroite2").GetComponent<Toggle> ().isOn = true;
			} else if (Global.largeurButBresilienDroite == 101) {
				GameObject.Find("TogglebbDroite11").GetComponent<Toggle>().isOn = true;
			} else if (Global.hauteurPanierBasketLateralDroite == 0) {
				GameObject.Find("ToggleBasketDroiteComb0").GetComponent<Toggle>().isOn = true;
			} else {
				GameObject.Find("ToggleBasketDroiteComb1").GetComponent<Toggle>().isOn = true;
			}
		} else {
			GameObject.Find ("TogglebbDroite0").GetComponent<Toggle> ().isOn = true;
		}
		// 0 selects straight corners and 1 rounded; any other value selects the 45 option.
		if (Global.angleType == 0) {
			GameObject.Find("ToggleDroit").GetComponent<Toggle>().isOn = true;
		} else if (Global.angleType == 1) {
			GameObject.Find("ToggleArrondi").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("Toggle45").GetComponent<Toggle>().isOn = true;
		}
		// Frame height 1 or 2 selects the first or second toggle of the row; any other value
		// selects the third.
		if (Global.hauteurCadresDefaut0 == 1) {
			GameObject.Find("ToggleHauteurGrilles00").GetComponent<Toggle>().isOn = true;
		} else if (Global.hauteurCadresDefaut0 == 2) {
			GameObject.Find("ToggleHauteurGrilles01").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleHauteurGrilles02").GetComponent<Toggle>().isOn = true;
		}
		if (Global.hauteurCadresDefaut1 == 1) {
			GameObject.Find("ToggleHauteurGrilles10").GetComponent<Toggle>().isOn = true;
		} else if (Global.hauteurCadresDefaut1 == 2) {
			GameObject.Find("ToggleHauteurGrilles11").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleHauteurGrilles12").GetComponent<Toggle>().isOn = true;
		}
		if (Global.hauteurCadresDefaut2 == 1) {
			GameObject.Find("ToggleHauteurGrilles20").GetComponent<Toggle>().isOn = true;
		} else if (Global.hauteurCadresDefaut2 == 2) {
			GameObject.Find("ToggleHauteurGrilles21").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleHauteurGrilles22").GetComponent<Toggle>().isOn = true;
		}
		if (Global.hauteurCadresDefaut3 == 1) {
			GameObject.Find("ToggleHauteurGrilles30").GetComponent<Toggle>().isOn = true;
		} else if (Global.hauteurCadresDefaut3 == 2) {
			GameObject.Find("ToggleHauteurGrilles31").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleHauteurGrilles32").GetComponent<Toggle>().isOn = true;
		}
		// A side width of 102 skips the lateral basket toggles entirely. Otherwise the basket flag
		// and its height choose among three toggles.
		if (Global.largeurButBresilienGauche != 102) {
			if (Global.bPanierBasketLateralGauche) {
				if (Global.hauteurPanierBasketLateralGauche == 0) {
					GameObject.Find ("ToggleBasketGauche1").GetComponent<Toggle> ().isOn = true;
				} else {
					GameObject.Find ("ToggleBasketGauche2").GetComponent<Toggle> ().isOn = true;
				}
			} else {
				GameObject.Find("ToggleBasketGauche0").GetComponent<Toggle>().isOn = true;
			}
		}

		// The two corner toggles are set opposite to each other from the same flag.
		GameObject.Find("ToggleAngleFronton").GetComponent<Toggle>().isOn = !Global.bAnglesDansPalissade;
		GameObject.Find("ToggleAnglePalissade").GetComponent<Toggle>().isOn = Global.bAnglesDansPalissade;


		if (Global.largeurButBresilienDroite != 102) {
			if (Global.bPanierBasketLateralDroite) {
				if (Global.hauteurPanierBasketLateralDroite == 0) {
					GameObject.Find ("ToggleBasketDroite1").GetComponent<Toggle> ().isOn = true;
				} else {
					GameObject.Find ("ToggleBasketDroite2").GetComponent<Toggle> ().isOn = true;
				}
			} else {
				GameObject.Find ("ToggleBasketDroite0").GetComponent<Toggle> ().isOn = true;
			}
		}

		// Fill type 0, 1 or 2 picks steel, wood or plastic; any other value picks the last option.
		if (Global.typeGrille == 0) {
			GameObject.Find("ToggleRemplissageDefautAcier").GetComponent<Toggle>().isOn = true;
		} else if (Global.typeGrille == 1) {
			GameObject.Find("ToggleRemplissageDefautBois").GetComponent<Toggle>().isOn = true;
		} else if (Global.typeGrille == 2) {
			GameObject.Find("ToggleRemplissageDefautPlastique").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleRemplissageDefautInox").GetComponent<Toggle>().isOn = true;
		}

		// Ball-guard heights 0 and 2 to 6 each map to one toggle; 1 or any other value leaves that
		// row unchanged.
		int temp = Global.hauteurPareBallonDefaut0;
		switch(temp){
		case 0:
			GameObject.Find("ToggleHauteurPB00").GetComponent<Toggle>().isOn = true;
			break;
		case 2:
			GameObject.Find("ToggleHauteurPB00B").GetComponent<Toggle>().isOn = true;
			break;
		case 3:
			GameObject.Find("ToggleHauteurPB01").GetComponent<Toggle>().isOn = true;
			break;
		case 4:
			GameObject.Find("ToggleHauteurPB02").GetComponent<Toggle>().isOn = true;
			break;
		case 5:
			GameObject.Find("ToggleHauteurPB03").GetComponent<Toggle>().isOn = true;
			break;
		case 6:
			GameObject.Find("ToggleHauteurPB04").GetComponent<Toggle>().isOn = true;
			break;
		}
		temp = Global.hauteurPareBallonDefaut1;
		switch(temp){
		case 0:
			GameObject.Find("ToggleHauteurPB10").GetComponent<Toggle>().isOn = true;
			break;
		case 2:
			GameObject.Find("ToggleHauteurPB10B").GetComponent<Toggle>().isOn = true;
			break;
		case 3:
			GameObject.Find("ToggleHauteurPB11").GetComponent<Toggle>().isOn = true;
			break;
		case 4:
			GameObject.Find("ToggleHauteurPB12").GetComponent<Toggle>().isOn = true;
			break;
		case 5:
			GameObject.Find("ToggleHauteurPB13").GetComponent<Toggle>().isOn = true;
			break;
		case 6:
			GameObject.Find("ToggleHauteurPB14").GetComponent<Toggle>().isOn = true;
			break;
		}
		temp = Global.hauteurPareBallonDefaut2;
		switch(temp){
		case 0:
			GameObject.Find("ToggleHauteurPB20").GetComponent<Toggle>().isOn = true;
			break;
		case 2:
			GameObject.Find("ToggleHauteurPB20B").GetComponent<Toggle>().isOn = true;
			break;
		case 3:
			GameObject.Find("ToggleHauteurPB21").GetComponent<Toggle>().isOn = true;
			break;
		case 4:
			GameObject.Find("ToggleHauteurPB22").GetComponent<Toggle>().isOn = true;
			break;
		case 5:
			GameObject.Find("ToggleHauteurPB23").GetComponent<Toggle>().isOn = true;
			break;
		case 6:
			GameObject.Find("ToggleHauteurPB24").GetComponent<Toggle>().isOn = true;
			break;
		}
		temp = Global.hauteurPareBallonDefaut3;
		switch(temp){
		case 0:
			GameObject.Find("ToggleHauteurPB30").GetComponent<Toggle>().isOn = true;
			break;
		case 2:
			GameObject.Find("ToggleHauteurPB30B").GetComponent<Toggle>().isOn = true;
			break;
		case 3:
			GameObject.Find("ToggleHauteurPB31").GetComponent<Toggle>().isOn = true;
			break;
		case 4:
			GameObject.Find("ToggleHauteurPB32").GetComponent<Toggle>().isOn = true;
			break;
		case 5:
			GameObject.Find("ToggleHauteurPB33").GetComponent<Toggle>().isOn = true;
			break;
		case 6:
			GameObject.Find("ToggleHauteurPB34").GetComponent<Toggle>().isOn = true;
			break;
		}
	}
	/// <summary>
	/// Applies the saved colours by selecting each object code in the colour script and changing
	/// its colour. Reply field n goes to object codes 2, 1, 3, 4, 6, 5, 7 in turn.
	/// </summary>
	IEnumerator PostDataCouleurs() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		// An exact "FAIL" reply is rejected; any other text is parsed.
		if (www.text != "FAIL") {
			Debug.Log (www.text);
			string[] received_data = Regex.Split (www.text, "/-/");
			// An empty reply is skipped; a non-empty reply needs seven integer fields, or
			// int.Parse or the index throws.
			if (www.text != string.Empty) {
				// selectionnerObjet must come before each changeCouleur, since the colour is
				// applied to the object currently selected.
				scriptCouleurs.selectionnerObjet (2);
				scriptCouleurs.changeCouleur (int.Parse (received_data [0]));
				scriptCouleurs.selectionnerObjet (1);
				scriptCouleurs.changeCouleur (int.Parse (received_data [1]));
				scriptCouleurs.selectionnerObjet (3);
				scriptCouleurs.changeCouleur (int.Parse (received_data [2]));
				scriptCouleurs.selectionnerObjet (4);
				scriptCouleurs.changeCouleur (int.Parse (received_data [3]));
				scriptCouleurs.selectionnerObjet (6);
				scriptCouleurs.changeCouleur (int.Parse (received_data [4]));
				scriptCouleurs.selectionnerObjet (5);
				scriptCouleurs.changeCouleur (int.Parse (received_data [5]));
				scriptCouleurs.selectionnerObjet (7);
				scriptCouleurs.changeCouleur (int.Parse (received_data [6]));
			}
		} else {
			Debug.Log ("ECHEC");
		}
	}
	/// <summary>
	/// Replaces scriptAccueil.resultat with one six-integer array per grid record. Records end with
	/// "//--//" and fields are separated by "/-/".
	/// </summary>
	IEnumerator PostDataGrilles() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (www.text);
		// "FAIL" leaves the previous resultat list untouched.
		if (www.text != "FAIL") {
			scriptAccueil.resultat.Clear ();
			// A reply such as "a/-/b/-/c/-/d/-/e/-/f//--//" splits into the record plus an empty
			// final piece, which the Length - 1 bound skips.
			string[] received_data1 = Regex.Split (www.text, "//--//");
			for (int i = 0; i < received_data1.Length - 1; i++) {
				string[] received_data = Regex.Split (received_data1[i], "/-/");
				// The six integers stay in reply order; rafficherGrillesPerso in accueil reads
				// them by position.
				int[] temp = new int[6];
				temp[0] = int.Parse (received_data[0]);
				temp[1] = int.Parse (received_data[1]);
				temp[2] = int.Parse (received_data[2]);
				temp[3] = int.Parse (received_data[3]);
				temp[4] = int.Parse (received_data[4]);
				temp[5] = int.Parse (received_data[5]);
				scriptAccueil.resultat.Add(temp);
			}
		} else {
			Debug.Log ("ECHEC");
		}
	}
	/// <summary>
	/// Same record format as PostDataGrilles, with four integers per post, stored in
	/// scriptAccueil.resultat2.
	/// </summary>
	IEnumerator PostDataPoteaux() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (www.text);
		if (www.text != "FAIL") {
			scriptAccueil.resultat2.Clear ();
			string[] received_data1 = Regex.Split (www.text, "//--//");
			for (int i = 0; i < received_data1.Length - 1; i++) {
				string[] received_data = Regex.Split (received_data1[i], "/-/");
				int[] temp = new int[4];
				temp[0] = int.Parse (received_data[0]);
				temp[1] = int.Parse (received_data[1]);
				temp[2] = int.Parse (received_data[2]);
				temp[3] = int.Parse (received_data[3]);
				scriptAccueil.resultat2.Add(temp);
			}
		} else {
			Debug.Log ("ECHEC");
		}
	}
	/// <summary>
	/// Same record format, with three strings per accessory kept unparsed in
	/// scriptAccueil.resultat3, then starts the staged redisplay.
	/// </summary>
	IEnumerator PostDataAccessoires() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log (www.text);
		// On "FAIL" the previous resultat3 is left as it was, but the redisplay below still runs.
		if (www.text != "FAIL") {
			string[] received_data1 = Regex.Split (www.text, "//--//");
			scriptAccueil.resultat3.Clear ();
			for (int i = 0; i < received_data1.Length - 1; i++) {
				string[] received_data = Regex.Split (received_data1[i], "/-/");
				string[] temp = new string[3];
				temp[0] = received_data[0];
				temp[1] = received_data[1];
				temp[2] = received_data[2];
				scriptAccueil.resultat3.Add(temp);
			}
		} else {
			Debug.Log ("ECHEC");
		}
		// Runs whether or not parsing succeeded.
		StartCoroutine (attendreEtLancer ());
	}
	/// <summary>
	/// First stage of the loading display: after one second the wait bar moves to 0.8 and
	/// accessories are redrawn while Global.bRechargeUI is true.
	/// </summary>
	IEnumerator attendreEtLancer() {
		// The delay is a fixed one second of scaled time and does not wait for any request.
		yield return new WaitForSeconds(1.0f);
		scrollWait.size = 0.8f;
		// Set only while accessories are redisplayed and cleared in the next stage, so other
		// scripts can tell a reload from user edits.
		Global.bRechargeUI = true;
		scriptAccueil.rafficherAccessoiresPalissade ();
		StartCoroutine (attendreEtLancerPerso());
	}
	/// <summary>
	/// Second stage: one second later the bar is full, the reload flag is cleared, and custom grids
	/// then posts are redrawn.
	/// </summary>
	IEnumerator attendreEtLancerPerso() {
		yield return new WaitForSeconds(1.0f);
		scrollWait.size = 1.0f;
		Global.bRechargeUI = false;
		scriptAccueil.rafficherGrillesPerso ();
		scriptAccueil.rafficherPoteauxPerso ();
	}
	/// <summary>
	/// Updates the header texts. 0 writes "- Code &lt;codeProjet&gt;" and then appends today's date
	/// through case 2; 1 writes "name - city - postal code"; 2 appends " du dd/MM/yyyy" to the code
	/// text.
	/// </summary>
	public void majUI(int laquelle) {
		// Case 2 appends rather than replaces, so calling it on its own twice adds the date twice.
		if (laquelle == 0) {
			GameObject.Find ("CartoucheCodeProjet").GetComponent<Text> ().text = "- Code " + codeProjet;
			majUI (2);
		} else if (laquelle == 1){
			// Null parts are left out, e.g. a null nomU with city C and code P gives "C - P";
			// empty strings still add their " - ".
			string villeCP = string.Empty;
			if (accueil.nomU != null) {
				villeCP = villeCP + accueil.nomU + " - ";
			}
			if (accueil.ville != null) {
				villeCP = villeCP + accueil.ville + " - ";
			}
			if (accueil.CodePostal != null) {
				villeCP = villeCP + accueil.CodePostal;
			}
			GameObject.Find ("CartoucheVilleCP").GetComponent<Text> ().text = "- " + villeCP;
			GameObject.Find ("HeaderCPVille").GetComponent<Text> ().text = villeCP;
		} else if (laquelle == 2) {
			// The date is today's local date, not a date read from the server.
			string sDateAjourdhui;
			DateTime dateAj = DateTime.Now;
			sDateAjourdhui = dateAj.ToString("dd/MM/yyyy");
			GameObject.Find ("CartoucheCodeProjet").GetComponent<Text> ().text += " du " + sDateAjourdhui;
		}
	}

	/// <summary>
	/// Sends the screenshot address and identity to the email script when the stored email is
	/// non-empty and contains "@"; otherwise the error panel is shown at once.
	/// </summary>
	public void sendEmail() {
		// Only checks for a non-empty value containing "@"; no other format check is made.
		if (email != string.Empty && email.Contains ("@")) {
			urlEnvoyee = url + "sendEmail.php";
			form = new WWWForm ();
			form.AddField ("email", inputScreenEmail.text);
			form.AddField ("imgURL", lastScreenshotURL);
			form.AddField ("Ville", accueil.ville);
			form.AddField ("nom", accueil.nomU);
			form.AddField ("bSociete", accueil.bSociete);
			paneauMercidePatienter.SetActive (true);
			StartCoroutine (PostDataEmail ());
		} else {
			panelMailERROR.SetActive (true);
		}
	}
	/// <summary>
	/// Hides the waiting panel when the reply arrives, then shows the error panel if "ERROR"
	/// appears anywhere in the reply and the success panel otherwise.
	/// </summary>
	IEnumerator PostDataEmail() {
		byte[] rawData = form.data;
		Dictionary<string, string> headers = form.headers;
		if( !headers.ContainsKey("Content-Type") ) { headers.Add("Content-Type", "application/x-www-form-urlencoded"); }
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		paneauMercidePatienter.SetActive (false);
		Debug.Log (urlEnvoyee);
		Debug.Log (www.text);
		string text = www.text;
		// The check is a case-sensitive substring test, so an empty reply counts as success.
		if (text.Contains ("ERROR")) {
			panelMailERROR.SetActive (true);
		} else {
			panelMailOK.SetActive (true);
		}
	}
	/// <summary>
	/// Stores the typed address for the check in sendEmail.
	/// </summary>
	public void majEmail(string emailInput) {
		email = emailInput;
	}
}
