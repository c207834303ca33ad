using System.Linq;
using UnityEngine;
using Xunit;

public class AccessoiresTests
{
	/// <summary>
	/// Uses GetComponentsInChildren() with no argument, unlike the sensor lookups below, which pass
	/// true so that inactive sensors count too.
	/// </summary>
	static accessoires[] Accessoires(string ligne) { return Hote.Trouver(ligne).GetComponentsInChildren<accessoires>(); }

	[Fact]
	public void UnPortillonGlisseRemplaceLaGrilleDuCapteur()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// Size 1 is set before the drop, so the drop goes to a 1m sensor. Child 1 of
			// Capteurs1mHaut is the second 1m index in the list checked in the next test: 7, then
			// 11.
			p.Executer("call Global Global.changeTailleAccessoireInter 1", "drag DragInsertAccessoirePortail ConteneurCapteurs1m/Capteurs1mHaut/1");
			Assert.Contains("boîte rouge : visible", p.Sortie.ToString());
			Assert.Null(Hote.Trouver("conteneurBoiteRouge(Clone)"));
			// capteur 11, au quart du cadre de 2m 6-12 : grille de 1m en 6, poteau en 9, portillon en 10-12, poteau 13
			accessoires portillon = Assert.Single(Accessoires("PalissadeHaut"));
			Assert.Equal(new object[] { "accessoirePortail1m", 10 }, new object[] { portillon.nomAccessoire, portillon.indicePos });
			palissade haut = p.Composant<palissade>("PalissadeHaut");
			Assert.Equal(new[] { "poteau1", "accessoirePortail1m", "accessoirePortail1m", "poteau1" }, new[] { haut.tabConstruction[9], haut.tabConstruction[10], haut.tabConstruction[12], haut.tabConstruction[13] });
			grille[] cadres = Hote.Trouver("PalissadeHaut").GetComponentsInChildren<grille>().Where(g => g.niveau == 1 && g.indice == 6).ToArray();
			// largeurGrille 0 is the 1m frame; 1 is 1m55 and 2 is 2m, in the order Compter uses in
			// ArenaTests.
			Assert.Equal(0, Assert.Single(cadres).largeurGrille);
			Assert.Contains(Hote.Trouver("PalissadeHaut").GetComponentsInChildren<poteau>(), x => x.indice == 9);
			// The drop was on the Haut sensors, so the other line must gain nothing.
			Assert.Empty(Accessoires("palissadeBas"));
		}
	}

	// un capteur par place où l'accessoire tient : 1m au quart des cadres de 2m, 2m au centre, jamais dans les 1m55 ni contre le volley
	[Fact]
	public void LesCapteursDependentDeLaTailleDeLAccessoire()
	{
		using (Programme p = new Programme())
		{
			// No NouveauProjet here: both lines are built directly, with the same layout as the 24
			// x 15 m case in ArenaTests (posts 5 13 21 29 37, volley 43, then 51 59 67 75 81).
			p.Executer("call PalissadeHaut palissade.majLigne", "call palissadeBas palissade.majLigne");
			int[] Indices(string conteneur) { return Hote.Trouver(conteneur).transform.GetChild(1).GetComponentsInChildren<capteurAccessoire>(true).Select(c => c.indiceBloc).ToArray(); }
			// Frame 5-13 gives 1m sensors at its quarters, 7 and 11, and a 2m sensor at its
			// centre, 9. The 6-case span 37-43 before the volley gets neither, hence the jumps
			// 35→45 and 33→47.
			Assert.Equal(new[] { 7, 11, 15, 19, 23, 27, 31, 35, 45, 49, 53, 57, 61, 65, 69, 73 }, Indices("ConteneurCapteurs1m"));
			Assert.Equal(new[] { 9, 17, 25, 33, 47, 55, 63, 71 }, Indices("ConteneurCapteurs2m"));
		}
	}

	[Fact]
	public void LesPMREtLesPoubellesSontComptesEtDepassentDeLaPiste()
	{
		using (Programme p = new Programme())
		{
			// Set before NouveauProjet so that the platform is sized from the arena, 21.2 m wide
			// before the PMR.
			p.Composant<piste>("Piste").PFLibre = true;
			p.NouveauProjet();
			p.Executer("drag DragInsertAccessoirePMR ConteneurCapteurs2m/Capteurs2mHaut/5", "drag DragInsertAccessoirePoubelle ConteneurCapteursPoubelle/CapteursPoubelleHaut/2",
				"drag DragInsertAccessoireBanc2017 ConteneurCapteursAssisDebout/CapteursAssisDeboutBas/0");
			palissade haut = p.Composant<palissade>("PalissadeHaut"), bas = p.Composant<palissade>("palissadeBas");
			// Order is Haut PMR, Haut bins, Bas PMR, Bas bins. The bench dropped on Bas counts in
			// neither.
			Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { haut.countNbPMR, haut.countNbPoubelles, bas.countNbPMR, bas.countNbPoubelles });
			// 163 is the 1.63 m added to the width below.
			Assert.Equal(new[] { 163, 80 }, new[] { Global.accessoireDepassePisteHaut, Global.accessoireDepassePisteBas });
			// largeur de la plate-forme refaite à la pose du PMR : 21,2 m + 1,63 m de PMR qui dépasse
			Assert.Equal("22.829998", Programme.Texte("inputlLargeurPF"));
			Assert.Equal(new[] { "accessoirePMR2m", "accessoirePoubelle" }, Accessoires("PalissadeHaut").Select(a => a.nomAccessoire).ToArray());
			Assert.Equal("accessoireBanc2017", Assert.Single(Accessoires("palissadeBas")).nomAccessoire);
		}
	}

	[Fact]
	public void UnAccessoireDeFrontonSePoseAuPoteauDuCapteur()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// Front-wall posts of the 24 x 15 m arena are at 5, 9 and 15. Sensor 1 maps to post 9
			// and sensor 0 to post 5.
			p.Executer("drag DragInsertAccessoireAppuiVelo ConteneurCapteursVeloDroite/1", "drag DragInsertAccessoirePoubelle ConteneurCapteursPoubelleGauche/0");
			fronton droite = p.Composant<fronton>("FrontonDroite");
			accessoires velo = Assert.Single(Accessoires("FrontonDroite"));
			Assert.Equal(new object[] { "accessoireAppuiVelo", 9, "accessoireAppuiVelo" }, new object[] { velo.nomAccessoire, velo.indicePos, droite.tabAccessoiresVelo[9] });
			Assert.Equal(5, Assert.Single(Accessoires("FrontonGauche")).indicePos);
		}
	}

	[Fact]
	public void UnAccessoireSeSupprimeApresConfirmation()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			p.Executer("call Global Global.changeTailleAccessoireInter 1", "drag DragInsertAccessoirePortail ConteneurCapteurs1m/Capteurs1mHaut/1",
				"drag DragInsertAccessoireAppuiVelo ConteneurCapteursVeloDroite/1");
			p.Executer("click PalissadeHaut/accessoirePortail1m(Clone)");
			// Without switchBAccessoiresEffacables a click opens no confirmation (alert child 6).
			Assert.False(Hote.Trouver("PanelAlertes").transform.GetChild(6).gameObject.activeSelf);

			p.Executer("call Global Global.switchBAccessoiresEffacables true", "click PalissadeHaut/accessoirePortail1m(Clone)");
			Assert.True(Hote.Trouver("PanelAlertes").transform.GetChild(6).gameObject.activeSelf);
			p.Executer("call CanvasAlertes supprimeAccessoire.confirmerSuppression");
			Assert.False(Hote.Trouver("PanelAlertes").transform.GetChild(6).gameObject.activeSelf);
			Assert.Empty(Accessoires("PalissadeHaut"));
			// la ligne est refaite : le cadre de 2m revient en 6
			Assert.Contains(Hote.Trouver("PalissadeHaut").GetComponentsInChildren<grille>(), g => g.indice == 6 && g.largeurGrille == 2);
			// After removal the line is rebuilt, so the 1m sensor at 7 exists again.
			Assert.Contains(7, Hote.Trouver("ConteneurCapteurs1m").transform.GetChild(1).GetComponentsInChildren<capteurAccessoire>(true).Select(c => c.indiceBloc));

			p.Executer("click FrontonDroite/accessoireAppuiVelo(Clone)", "call CanvasAlertes supprimeAccessoire.confirmerSuppression");
			Assert.Empty(Accessoires("FrontonDroite"));
			// The deleted bike rack also frees its slot in tabAccessoiresVelo.
			Assert.Null(p.Composant<fronton>("FrontonDroite").tabAccessoiresVelo[9]);
		}
	}
}
