/*
 * Tests of the quote text written to a desktop folder, the screenshot sent to the server and
 * mailed, the admin screenshot saved under Pictures, the background photo import and the ambience
 * cameras. Global.bAdmin is set directly where a feature is reserved for admin.
 * savePHP.lastScreenshotURL carries the upload result from the screenshot to the mail, and
 * TaillePng reads PNG sizes from the raw bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// le devis, la capture d'écran et son courriel, la photo de fond
public class DevisEtImagesTests
{
	/// <summary>
	/// The quote files are written to a subfolder of the user's desktop.
	/// </summary>
	static string Bureau { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "FreeSport-3D"); } }
	static bool Actif(string chemin) { return Hote.Trouver(chemin).activeSelf; }

	// arène de 24 x 15 m, volley, angles à 45° ; un portillon de 1m, un banc, une poubelle au fronton, scellement direct
	[Fact]
	public void LeDevisCompteLArene()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// The portal size is set to 1 before the portal is dragged onto a 1 m sensor. The
			// bench and the bin go on their own sensors, and the number 42 names the file
			// devis_42.txt.
			p.Executer("call Global Global.changeTailleAccessoireInter 1", "drag DragInsertAccessoirePortail ConteneurCapteurs1m/Capteurs1mHaut/1",
				"drag DragInsertAccessoireBanc ConteneurCapteursAssisDebout/CapteursAssisDeboutHaut/0",
				"drag DragInsertAccessoirePoubelle ConteneurCapteursPoubelleGauche/0", "call Global Global.switchPlatinesVisibles false",
				"type InputNumDevis 42", "call Decompte decompteAccessoires.DecomptePalissades");
			Assert.True(Actif("PanelAlertes/PanelDevisCree"));
			// Each line holds a code, an option and a quantity separated by semicolons, with the
			// quantity written to three decimals.
			string[] attendu =
			{
				"95500;;1.000",
				"95720;;21.000", // poteaux de 1m : 10 par palissade, + celui du portillon
				"95721;;16.000", // 2m : 6 par fronton + 4 de base
				"95722;;4.000",  // 3m : les 4 poteaux de but
				"95726;;2.000",
				"95740;GP;13.000", // 1m : 2 angles par palissade, 2 x 2 niveaux par fronton, + la grille du portillon
				"95741;GP;24.000", // 1m55 : 2 par palissade, 2 x 2 niveaux par fronton, 2 x (4 en bas + 2 en haut) aux buts
				"95742;GP;23.000", // 2m : 8 par palissade, 2 x 2 niveaux par fronton, - celle du portillon
				"95537M;;2.000", "95536M;;2.000", "95679;;1.000", "95693;;1.000",
				"95620;;2.000", "9.010307M;;1.000", "95672M;;1.000", "9.3641.01;;2.000",
				"95631;;1.000", "95640;;1.000", "95981;;1.000", "00114;;1.000"
			};
			// The whole file is compared line by line, so both the order and the number of lines
			// matter.
			Assert.Equal(attendu, File.ReadAllLines(Path.Combine(Bureau, "devis_42.txt")));
		}
	}

	[Fact]
	public void SansNumeroLeDevisDemandeSonNumero()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			// A file left from an earlier run is removed first, so the last check sees only what
			// this run wrote.
			File.Delete(Path.Combine(Bureau, "devis_.txt"));
			p.Executer("call Decompte decompteAccessoires.demandeDevis");
			// A non-admin user gets the admin alert instead of the number panel.
			Assert.True(Actif("PanelAlertes/AlerteAdmin"));
			Global.bAdmin = true;
			p.Executer("call Decompte decompteAccessoires.demandeDevis");
			Assert.True(Actif("PanelAlertes/PanelNumDevis"));
			Assert.Equal(Color.white, p.Composant<Text>("TextNumDevis").color);
			p.Executer("call Decompte decompteAccessoires.DecomptePalissades");
			// With no number typed, DecomptePalissades turns the number text red and writes
			// nothing.
			Assert.Equal(new Color(1, 0, 0), p.Composant<Text>("TextNumDevis").color);
			Assert.False(Actif("PanelAlertes/PanelDevisCree"));
			Assert.False(File.Exists(Path.Combine(Bureau, "devis_.txt")));
		}
	}

	/// <summary>
	/// Checks the four signature bytes, then reads the width and height as big-endian 32-bit
	/// integers at offsets 16 and 20 of the header; the bytes 00 00 07 80 give 1920.
	/// </summary>
	static int[] TaillePng(byte[] png)
	{
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
		return new[] { 16, 20 }.Select(i => png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3]).ToArray();
	}

	[Fact]
	public async Task LaCaptureEstEnvoyeeAuServeurPuisParCourriel()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			p.Executer("call Screenshot screenshot.takeScreenshot");
			// The upload URL is built from the server address, the uploads folder and a name
			// prefix.
			Assert.StartsWith(p.Serveur.Url + "uploads/75001-", savePHP.lastScreenshotURL);
			byte[] png = await new HttpClient().GetByteArrayAsync(savePHP.lastScreenshotURL);
			Assert.Equal(new[] { 1920, 1200 }, TaillePng(png));
			StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlue);
			// The first pixel of the downloaded image is white.
			Assert.Equal(new byte[] { 255, 255, 255 }, image.Data.Take(3).ToArray());
			Assert.True(Actif("CanvasHeader") && Actif("PanelAlertes/AlerteScreenWebPlayer"));
			Assert.False(Actif("PanelAlertes/PanneauWait"));

			// An address without @ shows the error panel and leaves the server mailbox empty.
			p.Executer("type InputScreenEmail client.exemple.fr", "call SavePHP savePHP.majEmail client.exemple.fr", "call SavePHP savePHP.sendEmail");
			Assert.True(Actif("PanelAlertes/PanelMailERROR"));
			Assert.Empty(p.Serveur.Boite);
			p.Executer("type InputScreenEmail client@exemple.fr", "call SavePHP savePHP.majEmail client@exemple.fr", "call SavePHP savePHP.sendEmail");
			ServeurArenalux.Courrier courriel = Assert.Single(p.Serveur.Boite);
			Assert.Equal("client@exemple.fr", courriel.destinataire);
			// The mail text carries the screenshot URL.
			Assert.Contains(savePHP.lastScreenshotURL, courriel.texte);
			Assert.True(Actif("PanelAlertes/PanelMailOK"));
		}
	}

	[Fact]
	public void EnAdministrateurLaCaptureVaDansLesImages()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			Global.bAdmin = true;
			string dossier = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "FreeSport-3D");
			// The folder is removed first, so Single sees only the screenshot taken here.
			if (Directory.Exists(dossier)) Directory.Delete(dossier, true);
			p.Executer("call Screenshot screenshot.takeScreenshot");
			string fichier = Assert.Single(Directory.GetFiles(dossier));
			Assert.StartsWith("75001-+33612345678--", Path.GetFileName(fichier));
			Assert.Equal(new[] { 1920, 1200 }, TaillePng(File.ReadAllBytes(fichier)));
			Assert.True(Actif("PanelAlertes/AlerteScreen"));
			// Nothing is uploaded in admin mode, so the URL stays null.
			Assert.Null(savePHP.lastScreenshotURL);
		}
	}

	[Fact]
	public void LaPhotoDeFondSImporteEtSEfface()
	{
		using (Programme p = new Programme())
		{
			// Without admin rights, the browser is not opened and the admin alert is shown.
			p.Executer("call ImportTexture importTexture.openBrowser");
			Assert.True(Actif("PanelAlertes/AlerteAdmin"));
			Assert.False(UniFileBrowser.use.fenetreOuverte);

			Global.bAdmin = true;
			Texture2D t = new Texture2D(4, 3);
			string photo = Path.Combine(Path.GetTempPath(), "fond-freesport.png");
			File.WriteAllBytes(photo, t.EncodeToPNG());
			// The file command answers the browser with the 4 x 3 PNG written just before.
			p.Executer("call ImportTexture importTexture.openBrowser", "file " + photo);
			Image fond = p.Composant<Image>("ImageFond");
			Assert.True(fond.enabled);
			Assert.Equal(new[] { 4f, 3f }, new[] { fond.sprite.rect.width, fond.sprite.rect.height });
			Assert.True(p.Composant<EMOpenCloseMotion>("PanneauSliders").ouvert && Actif("TexteEffacer"));
			// A second openBrowser while the photo is shown removes the photo and closes the
			// sliders panel.
			p.Executer("call ImportTexture importTexture.openBrowser");
			Assert.NotEqual(4f, fond.sprite.rect.width);
			Assert.False(p.Composant<EMOpenCloseMotion>("PanneauSliders").ouvert);

			// la fenêtre fermée sans fichier rend aux accessoires leur effacement (la scène refaite en admin écoute la fermeture)
			p.Executer("call Global Global.restartGame", "call Global Global.switchBAccessoiresEffacables true", "call ImportTexture importTexture.openBrowser");
			Assert.False(Global.bAccessoiresEffacables);
			// A file command with no path closes the browser with nothing chosen, which switches
			// accessory erasing back on.
			p.Executer("file");
			Assert.True(Global.bAccessoiresEffacables);
		}
	}

	[Theory]
	[InlineData("ville", "CamVille")]
	[InlineData("village", "CamVillage")]
	[InlineData("champs", "CamCampagne")]
	public void UnePhotoDAmbianceChangeDeCamera(string image, string camera)
	{
		using (Programme p = new Programme())
		{
			Global.bAdmin = true;
			p.Executer("call Global Global.switchBAccessoiresEffacables true", "call ImportTexture importTexture.clicBoutonPhoto");
			Assert.Equal(1f, p.Composant<CanvasGroup>("CanvasPhotosChoix").alpha);
			// The named image switches on its camera, which becomes the cartouche canvas camera,
			// while the footer, the panels and the main camera are turned off.
			p.Executer("call ImportTexture importTexture.afficherBGImage " + image);
			Assert.True(Actif(camera));
			Assert.Same(p.Composant<Camera>(camera), p.Composant<Canvas>("CanvasCartouche").worldCamera);
			Assert.Equal(new[] { 0f, 0f }, new[] { p.Composant<CanvasGroup>("CanvasFooter").alpha, p.Composant<CanvasGroup>("CanvasPanneaux").alpha });
			Assert.False(p.Composant<Camera>("MainCamera").enabled);
			// A second clicBoutonPhoto undoes all of this and switches accessory erasing back on.
			p.Executer("call ImportTexture importTexture.clicBoutonPhoto");
			Assert.False(Actif(camera));
			Assert.True(p.Composant<Camera>("MainCamera").enabled);
			Assert.Equal(1f, p.Composant<CanvasGroup>("CanvasFooter").alpha);
			Assert.True(Global.bAccessoiresEffacables);
		}
	}

	[Fact]
	public void LaCameraMonteAvecSaCibleEtSeBloque()
	{
		using (Programme p = new Programme())
		{
			Transform camera = Hote.Trouver("MainCamera").transform, cible = Hote.Trouver("CibleCamera").transform;
			camera.position = new Vector3(0, 10, -20);
			// Starting from y 10, changeHauteurCamera 2 leaves the camera at 8 and its target at
			// 2, and bloquerCamera sets the lock flag.
			p.Executer("call ImportTexture importTexture.changeHauteurCamera 2", "call ImportTexture importTexture.bloquerCamera true");
			Assert.Equal(new[] { 8f, 2f }, new[] { camera.position.y, cible.position.y });
			Assert.True(Global.bBloquerCamera);
		}
	}
}
