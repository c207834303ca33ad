// Stand-in for Unity's scene 0 of FreeSport-3D: built in code, it holds the objects the scripts
// find by name (GameObject.Find) and the objects and components they reach through public fields,
// wired as the scene would wire them. Plain UI elements come from the tables below.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Every object is created inside Construire, in an order where anything fetched by name already
/// exists when it is fetched.
/// </summary>
public static class Scene0
{
	// réglages que la scène porte
	public const string VersionApplication = "3.0";

	/// <summary>
	/// Each entry is "Name" or "Name=text", and the prefix picks the canvas. For example,
	/// "ValueLongueur=24 m" becomes a Text named ValueLongueur showing "24 m" under CanvasPanneaux.
	/// </summary>
	static readonly string[] textes =
	{
		"CartoucheCodeProjet", "CartoucheVilleCP", "CartoucheLongueurTerrain", "CartoucheLargeurTerrain",
		"CartoucheLongueurPF", "CartoucheLargeurPF", "HeaderCPVille", "ValueLongueur=24 m", "ValueLargeur=15 m",
		"ValueLongueurPF=30.8 m", "ValueLargeurPF=21.8 m", "TexteCouleurChoisie"
	};

	/// <summary>
	/// Same "Name=text" form, made into InputFields under CanvasPanneaux that start with these
	/// texts.
	/// </summary>
	static readonly string[] saisiesPiste =
	{
		"inputlLongueurPF=30.8", "inputlLargeurPF=21.8", "inputlLongueurTerrain=24", "inputlLargeurTerrain=15",
		"inputNbCouloirs=2", "inputSecuriteInt=1", "inputSecuriteExt=1"
	};

	// groupes de boutons exclusifs : le premier nom marqué '*' est coché
	static readonly string[][] groupes =
	{
		new[] { "PanelAngle", "ToggleDroit", "ToggleArrondi", "Toggle45*" },
		new[] { "PanelButBrGauche", "TogglebbGauche0*", "TogglebbGauche1", "TogglebbGauche2", "TogglebbGauche11" },
		new[] { "PanelButBrDroite", "TogglebbDroite0*", "TogglebbDroite1", "TogglebbDroite2", "TogglebbDroite11" },
		new[] { "PanelBasketGauche", "ToggleBasketGauche0*", "ToggleBasketGauche1", "ToggleBasketGauche2", "ToggleBasketGaucheComb0", "ToggleBasketGaucheComb1" },
		new[] { "PanelBasketDroite", "ToggleBasketDroite0*", "ToggleBasketDroite1", "ToggleBasketDroite2", "ToggleBasketDroiteComb0", "ToggleBasketDroiteComb1" },
		new[] { "PanelHauteurGrilles0", "ToggleHauteurGrilles00*", "ToggleHauteurGrilles01", "ToggleHauteurGrilles02" },
		new[] { "PanelHauteurGrilles1", "ToggleHauteurGrilles10*", "ToggleHauteurGrilles11", "ToggleHauteurGrilles12" },
		new[] { "PanelHauteurGrilles2", "ToggleHauteurGrilles20", "ToggleHauteurGrilles21*", "ToggleHauteurGrilles22" },
		new[] { "PanelHauteurGrilles3", "ToggleHauteurGrilles30", "ToggleHauteurGrilles31*", "ToggleHauteurGrilles32" },
		new[] { "PanelHauteurPB0", "ToggleHauteurPB00*", "ToggleHauteurPB00B", "ToggleHauteurPB01", "ToggleHauteurPB02", "ToggleHauteurPB03", "ToggleHauteurPB04" },
		new[] { "PanelHauteurPB1", "ToggleHauteurPB10*", "ToggleHauteurPB10B", "ToggleHauteurPB11", "ToggleHauteurPB12", "ToggleHauteurPB13", "ToggleHauteurPB14" },
		new[] { "PanelHauteurPB2", "ToggleHauteurPB20*", "ToggleHauteurPB20B", "ToggleHauteurPB21", "ToggleHauteurPB22", "ToggleHauteurPB23", "ToggleHauteurPB24" },
		new[] { "PanelHauteurPB3", "ToggleHauteurPB30*", "ToggleHauteurPB30B", "ToggleHauteurPB31", "ToggleHauteurPB32", "ToggleHauteurPB33", "ToggleHauteurPB34" },
		new[] { "PanelRemplissage", "ToggleRemplissageDefautAcier*", "ToggleRemplissageDefautBois", "ToggleRemplissageDefautPlastique", "ToggleRemplissageDefautInox" },
		new[] { "PanelGrillePersoType", "ToggleGrillePersoAcier*", "ToggleGrillePersoBois", "ToggleGrillePersoPlastique", "ToggleGrillePersoInox" },
		new[] { "PanelGrillePersoHauteur", "ToggleGrillePerso1m*", "ToggleGrillePerso2m", "ToggleGrillePerso3m" },
		new[] { "PanelCouloirs", "Toggle70cm*", "Toggle80cm", "Toggle90cm", "Toggle100cm" },
		new[] { "PanelAngles", "ToggleAnglePalissade*", "ToggleAngleFronton" },
	};

	/// <summary>
	/// Toggles with no group; a trailing '*' starts them on, so ToggleVolley and TogglePisteAthlé
	/// start checked.
	/// </summary>
	static readonly string[] bascules =
	{
		"ToggleVolley*", "ToggleEntretoises", "ToggleScellement", "TogglePFFigee", "Toggle14cercle", "TogglePisteAthlé*",
		"ToggleRemplissagePiste", "TogglePoteauDouble", "ToggleBNouveau", "ToggleAfficherPalissadesSeules", "ToggleAfficherFrontonsSeuls"
	};

	// panneaux animés (notifierAnimPanneaux et leur EMSimpleMotion)
	static readonly string[] panneaux = { "PanelE11", "PanelE12", "PanelE13", "PanelE21", "PanelE31", "PanelE33", "PanelE41", "PanelE51", "PanelE61", "PanelE71" };

	// alertes de "PanelAlertes", dans l'ordre où les scripts les lisent (accessoires.cs : enfant 6)
	static readonly string[] alertes =
	{
		"AlerteSave", "AlerteSaveEtQuit", "AlerteGrilleEditable", "AlertePoteauEditable", "AlerteGrilleTropGrande",
		"AlerteAdmin", "AlerteAccessoire", "PanelDevisCree", "PanelNumDevis", "AlerteScreen", "AlerteScreenWebPlayer",
		"PanelMailOK", "PanelMailERROR", "PanneauMerciDePatienter", "PanneauWait"
	};

	static GameObject Objet(string nom, GameObject parent, bool actif = true)
	{
		GameObject go = new GameObject(nom);
		// Parenting passes worldPositionStays false, so local values are kept.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		// An object made inactive here stays so until a script activates it.
		if (!actif) go.SetActive(false);
		return go;
	}

	static Text Texte(string spec, GameObject parent)
	{
		// Only the part after the first '=' becomes the text; without '=' the Text keeps its
		// default.
		string[] p = spec.Split('=');
		Text t = Objet(p[0], parent).AddComponent<Text>();
		if (p.Length > 1) t.text = p[1];
		return t;
	}

	static InputField Saisie(string spec, GameObject parent)
	{
		string[] p = spec.Split('=');
		InputField f = Objet(p[0], parent).AddComponent<InputField>();
		if (p.Length > 1) f.text = p[1];
		return f;
	}

	static Toggle Bascule(string spec, GameObject parent, ToggleGroup groupe)
	{
		// The '*' is stripped from the name and only decides isOn; each toggle also gets a child
		// Text named Label.
		Toggle t = Objet(spec.TrimEnd('*'), parent).AddComponent<Toggle>();
		Texte("Label", t.gameObject);
		t.group = groupe;
		t.isOn = spec.EndsWith("*");
		return t;
	}

	/// <summary>
	/// Uses GameObject.Find, so a missing name throws NullReferenceException. Every name passed
	/// here belongs to an object created earlier, active and under active parents.
	/// </summary>
	static T Trouver<T>(string nom) { return GameObject.Find(nom).GetComponent<T>(); }

	// les objets d'un panneau de piste : enfants par largeur de couloir, animation "AnimPiste"
	static GameObject ModelePiste(string nom, GameObject parent, string prefixe)
	{
		// Created inactive, with an Animation holding an empty clip named AnimPiste.
		GameObject go = Objet(nom, parent, false);
		go.AddComponent<Animation>().AddClip(new AnimationClip(), "AnimPiste");
		if (prefixe != null)
		{
			// One child per lane width, and only the 70 cm one starts active, matching Toggle70cm
			// as the checked toggle of PanelCouloirs. With no prefix (RondBandes, PisteBandes) the
			// model has no children.
			foreach (int largeur in new[] { 70, 80, 90, 100 }) Objet(prefixe + largeur + "cm", go, largeur == 70);
		}
		return go;
	}

	public static void Construire(string url)
	{
		// Layer numbers are registered before any object is built. Building is enclosed between
		// DebutChargement and FinChargement.
		Moteur.Couches["Palissades"] = 8;
		Moteur.Couches["Frontons"] = 9;
		Moteur.DebutChargement();

		// caméras
		GameObject goCamera = Objet("MainCamera", null);
		goCamera.tag = "MainCamera";
		Camera camera = goCamera.AddComponent<Camera>();
		camera.backgroundColor = new Color(0.451f, 0.686f, 0.835f);
		UltimateOrbitCamera orbite = goCamera.AddComponent<UltimateOrbitCamera>();
		takeScreenshot capture = goCamera.AddComponent<takeScreenshot>();
		GameObject cameraUI = Objet("CameraUI", null);
		cameraUI.AddComponent<Camera>();
		GameObject cameraOculus = Objet("CameraOculus", null, false);
		GameObject cible = Objet("CibleCamera", null);

		// canevas
		GameObject header = Objet("CanvasHeader", null);
		GameObject footer = Objet("CanvasFooter", null);
		GameObject panneauxUI = Objet("CanvasPanneaux", null);
		GameObject cartouche = Objet("CanvasCartouche", null);
		foreach (GameObject c in new[] { header, footer, panneauxUI, cartouche })
		{
			c.AddComponent<Canvas>();
			c.AddComponent<CanvasGroup>();
		}
		// The cartouche canvas starts fully transparent. The screenshot script receives its
		// CanvasGroup and the photo script its Canvas.
		cartouche.GetComponent<CanvasGroup>().alpha = 0;
		// Cartouche names go to CanvasCartouche, Header names to CanvasHeader and the rest to
		// CanvasPanneaux.
		foreach (string t in textes) Texte(t, t.StartsWith("Cartouche") ? cartouche : t.StartsWith("Header") ? header : panneauxUI);
		foreach (string s in saisiesPiste) Saisie(s, panneauxUI);
		foreach (string[] g in groupes)
		{
			// g[0] is the panel carrying the ToggleGroup, and the loop from 1 makes its toggles.
			// For example, PanelAngle holds ToggleDroit, ToggleArrondi and Toggle45, with Toggle45
			// on.
			GameObject panel = Objet(g[0], panneauxUI);
			ToggleGroup groupe = panel.AddComponent<ToggleGroup>();
			for (int i = 1; i < g.Length; i++) Bascule(g[i], panel, groupe);
		}
		foreach (string b in bascules) Bascule(b, panneauxUI, null);
		foreach (string p in panneaux)
		{
			GameObject panel = Objet(p, panneauxUI);
			panel.AddComponent<EMSimpleMotion>();
			panel.AddComponent<notifierAnimPanneaux>();
		}
		// These two panels carry only a CanvasGroup.
		Objet("PanelE31-1", panneauxUI).AddComponent<CanvasGroup>();
		Objet("PanelE31-2", panneauxUI).AddComponent<CanvasGroup>();
		GameObject menu = Objet("MenuDeroulant", panneauxUI);
		menu.AddComponent<CanvasGroup>();
		// The menu's Animation holds both the opening clip and the reverse clip, both empty.
		Animation animMenu = menu.AddComponent<Animation>();
		animMenu.AddClip(new AnimationClip(), "AnimMenusDeroulants");
		animMenu.AddClip(new AnimationClip(), "AnimMenusDeroulantsReverse");
		menu.AddComponent<OpenCloseMenus>();
		// Starts inactive; its caption is the Text of a child named Label.
		Dropdown variantes = Objet("DropdownVariantes", header, false).AddComponent<Dropdown>();
		variantes.captionText = Texte("Label", variantes.gameObject);
		Button btnSauvegarder = Objet("BtnSauvegarder", header).AddComponent<Button>();
		// Starts inactive; savePHP receives it as btnRenvoiCode.
		GameObject btnRenvoiCode = Objet("BoutonRenvoiCode", header, false);
		// Found again by name for the screenshot script further down, so these names must stay as
		// they are.
		Objet("BoutonFull", header);
		Objet("BoutonScreen", header);

		// couleurs : 12 boutons (fond, couleur), le rappel de la couleur choisie
		GameObject panneauCouleurs = Objet("PanelToggleCouleurs", panneauxUI);
		ToggleGroup groupeCouleurs = panneauCouleurs.AddComponent<ToggleGroup>();
		// Twelve toggles share one group. Each has a CanvasGroup and two Image children: Fond at
		// index 0 and Couleur at index 1.
		for (int i = 0; i < 12; i++)
		{
			Toggle t = Objet("ToggleCouleur" + i, panneauCouleurs).AddComponent<Toggle>();
			t.gameObject.AddComponent<CanvasGroup>();
			Objet("Fond", t.gameObject).AddComponent<Image>();
			Objet("Couleur", t.gameObject).AddComponent<Image>();
			t.group = groupeCouleurs;
		}
		GameObject rappel = Objet("ImageRappelCouleur", panneauxUI);
		// The reminder's children in order: Cadre, Fond, Couleur.
		foreach (string n in new[] { "Cadre", "Fond", "Couleur" }) Objet(n, rappel).AddComponent<Image>();

		// accueil
		GameObject goAccueil = Objet("PanneauAccueil", null);
		Texte("TexteVersion", goAccueil);
		// Only the international prefix field starts filled, with 33.
		foreach (string s in new[] { "InputTelephone", "InputCP", "InputVille", "InputNom", "InputRappelTelephoneInternational=33", "InputRappelTel", "InputRappelCP" }) Saisie(s, goAccueil);
		Toggle societe = Bascule("ToggleSociete", goAccueil, null);
		// InputCode carries no InputField; its child TextCode holds the text.
		Texte("TextCode", Objet("InputCode", goAccueil));

		// alertes
		GameObject canvasAlertes = Objet("CanvasAlertes", null);
		GameObject panelAlertes = Objet("PanelAlertes", canvasAlertes);
		// Alerts start hidden: transparent, not interactive and not blocking raycasts. Scripts
		// receive this CanvasGroup to show them.
		CanvasGroup groupeAlertes = panelAlertes.AddComponent<CanvasGroup>();
		groupeAlertes.alpha = 0;
		groupeAlertes.interactable = false;
		groupeAlertes.blocksRaycasts = false;
		Dictionary<string, GameObject> alerte = new Dictionary<string, GameObject>();
		// Creation order sets the child indexes under PanelAlertes, so AlerteAccessoire is child
		// 6. Every alert starts inactive and is kept by name for the wiring below.
		foreach (string a in alertes) alerte[a] = Objet(a, panelAlertes, false);
		Text textNumDevis = Texte("TextNumDevis", alerte["PanelNumDevis"]);
		InputField inputNumDevis = Saisie("InputNumDevis", alerte["PanelNumDevis"]);
		InputField inputEmail = Saisie("InputScreenEmail", alerte["AlerteScreenWebPlayer"]);
		// The waiting panel holds the Scrollbar that savePHP receives as scrollWait.
		Scrollbar scrollWait = Objet("ScrollWait", alerte["PanneauMerciDePatienter"]).AddComponent<Scrollbar>();

		// piste, plate-forme et terrain
		GameObject goPiste = Objet("Piste", null);
		piste scriptPiste = goPiste.AddComponent<piste>();
		// The four corner models use the objet_rond_ prefix, the four straight ones objet_piste_,
		// and the two band models none.
		scriptPiste.PisteNO = ModelePiste("PisteNO", goPiste, "objet_rond_");
		scriptPiste.PisteNE = ModelePiste("PisteNE", goPiste, "objet_rond_");
		scriptPiste.PisteSE = ModelePiste("PisteSE", goPiste, "objet_rond_");
		scriptPiste.PisteSO = ModelePiste("PisteSO", goPiste, "objet_rond_");
		scriptPiste.PisteHAUT = ModelePiste("PisteHAUT", goPiste, "objet_piste_");
		scriptPiste.PisteBAS = ModelePiste("PisteBAS", goPiste, "objet_piste_");
		scriptPiste.PisteDROITE = ModelePiste("PisteDROITE", goPiste, "objet_piste_");
		scriptPiste.PisteGAUCHE = ModelePiste("PisteGAUCHE", goPiste, "objet_piste_");
		scriptPiste.RondBandes = ModelePiste("RondBandes", goPiste, null);
		scriptPiste.PisteBandes = ModelePiste("PisteBandes", goPiste, null);
		scriptPiste.ConteneurPiste = Objet("ConteneurPiste", goPiste);
		scriptPiste.ConteneurLigne = Objet("ConteneurLigne", goPiste);
		// PlateForme and Terrain are roots, not children of Piste.
		scriptPiste.PlateForme = Objet("PlateForme", null);
		scriptPiste.Terrain = Objet("Terrain", null);
		GameObject terrain0 = Objet("Terrain0", null);
		foreach (string n in new[] { "CoteGauche", "Centre", "CoteDroit" }) Objet(n, terrain0);
		GameObject cercle = Objet("CercleCentreTerrain", null);
		foreach (string n in new[] { "CercleBlanc", "CercleCouleur", "LigneMediane" }) Objet(n, cercle, false);
		// Of the three circle children, only LigneMediane at index 2 ends up active.
		cercle.transform.GetChild(2).gameObject.SetActive(true);

		// capteurs d'accessoires des palissades : enfant 0 et 1 = une ligne chacun
		Dictionary<string, GameObject> capteurs = new Dictionary<string, GameObject>();
		// Each row gives a size, then the names of child 0 and child 1. For 1m, 2m and 3m child 0
		// is Bas; for AssisDebout and Poubelle it is Haut. So ConteneurCapteurs1m holds
		// Capteurs1mBas, then Capteurs1mHaut, and every container starts inactive.
		foreach (string[] c in new[] { new[] { "1m", "Bas", "Haut" }, new[] { "2m", "Bas", "Haut" }, new[] { "3m", "Bas", "Haut" }, new[] { "AssisDebout", "Haut", "Bas" }, new[] { "Poubelle", "Haut", "Bas" } })
		{
			GameObject conteneur = Objet("ConteneurCapteurs" + c[0], null, false);
			Objet("Capteurs" + c[0] + c[1], conteneur);
			Objet("Capteurs" + c[0] + c[2], conteneur);
			capteurs[c[0]] = conteneur;
		}

		// palissades et frontons
		GameObject goHaut = Objet("PalissadeHaut", null), goBas = Objet("palissadeBas", null);
		GameObject goGauche = Objet("FrontonGauche", null), goDroite = Objet("FrontonDroite", null);
		palissade haut = goHaut.AddComponent<palissade>(), bas = goBas.AddComponent<palissade>();
		fronton gauche = goGauche.AddComponent<fronton>(), droite = goDroite.AddComponent<fronton>();
		majUIcouleurs couleurs = Objet("MajUICouleurs", null).AddComponent<majUIcouleurs>();
		// Both palissades get identical references, including palissadeBas pointing to the lower
		// one even on itself.
		foreach (palissade p in new[] { haut, bas })
		{
			p.scriptPiste = scriptPiste;
			p.frontonRef = droite;
			p.frontonRefGauche = gauche;
			p.palissadeBas = bas;
			p.matGrille = Moteur.Materiau("grilles");
			p.matGrilleHautBut = Moteur.Materiau("grillesHautBut");
			p.matInox = Moteur.Materiau("inox");
			p.scriptCouleur = couleurs;
			p.ConteneurCapteurs1m = capteurs["1m"];
			p.ConteneurCapteurs2m = capteurs["2m"];
			p.ConteneurCapteurs3m = capteurs["3m"];
			p.ConteneurCapteursAssisDebout = capteurs["AssisDebout"];
			p.ConteneurCapteursPoubelle = capteurs["Poubelle"];
			// These toggles come from the groups built above, so the group loop must run before
			// this.
			p.toggleButBrGauche0 = Trouver<Toggle>("TogglebbGauche0");
			p.toggleButBrDroite0 = Trouver<Toggle>("TogglebbDroite0");
			p.toggleHauteurPanierBasketButBrGauche0 = Trouver<Toggle>("ToggleBasketGauche0");
			p.toggleHauteurPanierBasketButBrDroite0 = Trouver<Toggle>("ToggleBasketDroite0");
		}
		// les boutons "sans panier" des paniers latéraux : PalissadeHaut refait les deux lignes
		Trouver<Toggle>("ToggleBasketGauche0").onValueChanged.AddListener(haut.razBPanierBasketLateralGauche);
		Trouver<Toggle>("ToggleBasketDroite0").onValueChanged.AddListener(haut.razBPanierBasketLateralDroite);
		foreach (fronton f in new[] { gauche, droite })
		{
			// Each fronton gets its own poubelle and velo sensor containers, named after its side.
			// Each also gets a net under SupportFiletVolleyGauche or SupportFiletVolleyDroite.
			string cote = f == gauche ? "Gauche" : "Droite";
			f.palissadeRef = goHaut;
			f.palissadeRefBas = goBas;
			f.frontonGauche = goGauche;
			f.frontonDroite = goDroite;
			f.cercleCentreTerrain = cercle;
			f.Terrain0 = terrain0;
			f.scriptCouleurs = couleurs;
			f.ConteneurCapteursPoubelle = Objet("ConteneurCapteursPoubelle" + cote, null);
			f.ConteneurCapteursVelo = Objet("ConteneurCapteursVelo" + cote, null);
			GameObject support = Objet("SupportFiletVolley" + cote, null);
			// Both nets are named FiletVolley, so a path must go through the support object to
			// pick one.
			f.FiletVolley = Objet("FiletVolley", support);
			f.FiletVolley.AddComponent<MeshRenderer>().sharedMaterial = Moteur.Materiau("filet");
		}
		// majUIcouleurs is created before the palissades and frontons receive it, but its own
		// fields are filled only here.
		couleurs.panneauToggleCouleurs = panneauCouleurs;
		couleurs.matPoteaux = Moteur.Materiau("poteaux");
		couleurs.matEntretoises = Moteur.Materiau("entretoises");
		couleurs.matGrilles = Moteur.Materiau("grilles");
		couleurs.matGrillesHautBut = Moteur.Materiau("grillesHautBut");
		couleurs.materiauPiste = Moteur.Materiau("piste");
		couleurs.materiauTerrain = Moteur.Materiau("terrain");
		couleurs.materiauRaquette = Moteur.Materiau("raquette");
		couleurs.materiauPF = Moteur.Materiau("plateForme");
		couleurs.materiauBois = Moteur.Materiau("bois");
		couleurs.materiauPlastique = Moteur.Materiau("plastique");
		couleurs.imageRappelCouleur = rappel;
		couleurs.frontonGauche = gauche;
		couleurs.UITextCouleurchoisie = Trouver<Text>("TexteCouleurChoisie");

		// Global
		Global global = Objet("Global", null).AddComponent<Global>();
		global.dropVariantes = variantes;
		// The listener ignores the selected index and calls chargerVariante.
		variantes.onValueChanged.AddListener(v => global.chargerVariante());
		global.cameraMain = camera;
		Texture[] cartes = new Texture[8];
		// Eight 1×1 textures fill map0 to map7.
		for (int i = 0; i < 8; i++) cartes[i] = new Texture2D(1, 1);
		global.map0 = cartes[0]; global.map1 = cartes[1]; global.map2 = cartes[2]; global.map3 = cartes[3];
		global.map4 = cartes[4]; global.map5 = cartes[5]; global.map6 = cartes[6]; global.map7 = cartes[7];
		global.alerteGrilleEditable = alerte["AlerteGrilleEditable"];
		global.alertePoteauEditable = alerte["AlertePoteauEditable"];
		global.alerteGrilleTropGrande = alerte["AlerteGrilleTropGrande"];
		global.palissadeHaut = haut;
		global.palissadeBas = bas;
		global.frontonGauche = gauche;
		global.frontonDroite = droite;
		global.cameraUI = cameraUI;
		global.cameraOculus = cameraOculus;
		global.matEntretoises = Moteur.Materiau("entretoises");
		global.matEntretoisesCacheVis = Moteur.Materiau("entretoisesCacheVis");
		// PanelDimensions and PanelMasquage are created only here, as CanvasGroups for Global.
		global.canvasGroupAfficherDim = Objet("PanelDimensions", panneauxUI).AddComponent<CanvasGroup>();
		global.canvasGroupAfficherMasquage = Objet("PanelMasquage", panneauxUI).AddComponent<CanvasGroup>();
		global.ToggleAfficherPalissadesSeules = Trouver<Toggle>("ToggleAfficherPalissadesSeules");
		global.ToggleAfficherFrontonsSeuls = Trouver<Toggle>("ToggleAfficherFrontonsSeuls");
		global.ToggleButBrGauche0 = Trouver<Toggle>("TogglebbGauche0");
		global.ToggleButBrDroite0 = Trouver<Toggle>("TogglebbDroite0");
		global.canvaFooter = footer.GetComponent<CanvasGroup>();
		global.canvaPanneaux = panneauxUI.GetComponent<CanvasGroup>();
		global.btnSauvegarder = btnSauvegarder;

		// accueil et sauvegarde
		accueil scriptAccueil = Objet("Accueil", null).AddComponent<accueil>();
		// accueil and savePHP point at each other. savePHP also gets Global, and Global gets
		// savePHP at the end of this block, so all these links exist before FinChargement.
		savePHP php = Objet("SavePHP", null).AddComponent<savePHP>();
		scriptAccueil.version = VersionApplication;
		scriptAccueil.scriptPHP = php;
		scriptAccueil.scriptPiste = scriptPiste;
		scriptAccueil.palissadeHaut = haut;
		scriptAccueil.palissadeBas = bas;
		scriptAccueil.frontonGauche = gauche;
		scriptAccueil.frontonDroite = droite;
		scriptAccueil.panneauAccueil = goAccueil;
		scriptAccueil.inputTelephone = Trouver<InputField>("InputTelephone");
		scriptAccueil.inputCP = Trouver<InputField>("InputCP");
		scriptAccueil.inputVille = Trouver<InputField>("InputVille");
		scriptAccueil.inputNom = Trouver<InputField>("InputNom");
		scriptAccueil.toggleSociete = societe;
		// The server address that was given to Construire.
		php.url = url;
		php.PanneauAlertes = groupeAlertes;
		php.AlerteSave = alerte["AlerteSave"];
		php.AlerteSaveEtQuit = alerte["AlerteSaveEtQuit"];
		php.toggleBNouveau = Trouver<Toggle>("ToggleBNouveau");
		php.piste = scriptPiste;
		php.palissadeHaut = haut;
		php.palissadeBas = bas;
		php.frontonGauche = gauche;
		php.frontonDroite = droite;
		php.scriptAccueil = scriptAccueil;
		php.scriptCouleurs = couleurs;
		php.panelMailERROR = alerte["PanelMailERROR"];
		php.panelMailOK = alerte["PanelMailOK"];
		php.inputScreenEmail = inputEmail;
		php.paneauMercidePatienter = alerte["PanneauMerciDePatienter"];
		php.scrollWait = scrollWait;
		php.btnRenvoiCode = btnRenvoiCode;
		php.texteVersion = Trouver<Text>("TexteVersion");
		php.dropVariantes = variantes;
		php.btnSauvegarder = btnSauvegarder;
		php.scriptGlobal = global;
		global.scriptPHP = php;

		// capture d'écran
		screenshot ecran = Objet("Screenshot", null).AddComponent<screenshot>();
		ecran.canvaHeader = header;
		ecran.canvaFooter = footer;
		ecran.canvaPanneaux = panneauxUI;
		ecran.canvaCartouche = cartouche.GetComponent<CanvasGroup>();
		ecran.PanneauAlertes = groupeAlertes;
		ecran.AlerteScreen = alerte["AlerteScreen"];
		ecran.AlerteScreenWebPlayer = alerte["AlerteScreenWebPlayer"];
		ecran.inputEmail = inputEmail;
		ecran.boutonFull = GameObject.Find("BoutonFull");
		ecran.boutonScreen = GameObject.Find("BoutonScreen");
		ecran.scriptGlobal = global;
		capture.scriptScreenshot = ecran;
		capture.conteneurAlerte = groupeAlertes;
		capture.panneauWait = alerte["PanneauWait"];
		// The address is joined with no separator, so it must end with '/'.
		capture.screenShotURL = url + "upload_file.php";

		// photo de fond
		importTexture photo = Objet("ImportTexture", null).AddComponent<importTexture>();
		photo.monImageFond = Objet("ImageFond", panneauxUI).AddComponent<Image>();
		// The background image starts disabled; TexteImporter starts shown and TexteEffacer
		// hidden.
		photo.monImageFond.enabled = false;
		photo.pixelBleu = new Sprite();
		photo.texteImporter = Objet("TexteImporter", panneauxUI);
		photo.texteEffacer = Objet("TexteEffacer", panneauxUI, false);
		photo.cameraMain = orbite;
		photo.cibleCamera = cible;
		photo.sliderHauteur = Objet("SliderHauteur", panneauxUI).AddComponent<Slider>();
		photo.sliderFocale = Objet("SliderFocale", panneauxUI).AddComponent<Slider>();
		// Only the focal slider gets a starting value, 45; the height slider keeps its default.
		photo.sliderFocale.value = 45;
		photo.panneauSliders = Objet("PanneauSliders", panneauxUI).AddComponent<EMOpenCloseMotion>();
		photo.scriptglobal = global;
		photo.canvaAlertes = groupeAlertes;
		photo.panneauAlerte = alerte["AlerteAdmin"];
		photo.canvasPhotosChoix = Objet("CanvasPhotosChoix", null).AddComponent<CanvasGroup>();
		// The photo choice canvas starts transparent, and the three camera objects start inactive.
		photo.canvasPhotosChoix.alpha = 0;
		photo.camVillage = Objet("CamVillage", null, false).AddComponent<Camera>();
		photo.camCampagne = Objet("CamCampagne", null, false).AddComponent<Camera>();
		photo.camVille = Objet("CamVille", null, false).AddComponent<Camera>();
		photo.spriteCampagne = new Sprite();
		photo.spriteVillage = new Sprite();
		photo.spriteVille = new Sprite();
		photo.canvasFooter = footer.GetComponent<CanvasGroup>();
		photo.canvasPanels = panneauxUI.GetComponent<CanvasGroup>();
		photo.canvaCartouche = cartouche.GetComponent<Canvas>();

		// devis
		decompteAccessoires devis = Objet("Decompte", null).AddComponent<decompteAccessoires>();
		devis.palissadeHaut = haut;
		devis.palissadeBas = bas;
		devis.frontonGauche = gauche;
		devis.frontonDroite = droite;
		devis.scriptCouleurs = couleurs;
		devis.scriptPiste = scriptPiste;
		devis.ContainerAlerte = groupeAlertes;
		// The quote script and the photo script both use AlerteAdmin as their alert panel.
		devis.panelAlerte = alerte["AlerteAdmin"];
		devis.panelDEVISCREE = alerte["PanelDevisCree"];
		devis.panelNumDevis = alerte["PanelNumDevis"];
		devis.textNumDevis = textNumDevis;
		devis.inputNumDevis = inputNumDevis;

		// suppression d'accessoire
		supprimeAccessoire suppression = canvasAlertes.AddComponent<supprimeAccessoire>();
		suppression.PanneauAlertes = groupeAlertes;
		suppression.AlerteAccessoire = alerte["AlerteAccessoire"];

		// icônes d'accessoires à glisser
		GameObject icones = Objet("PanelAccessoires", panneauxUI);
		// In the order 1m, 2m, 3m.
		GameObject[] parTaille = { capteurs["1m"], capteurs["2m"], capteurs["3m"] };
		Icone(icones, "DragInsertAccessoirePortail", "accessoirePortail", null, parTaille);
		Icone(icones, "DragInsertAccessoirePMR", "accessoirePMR", null, parTaille);
		Icone(icones, "DragInsertAccessoirePMR2", "accessoirePMR2", null, parTaille);
		Icone(icones, "DragInsertAccessoireBanc", null, "accessoireBanc", capteurs["AssisDebout"]);
		Icone(icones, "DragInsertAccessoireBanc2017", null, "accessoireBanc2017", capteurs["AssisDebout"]);
		// The poubelle icon targets the palissade poubelle container plus the container of each
		// fronton.
		Icone(icones, "DragInsertAccessoirePoubelle", null, "accessoirePoubelle", capteurs["Poubelle"], gauche.ConteneurCapteursPoubelle, droite.ConteneurCapteursPoubelle);
		Icone(icones, "DragInsertAccessoireAppuiVelo", null, "accessoireAppuiVelo", gauche.ConteneurCapteursVelo, droite.ConteneurCapteursVelo);
		Icone(icones, "DragInsertAccessoireRackVelo", null, "accessoireRackVelo", gauche.ConteneurCapteursVelo, droite.ConteneurCapteursVelo);

		// The Test object is the last one built before FinChargement.
		Objet("Test", null).AddComponent<test>();
		Moteur.FinChargement();
	}

	// icône d'accessoire : préfixe et taille (portail, PMR) ou nom fixe
	static void Icone(GameObject parent, string nom, string prefixe, string accessoire, params GameObject[] conteneurs)
	{
		GameObject go = Objet(nom, parent);
		go.AddComponent<CanvasGroup>();
		// The drag script gets the sensor containers the icon may be dropped on.
		scriptDragAccessoire drag = go.AddComponent<scriptDragAccessoire>();
		drag.conteneursCapteurs = conteneurs;
		drag.prefixe = prefixe;
		drag.nomAccessoire = accessoire;
		// Only icons with a prefix (portail, PMR, PMR2) are sized, with
		// Global.tailleAccessoireInsert. Their nomAccessoire stays null, while the others get a
		// fixed name and no prefix.
		if (prefixe != null) drag.changeTailleAccessoire(Global.tailleAccessoireInsert);
	}
}
