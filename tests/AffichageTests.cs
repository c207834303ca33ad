/*
 * Tests of goal fills, the athletics track, colours, panel animations and app-level actions, each
 * run against a Programme opened in a using block and disposed at its end. A test usually starts a
 * new project, then drives the scene with text commands passed to Executer (calls on named
 * objects, clicks, typing). It then checks static Global and piste fields, UI texts read with
 * Programme.Texte, materials from Moteur and which children of the hierarchy are shown. Actif and
 * Affiche read that hierarchy by child index, and Piste checks the track containers after a build.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// les buts, la piste, les couleurs, les panneaux et l'application
public class AffichageTests
{
	/// <summary>
	/// Walks down from t, taking the child at each index in turn, so Actif(s, 3, 0) is child 0 of
	/// child 3 and no index means t itself. It reads activeSelf, so a child can report true while a
	/// parent above it is hidden.
	/// </summary>
	static bool Actif(Transform t, params int[] chemin)
	{
		foreach (int i in chemin) t = t.GetChild(i);
		return t.gameObject.activeSelf;
	}

	/// <summary>
	/// Gives the index of the one active child under parent. Single throws when none or several are
	/// active, so each use also checks that exactly one variant is shown; with children off, off,
	/// off, on it returns 3.
	/// </summary>
	static int Affiche(Transform parent)
	{
		return Enumerable.Range(0, parent.childCount).Single(i => parent.GetChild(i).gameObject.activeSelf);
	}

	/// <summary>
	/// Side 2 is checked on the left goal (FrontonGauche) and side 3 on the right one
	/// (FrontonDroite), matching gauche = cote == 2 below.
	/// </summary>
	[Theory]
	[InlineData(2, "FrontonGauche")]
	[InlineData(3, "FrontonDroite")]
	public void LeButMontreSesRemplissagesEtPaniers(int cote, string fronton)
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// le but cliqué en dernier (enfant 7 du fronton) est celui que le panneau change
			p.Executer("click " + (cote == 2 ? "FrontonDroite" : "FrontonGauche") + "/7", "click " + fronton + "/7");
			// Each CoteBut call picks the side that the next setRemplissageCotesBut value goes to:
			// side 2 then 3 gives CoteGauche 3, and side 3 then 1 gives CoteDroite 1. Top 1,
			// bottom 2 and basket 2 complete the expected 3, 1, 1, 2, 2.
			p.Executer("call Global Global.setRemplissageCotesButCoteBut 2", "call Global Global.setRemplissageCotesBut 3",
				"call Global Global.setRemplissageCotesButCoteBut 3", "call Global Global.setRemplissageCotesBut 1",
				"call Global Global.setRemplissageHautBut 1", "call Global Global.setRemplissageBasBut 2", "call Global Global.setBasketBut 2");
			bool gauche = cote == 2;
			Assert.Equal(new[] { 3, 1, 1, 2, 2 }, gauche
				? new[] { Global.butGaucheRemplissageCoteGauche, Global.butGaucheRemplissageCoteDroite, Global.butGaucheRemplissageHaut, Global.butGaucheRemplissageBas, Global.hauteurPanierBasketGauche }
				: new[] { Global.butDroiteRemplissageCoteGauche, Global.butDroiteRemplissageCoteDroite, Global.butDroiteRemplissageHaut, Global.butDroiteRemplissageBas, Global.hauteurPanierBasketDroite });
			// Setting a basket height of 2 also turns on the basket flag of the same goal.
			Assert.True(gauche ? Global.bPanierBasketGauche : Global.bPanierBasketDroite);
			Transform structure = p.Composant<fronton>(fronton).butFronton.transform.GetChild(0);
			// Children 0 to 3 and 6 of the goal structure must each show exactly one variant, with
			// the indexes 3, 1, 2, 1, 1 following the values set above.
			Assert.Equal(new[] { 3, 1, 2, 1, 1 }, new[] { Affiche(structure.GetChild(0)), Affiche(structure.GetChild(1)), Affiche(structure.GetChild(2)), Affiche(structure.GetChild(3)), Affiche(structure.GetChild(6)) });

			// sans grilles hautes, le fond haut disparaît ; sans panier principal, le panier aussi
			p.Executer("call Global Global.switchGrillesHautesPrincipal false", "call Global Global.switchPanierBasketPrincipal false", "call Global Global.setBasketBut 0");
			// Here every variant of child 3 is off, together with children 4 to 6, so Actif is
			// used; Affiche would throw on a group with nothing shown.
			Assert.Equal(new[] { false, false, false, false, false, false, false }, new[]
			{
				Actif(structure, 3, 0), Actif(structure, 3, 1), Actif(structure, 3, 2), Actif(structure, 3, 3), Actif(structure, 4), Actif(structure, 5), Actif(structure, 6)
			});
			// Children 4 and 5 of the opposite goal stay on, so the switches above reach only the
			// selected goal.
			Transform autre = p.Composant<fronton>(gauche ? "FrontonDroite" : "FrontonGauche").butFronton.transform.GetChild(0);
			Assert.True(Actif(autre, 4) && Actif(autre, 5));
		}
	}

	[Fact]
	public void LesPersonnagesDuButDroitSAffichentEtSeMasquent()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// Child 7 of the right goal structure; each majPersos3D call flips its child 1, which
			// is shown after the first call and hidden after the second.
			Transform persos = p.Composant<fronton>("FrontonDroite").butFronton.transform.GetChild(0).GetChild(7);
			p.Executer("call Global Global.majPersos3D");
			Assert.True(Actif(persos, 1));
			p.Executer("call Global Global.majPersos3D");
			Assert.False(Actif(persos, 1));
		}
	}

	/// <summary>
	/// Finds the container under Piste and checks that every child that has children shows one
	/// variant whose name ends with the width text, such as "70cm" (Affiche throws otherwise). It
	/// returns the container's child count in a one-element array. Children without children are
	/// not checked.
	/// </summary>
	static int[] Piste(string conteneur, string largeur)
	{
		Transform c = Hote.Trouver("Piste/" + conteneur).transform;
		Assert.All(c.Cast<Transform>().Where(t => t.childCount > 0), t => Assert.EndsWith(largeur, t.GetChild(Affiche(t)).name));
		return new[] { c.childCount };
	}

	// 2 couloirs de 70 cm : plate-forme 30,8 x 21,8 m (sécurités et couloirs des deux côtés) ; terrain de 24 m (cas 2, 8 morceaux
	// par couloir, 8 lignes entre couloirs) ou de 5 m, plus court que 30,8 - 21,8 (cas 1, 6 morceaux, 6 lignes)
	[Theory]
	[InlineData(2400, 2, 16, 8)]
	[InlineData(500, 2, 12, 6)]
	[InlineData(2400, 0, 0, 0)]
	public void LaPisteSeConstruitParCouloir(int longueurTerrain, int couloirs, int morceaux, int lignes)
	{
		// Counts are per lane: 2 x 8 = 16 pieces for a 24 m field and 2 x 6 = 12 for 5 m. The last
		// case, with no lanes, leaves both containers empty.
		using (Programme p = new Programme())
		{
			piste pi = p.Composant<piste>("Piste");
			// The platform size is checked before any build, so 3080 x 2180 cm comes from the
			// defaults alone.
			Assert.Equal(new[] { 3080, 2180 }, new[] { pi.longueurPF, pi.largeurPF });
			// The field length is static on piste while the lane count belongs to the instance;
			// both must be set before construirePiste reads them.
			piste.longueurTerrain = longueurTerrain;
			pi.nbCouloirs = couloirs;
			p.Executer("call Piste piste.construirePiste");
			Assert.Equal(new[] { morceaux }, Piste("ConteneurPiste", "70cm"));
			Assert.Equal(new[] { lignes }, Piste("ConteneurLigne", "70cm"));
			pi.largeurCouloirs = 90;
			// ChoixLargeurCouloir only switches each piece to its 90 cm variant; the piece count
			// is not checked again.
			p.Executer("call Piste piste.ChoixLargeurCouloir");
			Piste("ConteneurPiste", "90cm");
		}
	}

	// plate-forme libre : elle suit l'arène (24 m : 21,3 m d'objets, 2 m d'angles, 0,4 de passage PMR, 2 x 1 m de sécurité,
	// 2 x 2,4 m de rayon des virages) ; en largeur 12,2 + 2,2 + 2 x 1 + 2 x 1 + 2 x 1,4 m
	[Fact]
	public void LaPlateFormeLibreSuitLArene()
	{
		using (Programme p = new Programme())
		{
			piste pi = p.Composant<piste>("Piste");
			// PFLibre is set before NouveauProjet, so the new project sizes the platform from the
			// arena instead of the defaults.
			pi.PFLibre = true;
			p.NouveauProjet();
			// le rayon (2,4 m) de la piste de 30,8 m, sécurité et couloirs des deux côtés, a donné 30,5 m ; la piste refaite à 30,5 m a un rayon de 2,25 m
			Assert.Equal(225, piste.RayonPisteInfo);
			Assert.Equal("30.5", Programme.Texte("inputlLongueurPF"));
			Assert.Equal("30.5 m", Programme.Texte("ValueLongueurPF"));
			// The width field shows 21.199999 for the 2120 cm width because the text comes from a
			// float, written the way .NET writes it.
			Assert.Equal("21.199999", Programme.Texte("inputlLargeurPF"));
			Assert.Equal(new[] { 3050, 2120, 1440 }, new[] { pi.longueurPF, pi.largeurPF, pi.largeurTerrainVraie });
		}
	}

	// le panneau terrain et piste : ce qui est tapé refait l'arène et la piste, se sauve et revient avec le projet
	[Fact]
	public void LePanneauDeLaPisteRefaitLAreneEtLaPiste()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// The values are typed in metres, and the 90 cm toggle is switched on before
			// majDepuisUI reads the whole panel.
			p.Executer("type inputlLongueurTerrain 30", "type inputlLargeurTerrain 18", "type inputNbCouloirs 3", "type inputSecuriteInt 2",
				"type inputSecuriteExt 1.5", "call Toggle90cm Toggle.set_isOn true", "call Piste piste.majDepuisUI");
			piste pi = p.Composant<piste>("Piste");
			// Metres become centimetres: 30 gives 3000, 2 gives 200 and 1.5 gives 150, while the
			// width of 90 comes from the toggle.
			Assert.Equal(new[] { 3000, 1800, 3, 90, 200, 150 }, new[] { piste.longueurTerrain, piste.largeurTerrain, pi.nbCouloirs, pi.largeurCouloirs, pi.securiteInterieurPiste, pi.securiteAutourPiste });
			// For a 30 m field, 3 lanes at 8 pieces each give 24 pieces, all showing the 90 cm
			// variant.
			Assert.Equal(new[] { 24 }, Piste("ConteneurPiste", "90cm"));
			Assert.Equal(new[] { "29.7 m", "17.300001 m" }, new[] { Programme.Texte("ValueLongueur"), Programme.Texte("ValueLargeur") });
			// The top palisade is rebuilt for the new length, with 110 entries in its construction
			// table.
			Assert.Equal(110, p.Composant<palissade>("PalissadeHaut").tabConstruction.Length);
			// The project is saved to the server and the app is restarted. The code of the
			// server's first saved project is then typed and loaded with testCode.
			p.Executer("call SavePHP savePHP.sauvegardeProjet", "call Global Global.restartGame", "type TextCode " + p.Serveur.Projets[0].code, "call SavePHP savePHP.testCode false");
			// After reloading, each input shows what was typed and the toggle reads "on", so these
			// values travel with the saved project.
			Assert.Equal(new[] { "30", "18", "3", "2", "1.5", "on" }, new[] { "inputlLongueurTerrain", "inputlLargeurTerrain", "inputNbCouloirs", "inputSecuriteInt", "inputSecuriteExt", "Toggle90cm" }.Select(Programme.Texte));
			Assert.Equal("29.7 m", Programme.Texte("ValueLongueur"));
			// With the athletics track toggle off, majDepuisUI leaves the track container with no
			// pieces.
			p.Executer("call TogglePisteAthlé Toggle.set_isOn false", "call Piste piste.majDepuisUI");
			Assert.Equal(new[] { 0 }, Piste("ConteneurPiste", "90cm"));
		}
	}

	/// <summary>
	/// Each case gives the object index, how many colour buttons it offers, the material it paints,
	/// the chosen colour index and the expected label.
	/// </summary>
	[Theory]
	[InlineData(1, 10, "terrain", 0, "Enrobé gris")]
	[InlineData(2, 8, "raquette", 3, "Red Indian - RAL 4002")]
	[InlineData(4, 12, "grilles", 2, "Rouge - RAL 3000")]
	[InlineData(5, 3, "plastique", 2, "Marron")]
	[InlineData(6, 2, "bois", 1, "Sapelli")]
	[InlineData(7, 8, "piste", 5, "Green Stone")]
	public void ChaqueElementPrendSaCouleur(int objet, int nbCouleurs, string materiau, int couleur, string nom)
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			p.Executer("call MajUICouleurs majUIcouleurs.selectionnerObjet " + objet);
			Toggle[] boutons = Hote.Trouver("PanelToggleCouleurs").GetComponentsInChildren<Toggle>();
			// Only buttons that are interactable and fully opaque count as offered; the others
			// stay in the panel but are not used for this object.
			Assert.Equal(nbCouleurs, boutons.Count(t => t.interactable && t.GetComponent<CanvasGroup>().alpha == 1));
			p.Executer("call MajUICouleurs majUIcouleurs.changeCouleur " + couleur);
			Assert.Equal(nom, Programme.Texte("TexteCouleurChoisie"));
			// le rappel montre la couleur du bouton choisi, le matériau la prend (bois et plastique : leur teinte réelle)
			Assert.Equal(boutons[couleur].transform.GetChild(1).GetComponent<Image>().color, Hote.Trouver("ImageRappelCouleur").transform.GetChild(2).GetComponent<Image>().color);
			// Plastic (object 5) and wood (object 6) take their colour from
			// Global.couleursPlastique and Global.couleursBois. Every other object takes the
			// swatch colour of the chosen button's child 1 image.
			Assert.Equal(objet == 5 ? Global.couleursPlastique[couleur] : objet == 6 ? Global.couleursBois[couleur] : boutons[couleur].transform.GetChild(1).GetComponent<Image>().color,
				Moteur.Materiau(materiau).color);
		}
	}

	[Fact]
	public void LaCouleurDuTerrainRedessineLesLignes()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			Transform lignes = p.Composant<fronton>("FrontonGauche").butFronton.transform.GetChild(0).GetChild(8);
			Transform cercle = Hote.Trouver("CercleCentreTerrain").transform;
			// With the default field colour, child 1 of the lines and child 1 of the centre circle
			// are shown; choosing field colour 0 switches both to child 0.
			Assert.Equal(new[] { false, true, false, true }, new[] { Actif(lignes, 0), Actif(lignes, 1), Actif(cercle, 0), Actif(cercle, 1) });
			p.Executer("call MajUICouleurs majUIcouleurs.selectionnerObjet 1", "call MajUICouleurs majUIcouleurs.changeCouleur 0");
			Assert.Equal(new[] { true, false, true, false }, new[] { Actif(lignes, 0), Actif(lignes, 1), Actif(cercle, 0), Actif(cercle, 1) });
		}
	}

	[Fact]
	public void LesPanneauxJouentEtRembobinentLeursMouvements()
	{
		using (Programme p = new Programme())
		{
			// EMSimpleMotion reports the state of each motion by its name.
			EMSimpleMotion e31 = p.Composant<EMSimpleMotion>("PanelE31");
			p.Executer("call PanelE31 notifierAnimPanneaux.lancerAnim true", "call PanelE31 notifierAnimPanneaux.lancerAnimAutres true",
				"call PanelE31 notifierAnimPanneaux.masquerEtape2 false", "call PanelE31 notifierAnimPanneaux.ouvrirPanneau31 true");
			// Motion2-masquer stays at rest because masquerEtape2 was called with false, while
			// Motion2-on was played and then rewound.
			Assert.Equal(new[] { EMSimpleMotion.Etat.Jouee, EMSimpleMotion.Etat.Rembobinee, EMSimpleMotion.Etat.Jouee, EMSimpleMotion.Etat.Repos, EMSimpleMotion.Etat.Jouee },
				new[] { e31.etat("Motion1-off"), e31.etat("Motion2-on"), e31.etat("Motion2-retour"), e31.etat("Motion2-masquer"), e31.etat("MotionP3-1") });
			// Closing panel 31 rewinds the motion that opening it played.
			p.Executer("call PanelE31 notifierAnimPanneaux.ouvrirPanneau31 false");
			Assert.Equal(EMSimpleMotion.Etat.Rembobinee, e31.etat("MotionP3-1"));

			// Closing the drop-down menu plays its reverse animation and stops the menu from
			// blocking raycasts.
			p.Executer("call MenuDeroulant OpenCloseMenus.lancerAnim false");
			Assert.True(p.Composant<Animation>("MenuDeroulant").IsPlaying("AnimMenusDeroulantsReverse"));
			Assert.False(p.Composant<CanvasGroup>("MenuDeroulant").blocksRaycasts);

			// switchEffacerObjet and switchSaveAndQuit take no argument; the test expects each of
			// them to leave its flag on.
			p.Executer("call Global Global.switchPanneauOuvert true", "call Global Global.switchEffacerObjet", "call Global Global.switchBAccessoiresEffacables true", "call Global Global.switchSaveAndQuit");
			Assert.True(Global.bPanneauOuvert && Global.etatEffacement && Global.bAccessoiresEffacables && Global.saveAndQuit);
		}
	}

	[Fact]
	public void LApplicationRedemarreQuitteEtOuvreSesLiens()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// restartGame undoes the options set just before: volley is back on, the angle type is
			// back to 2, the project id is 0, the home panel is shown and no posts are left under
			// the top palisade.
			p.Executer("call PalissadeHaut palissade.switchBVolley false", "call PalissadeHaut palissade.changeTypeAngle 0", "call Global Global.restartGame");
			Assert.True(Global.bVolley);
			Assert.Equal(2, Global.angleType);
			Assert.Equal(0, accueil.id_projet);
			Assert.True(Hote.Trouver("PanneauAccueil").activeSelf);
			Assert.Empty(Hote.Trouver("PalissadeHaut").GetComponentsInChildren<poteau>());

			// The screenshot URL is set directly, so popUpImage has a link to open without a
			// screenshot being taken.
			savePHP.lastScreenshotURL = "http://127.0.0.1/uploads/x.png";
			// The first swithGlobal turns fullscreen on, and the second one leaves the app in a
			// 960 x 600 window.
			p.Executer("call Global Global.QuitterAppli", "call Global Global.swithGlobal");
			Assert.True(Screen.fullScreen);
			p.Executer("call Global Global.swithGlobal", "call Global Global.lancerAideVideo", "call MainCamera takeScreenshot.popUpImage", "call Test test.toto");
			Assert.Equal(new[] { 960, 600 }, new[] { Screen.width, Screen.height });
			// Application calls and log output both land in the Sortie text, so Quit, each OpenURL
			// and the toto message can all be found there.
			string journal = p.Sortie.ToString();
			Assert.Contains("Application.Quit", journal);
			Assert.Contains("Application.OpenURL https://www.youtube.com/watch?v=kCbqtW8AEi0", journal);
			Assert.Contains("Application.OpenURL http://127.0.0.1/uploads/x.png", journal);
			Assert.Contains("toto", journal);
		}
	}
}
