/*
 * Arena layout tests. The field size is written to static piste fields and palissade.majLigne
 * rebuilds the two palisades. The result is checked by counting the posts, frames and goals found
 * under each line's object, or by reading tabConstruction, which names the piece placed in each
 * cell. Other tests change options through Global, palissade and fronton calls, then check sizes,
 * materials, layers, alerts and toggles; Compter fixes the order of the eight counts compared with
 * the InlineData arrays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;
using Xunit;

public class ArenaTests
{
	static GameObject Ligne(string nom) { return Hote.Trouver(nom); }
	/// <summary>
	/// Only grilles at niveau 1 are kept, so frames at other levels are left out of every count.
	/// </summary>
	static grille[] Cadres(string ligne) { return Ligne(ligne).GetComponentsInChildren<grille>().Where(g => g.niveau == 1).ToArray(); }
	static poteau[] Poteaux(string ligne) { return Ligne(ligne).GetComponentsInChildren<poteau>(); }

	// poteaux simples, de volley, de but ; cadres de 1m, 1m55, 2m, d'angle ; buts
	static int[] Compter(string ligne)
	{
		grille[] cadres = Cadres(ligne);
		poteau[] poteaux = Poteaux(ligne);
		return new[]
		{
			poteaux.Count(x => !x.bVolley && !x.bBut), poteaux.Count(x => x.bVolley), poteaux.Count(x => x.bBut),
			cadres.Count(g => !g.bAngle && g.largeurGrille == 0), cadres.Count(g => !g.bAngle && g.largeurGrille == 1),
			cadres.Count(g => !g.bAngle && g.largeurGrille == 2), cadres.Count(g => g.bAngle), Ligne(ligne).GetComponentsInChildren<but>().Length
		};
	}

	/// <summary>
	/// Sizes are in centimetres and static on piste, so they must be set before majLigne reads
	/// them; both palisades are then rebuilt in turn.
	/// </summary>
	static void Construire(Programme p, int longueur, int largeur)
	{
		piste.longueurTerrain = longueur;
		piste.largeurTerrain = largeur;
		p.Executer("call PalissadeHaut palissade.majLigne", "call palissadeBas palissade.majLigne");
	}

	// (les textes montrent les float comme .NET les écrit)
	// angles à 45°, volley ; cases comptées à la main d'après palissade.majLigne / remplirIntervalles et fronton
	// 24 x 15 m : palissade 85 cases, poteaux 5 13 21 29 37 | volley 43 | 51 59 67 75 81 ;
	//             fronton 57 cases, poteaux 5 9 15, but 23-35, 43 49 53
	// 30 x 18 m : palissade 109 cases, poteaux 5 13 21 29 37 45 51 | volley 55 | 63 71 79 87 95 101 105 ;
	//             fronton 69 cases, poteaux 5 13 21, but 29-41, 49 57 65
	[Theory]
	[InlineData(2400, 1500, new[] { 10, 1, 0, 0, 2, 8, 2, 0 }, new[] { 6, 0, 2, 2, 2, 2, 0, 1 }, "23.7 m", "14.4 m")]
	[InlineData(3000, 1800, new[] { 14, 1, 0, 2, 2, 10, 2, 0 }, new[] { 6, 0, 2, 0, 0, 6, 0, 1 }, "29.7 m", "17.300001 m")]
	public void LArenePrendLaTailleDuTerrain(int longueur, int largeur, int[] palissade, int[] fronton, string valeurLongueur, string valeurLargeur)
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			Construire(p, longueur, largeur);
			Assert.Equal(palissade, Compter("PalissadeHaut"));
			Assert.Equal(palissade, Compter("palissadeBas"));
			Assert.Equal(fronton, Compter("FrontonGauche"));
			Assert.Equal(fronton, Compter("FrontonDroite"));
			fronton gauche = p.Composant<fronton>("FrontonGauche");
			// case50 points at the fronton cell that holds the goal.
			Assert.Equal("but", gauche.tabConstruction[gauche.case50]);
			Assert.Equal(valeurLongueur, Programme.Texte("ValueLongueur"));
			// The cartouche repeats the length text after a "- " prefix.
			Assert.Equal("- " + valeurLongueur, Programme.Texte("CartoucheLongueurTerrain"));
			Assert.Equal(valeurLargeur, Programme.Texte("ValueLargeur"));
		}
	}

	// 6,5 m de large : le poteau d'angle (case 5) à 50 cm du poteau de but (case 7), le fronton se vide sans arrêter les palissades
	[Fact]
	public void UnTerrainTropEtroitLaisseLesFrontonsVides()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			Construire(p, 2400, 650);
			// new int[8] is eight zeros, so the fronton gets no posts, frames or goal, while the
			// palisade keeps its 24 x 15 m counts.
			Assert.Equal(new int[8], Compter("FrontonGauche"));
			Assert.Equal(new[] { 10, 1, 0, 0, 2, 8, 2, 0 }, Compter("palissadeBas"));
		}
	}

	// capteurs de 2m : au centre des cadres de 2m bordés de deux poteaux (setTabObjetsBase), jamais contre le volley
	[Fact]
	public void LesCapteursDe2mSontAuCentreDesCadresDe2m()
	{
		using (Programme p = new Programme())
		{
			// No new project is started here; Construire alone places the sensors, and the true
			// argument also collects inactive ones.
			Construire(p, 2400, 1500);
			int[] indices = Ligne("ConteneurCapteurs2m").transform.GetChild(1).GetComponentsInChildren<capteurAccessoire>(true).Select(c => c.indiceBloc).ToArray();
			// Posts 5 to 37 give the frame centres 9, 17, 25 and 33, and posts 43 to 75 give 47 to
			// 71. The six-cell gaps from 37 to 43 and from 75 to 81 are not 2 m frames, so they
			// get no sensor.
			Assert.Equal(new[] { 9, 17, 25, 33, 47, 55, 63, 71 }, indices);
		}
	}

	[Fact]
	public void LesOptionsReconstruisentLesLignes()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// Volley is turned off and a 200 cm Brazilian goal is put on the left; the right
			// lateral basket is then switched on at height 1.
			p.Executer("call PalissadeHaut palissade.switchBVolley false", "call PalissadeHaut palissade.switchBButBresilienGauche true",
				"call PalissadeHaut palissade.changeLargeurButBresilienGauche 200", "call ToggleBasketDroite1 Toggle.set_isOn true", "call PalissadeHaut palissade.switchBPanierBasketLateralDroite true",
				"call PalissadeHaut palissade.changeHauteurBPanierBasketLateralDroite 1");
			foreach (string ligne in new[] { "PalissadeHaut", "palissadeBas" })
			{
				palissade pal = p.Composant<palissade>(ligne);
				Assert.DoesNotContain(Poteaux(ligne), x => x.bVolley);
				// sans volley 21,5 m arrondis : 87 cases, case25 = 23 : un but de 2m sur les cases 20 à 26, entre les poteaux 19 et 27 ;
				// case75 = 65 : le basket
				Assert.Equal(new[] { "poteau1", "butBresilien2m", "butBresilien2m", "poteau1" }, new[] { pal.tabConstruction[19], pal.tabConstruction[20], pal.tabConstruction[26], pal.tabConstruction[27] });
				// Each palisade gets exactly one Brazilian goal and one basket.
				Assert.Single(Ligne(ligne).GetComponentsInChildren<butBr>());
				poteaBasket basket = Assert.Single(Ligne(ligne).GetComponentsInChildren<poteaBasket>());
				Assert.Equal(65, basket.indice);
				Assert.True(basket.transform.GetChild(1).gameObject.activeSelf);
			}
			// des cadres de 3m rallument "sans panier" (ToggleBasketDroite0), dont l'écouteur enlève les paniers latéraux
			p.Executer("call PalissadeHaut palissade.changeHauteurGrilles 3", "call Global Global.changeCombineBresilienGauche true", "call Global Global.forcerMajLigne true");
			Assert.Empty(Ligne("PalissadeHaut").GetComponentsInChildren<poteaBasket>());
			Assert.Empty(Ligne("palissadeBas").GetComponentsInChildren<poteaBasket>());
			// With the combined option, cell 23 holds the butBresilien1m21 piece and a clone of it
			// is placed under the top palisade.
			Assert.Equal("butBresilien1m21", p.Composant<palissade>("PalissadeHaut").tabConstruction[23]);
			Assert.NotNull(Hote.Trouver("PalissadeHaut/butBresilien1m21(Clone)"));
			Assert.Equal("on", Programme.Texte("TogglebbGauche0"));
		}
	}

	/// <summary>
	/// Type 0 leaves plain posts at the corners (the null cases fall back to poteau1) and no angle
	/// frames. Type 1 puts a different round corner on each palisade, and type 2 puts the same
	/// straight corner on both.
	/// </summary>
	[Theory]
	[InlineData(0, null, null)]
	[InlineData(1, "grilleAngleRond", "grilleAngleRondBas")]
	[InlineData(2, "grilleAngleDroit", "grilleAngleDroit")]
	public void LesAnglesChangentSurLesQuatreCoins(int type, string coinHaut, string coinBas)
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			p.Executer("call PalissadeHaut palissade.changeTypeAngle " + type);
			Assert.Equal(type, Global.angleType);
			foreach (string[] ligne in new[] { new[] { "PalissadeHaut", coinHaut }, new[] { "palissadeBas", coinBas } })
			{
				palissade pal = p.Composant<palissade>(ligne[0]);
				// Cell 1 and the last cell are the two corners of each palisade.
				Assert.Equal(ligne[1] ?? "poteau1", pal.tabConstruction[1]);
				Assert.Equal(ligne[1] ?? "poteau1", pal.tabConstruction[pal.tabConstruction.Length - 1]);
				Assert.Equal(type == 0 ? 0 : 2, Cadres(ligne[0]).Count(g => g.bAngle));
			}
		}
	}

	// buts brésiliens de 1m, terrain de 5m sans volley : 5,4 m en angles droits ; il en faut 8,2 en angles à 45°
	[Fact]
	public void UnTerrainTropCourtPourLesButsBresiliensRefuseLAngle()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// These options are set directly on Global before the build, with no UI call.
			Global.angleType = 0;
			Global.bVolley = false;
			Global.bButBresilienGauche = Global.bButBresilienDroite = true;
			Construire(p, 500, 1500);
			Assert.Equal("5.4 m", Programme.Texte("ValueLongueur"));
			// The requested angle type is refused for this length: angleType stays 0 and the two
			// toggles are set back to match it.
			p.Executer("call PalissadeHaut palissade.changeTypeAngle 2");
			Assert.Equal(0, Global.angleType);
			Assert.Equal("on", Programme.Texte("ToggleDroit"));
			Assert.Equal("off", Programme.Texte("Toggle45"));
		}
	}

	[Fact]
	public void LesCadresDAnglePassentAuFronton()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			grille coin = Cadres("PalissadeHaut").First(g => g.bAngle);
			// On the palisade the angle frame is 1 m high and its parent sits on layer 8.
			Assert.Equal(new[] { 1, 8 }, new[] { coin.taille, coin.transform.parent.gameObject.layer });
			p.Executer("call Global Global.switchGrilleAnglePalissade false");
			coin = Cadres("PalissadeHaut").First(g => g.bAngle);
			// la hauteur et la couche du fronton gauche
			Assert.Equal(new[] { 2, 9 }, new[] { coin.taille, coin.transform.parent.gameObject.layer });
		}
	}

	[Fact]
	public void LaHauteurDUnCotePasseASesCadresEtPoteaux()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// Heights are set per side: 3 for the bottom palisade and 1 for the right fronton. The
			// other sides keep 1 for the palisade and 2 for the fronton.
			p.Executer("call palissadeBas palissade.changeHauteurGrilles 3", "call FrontonDroite fronton.changeHauteurGrilles 1");
			Assert.All(Cadres("palissadeBas"), g => Assert.Equal(3, g.taille));
			// Volley posts are left out of this check; they do not follow the side's frame height.
			Assert.All(Poteaux("palissadeBas").Where(x => !x.bVolley), x => Assert.Equal(3, x.taille));
			Assert.All(Cadres("PalissadeHaut"), g => Assert.Equal(1, g.taille));
			Assert.All(Cadres("FrontonDroite"), g => Assert.Equal(1, g.taille));
			Assert.All(Cadres("FrontonGauche"), g => Assert.Equal(2, g.taille));
		}
	}

	[Theory]
	[InlineData(1, "bois", "grilles")]
	[InlineData(3, "cacheVis", "inox")]
	public void LeRemplissageChangeToutesLesGrilles(int type, string remplissage, string acier)
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			p.Executer("call PalissadeHaut palissade.changeTypeGrilleGlobal " + type);
			// Round angle frames are skipped. The other frames on the top palisade and the left
			// fronton store the type in perso and swap the materials in slots 0 and 2.
			foreach (grille g in Cadres("PalissadeHaut").Concat(Cadres("FrontonGauche")).Where(g => !g.bAngleRond))
			{
				Assert.Equal(type, g.perso);
				Material[] m = g.GetComponent<Renderer>().sharedMaterials;
				Assert.Equal(new[] { acier, remplissage }, new[] { m[0].name, m[2].name });
			}
			// The shared grilles material takes the inox colour for type 3 and tabCouleur[8]
			// otherwise.
			Color attendu = type == 3 ? Global.couleurInox : Global.tabCouleur[8];
			Assert.Equal(attendu, Moteur.Materiau("grilles").color);
		}
	}

	[Fact]
	public void LesFiletsPareBallonMontentSurUnCote()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// switchModePareBallon is turned on, then 4 is set on the top palisade and 2 on the
			// bottom one; they are stored in the first two default heights.
			p.Executer("call Global Global.switchModePareBallon true", "call PalissadeHaut palissade.switchPareBallon 4", "call palissadeBas palissade.switchPareBallon 2");
			Assert.Equal(new[] { 4, 2 }, new[] { Global.hauteurPareBallonDefaut0, Global.hauteurPareBallonDefaut1 });
			// cadres de 1m : filet maille 45 de la hauteur choisie (enfant hauteur - 2)
			foreach (grille g in Cadres("PalissadeHaut").Where(g => !g.bAngle))
			{
				Assert.True(g.GetComponentInChildren<grilleparefilet45>().transform.GetChild(2).gameObject.activeSelf);
			}
			// As for the frames, the post at cell 13 shows attachment child 2 for height 4.
			poteau milieu = Poteaux("PalissadeHaut").First(x => x.indice == 13);
			Assert.True(milieu.GetComponentInChildren<poteauAttaches>().transform.GetChild(2).gameObject.activeSelf);
			// Height toggle 12 is disabled while toggle 02 stays enabled.
			Assert.False(p.Composant<Toggle>("ToggleHauteurGrilles12").interactable);
			Assert.True(p.Composant<Toggle>("ToggleHauteurGrilles02").interactable);

			// After a click on the top palisade, the post at cell 13 reports a net with height 4.
			p.Executer("click PalissadeHaut/3");
			Assert.True(milieu.bPareBallon);
			Assert.Equal(4, milieu.taille);
			// razHauteurPB sets all four default net heights back to 0.
			p.Executer("call Global Global.razHauteurPB");
			Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Global.hauteurPareBallonDefaut0, Global.hauteurPareBallonDefaut1, Global.hauteurPareBallonDefaut2, Global.hauteurPareBallonDefaut3 });
		}
	}

	[Fact]
	public void UneGrilleEtSesPoteauxSePersonnalisent()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// Editing mode must be on before the click selects the grille under child 4; the type
			// and height then apply only to that grille.
			p.Executer("call Global Global.changeGrilleEditable true", "click PalissadeHaut/4/grille", "call Global Global.changeTypeGrille 2", "call Global Global.changeHauteurGrille 3");
			grille choisie = p.Composant<grille>("PalissadeHaut/4/grille");
			Assert.True(Hote.Trouver("PanelAlertes/AlerteGrilleEditable").activeSelf);
			// The chosen grille is at cell 14, so only the posts at cells 13 and 21, one on each
			// side, follow its 3 m height.
			Assert.Equal(new[] { 2, 3, 14 }, new[] { choisie.perso, choisie.taille, choisie.indice });
			Assert.True(choisie.bPersonnalisee);
			Assert.Equal(1, Cadres("PalissadeHaut").Count(g => g.taille == 3));
			// les poteaux 13 et 21 autour de la grille 14 suivent, les autres restent à 1m
			Assert.Equal(new[] { 13, 21 }, Poteaux("PalissadeHaut").Where(x => x.taille == 3).Select(x => x.indice).OrderBy(i => i).ToArray());
			Assert.True(choisie.transform.parent.GetChild(1).gameObject.activeSelf);
			p.Executer("call Global Global.changeAffichageGrille false");
			Assert.False(choisie.transform.parent.GetChild(1).gameObject.activeSelf);
			// Turning the display back on and then deselecting still leaves child 1 hidden, and
			// grilleSelec is cleared.
			p.Executer("call Global Global.changeAffichageGrille true", "call Global Global.desactiverGrilleSelec");
			Assert.False(choisie.transform.parent.GetChild(1).gameObject.activeSelf);
			Assert.Null(Global.grilleSelec);
		}
	}

	[Fact]
	public void UnPoteauDe2mSeDouble()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// Editing mode is turned on first, then a click picks the left fronton's post 0 before
			// it is doubled.
			p.Executer("call Global Global.changePoteauEditable true", "click FrontonGauche/0", "call Global Global.doublerPoteau true");
			poteau choisi = p.Composant<poteau>("FrontonGauche/0");
			Assert.Equal(2, choisi.taille);
			Assert.True(choisi.bDouble && choisi.bPersonnalise);
			// The second post of the pair has its child 0 shown.
			Assert.True(choisi.poteau2.transform.GetChild(0).gameObject.activeSelf);
			Assert.True(p.Composant<Toggle>("TogglePoteauDouble").enabled);
		}
	}

	[Fact]
	public void LesAffichagesMasquentCeQuIlsDisent()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			p.Executer("call Global Global.switchPlatinesVisibles false");
			// FindObjectsOfType gathers every platine in the scene; the NotEmpty check keeps the
			// All check from passing on an empty array.
			platine[] platines = Object.FindObjectsOfType(typeof(platine)) as platine[];
			Assert.NotEmpty(platines);
			Assert.All(platines, x => Assert.False(x.transform.GetChild(0).gameObject.activeSelf));
			p.Executer("call Global Global.switchEntretoises true", "call Global Global.afficheDimensionsInfo false",
				"call Global Global.afficherFrontonsSeuls true", "call Global Global.afficherButsSeuls true");
			Assert.Equal(1f, Moteur.Materiau("entretoises").color.a);
			Assert.Equal(0f, p.Composant<CanvasGroup>("PanelDimensions").alpha);
			int masque = p.Composant<Camera>("CameraUI").cullingMask;
			// Layers 8 and 9, the palisade and fronton layers seen in
			// LesCadresDAnglePassentAuFronton, are removed from the UI camera mask.
			Assert.Equal(0, masque & (1 << 8 | 1 << 9));
			Assert.Equal("on", Programme.Texte("ToggleAfficherPalissadesSeules"));
			p.Executer("call Global Global.afficherFrontonsSeuls false", "call Global Global.afficherButsSeuls false");
			// Turning both views off gives the mask back as -1, which covers every layer.
			Assert.Equal(-1, p.Composant<Camera>("CameraUI").cullingMask);
		}
	}
}
