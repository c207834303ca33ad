/*
 * These tests drive the project lifecycle end to end: new project, save, variants, reopening by
 * code, code recovery and the version check. Each test builds a fresh Programme, types into fields
 * and calls handlers through host commands. It then checks both the scene and what the server
 * recorded: projects, their saved parts and the outbox. Modifier applies one fixed set of edits.
 * Etat reduces the visible arena to a sorted list of strings for before/after comparison.
 * SansServeur makes server calls fail for the duration of one action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProjetTests
{
	/// <summary>
	/// Computed once, in the same format the game uses in the project banner and the variant list.
	/// </summary>
	static readonly string Aujourdhui = DateTime.Now.ToString("dd/MM/yyyy");

	// une option, une couleur, une grille et un poteau personnalisés, un portillon
	static void Modifier(Programme p)
	{
		// Grid and post edits must be bracketed: editing is enabled before the click and disabled
		// after deselecting. The values asserted for the Grilles, Poteaux and Accessoires parts in
		// the save test come from exactly these steps.
		p.Executer("call PalissadeHaut palissade.switchBVolley false",
			"call MajUICouleurs majUIcouleurs.selectionnerObjet 3", "call MajUICouleurs majUIcouleurs.changeCouleur 4",
			"call Global Global.changeGrilleEditable true", "click PalissadeHaut/2/grille", "call Global Global.changeHauteurGrille 3",
			"call Global Global.changeTypeGrille 1", "call Global Global.desactiverGrilleSelec", "call Global Global.changeGrilleEditable false",
			"call Global Global.changePoteauEditable true", "click PalissadeHaut/3", "call Global Global.doublerPoteau true",
			"call Global Global.desactiverPoteauSelec", "call Global Global.changePoteauEditable false",
			"drag DragInsertAccessoirePortail ConteneurCapteurs2m/Capteurs2mHaut/2", "drag DragInsertAccessoireAppuiVelo ConteneurCapteursVeloDroite/1");
	}

	// l'arène telle qu'on la voit : les objets des quatre lignes, les réglages, les couleurs, la piste
	static List<string> Etat()
	{
		List<string> etat = new List<string>();
		foreach (string ligne in new[] { "PalissadeHaut", "palissadeBas", "FrontonGauche", "FrontonDroite" })
		{
			// The true argument includes inactive children. Prefixing each entry with its line
			// keeps identical objects under different lines distinct.
			foreach (Transform t in Hote.Trouver(ligne).GetComponentsInChildren<Transform>(true)) etat.Add(ligne + " " + Hote.Ligne(t.gameObject, 0));
		}
		majUIcouleurs c = Hote.Trouver("MajUICouleurs").GetComponent<majUIcouleurs>();
		etat.Add("couleurs " + c.indiceCouleurPoteaux + " " + c.indiceCouleurGrilles + " " + c.indiceCouleurTerrain + " " + c.matPoteaux.color);
		etat.Add("globales " + Global.bVolley + " " + Global.angleType + " " + Global.typeGrille + " " + Global.hauteurCadresDefaut0);
		piste pi = Hote.Trouver("Piste").GetComponent<piste>();
		etat.Add("piste " + pi.longueurPF + " " + pi.largeurPF + " " + pi.nbCouloirs + " " + pi.largeurCouloirs + " " + piste.longueurTerrain);
		// Ordinal sorting makes the comparison independent of child enumeration order and of the
		// current culture.
		etat.Sort(StringComparer.Ordinal);
		return etat;
	}

	// le serveur ne répond plus (chaque .php en 404, sans texte) le temps de l'action
	static void SansServeur(Programme p, Action action)
	{
		savePHP php = p.Composant<savePHP>("SavePHP");
		string url = php.url;
		// Appending a path segment makes every request miss. The original URL is put back
		// afterwards, so later commands reach the server again.
		php.url = url + "hors-service/";
		action();
		php.url = url;
	}

	[Fact]
	public void UnNouveauProjetOuvreLArene()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			ServeurArenalux.Projet projet = Assert.Single(p.Serveur.Projets);
			// The server receives the phone in international form: 0612345678 is stored as
			// 33612345678.
			Assert.Equal(new[] { "33612345678", "75001", "Paris", "Dupont" }, new[] { projet.telephone, projet.CP, projet.ville, projet.nom });
			Assert.Equal("- Code " + projet.code + " du " + Aujourdhui, Programme.Texte("CartoucheCodeProjet"));
			Assert.False(Hote.Trouver("PanneauAccueil").activeSelf);
			// A new project starts with eleven posts on each long side and one goal at each end.
			Assert.Equal(11, Hote.Trouver("PalissadeHaut").GetComponentsInChildren<poteau>().Length);
			Assert.Equal(11, Hote.Trouver("palissadeBas").GetComponentsInChildren<poteau>().Length);
			Assert.Single(Hote.Trouver("FrontonGauche").GetComponentsInChildren<but>());
			Assert.Single(Hote.Trouver("FrontonDroite").GetComponentsInChildren<but>());
			// 21,3 m d'objets + 2 m d'angles + 0,4 m du passage PMR du but droit ; 12,2 m + 2 x 1,1 m d'angles
			Assert.Equal("23.7 m", Programme.Texte("ValueLongueur"));
			Assert.Equal("14.4 m", Programme.Texte("ValueLargeur"));
		}
	}

	[Fact]
	public void SansTelephoneLeFormulaireResteOuvert()
	{
		using (Programme p = new Programme())
		{
			// The first attempt has no phone at all and the second has a phone containing a
			// letter. Neither creates a project.
			p.Executer("type InputCP 75001", "call Accueil accueil.nouveauProjet", "type InputTelephone 06a", "call Accueil accueil.nouveauProjet");
			Assert.Empty(p.Serveur.Projets);
			Assert.True(Hote.Trouver("PanneauAccueil").activeSelf);
		}
	}

	// le serveur ne répond pas : le formulaire reste ouvert, et le bouton resservira
	[Fact]
	public void SansServeurLeNouveauProjetPeutEtreRelance()
	{
		using (Programme p = new Programme())
		{
			SansServeur(p, p.NouveauProjet);
			Assert.True(Hote.Trouver("PanneauAccueil").activeSelf);
			// The retry only presses the button again. The fields still hold what NouveauProjet
			// typed during the failed attempt.
			p.Executer("call Accueil accueil.nouveauProjet");
			Assert.Single(p.Serveur.Projets);
			Assert.False(Hote.Trouver("PanneauAccueil").activeSelf);
		}
	}

	[Fact]
	public void UnTelephoneConnuMontreLeRenvoiDesCodes()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			Assert.False(Hote.Trouver("BoutonRenvoiCode").activeSelf);
			p.Executer("call Global Global.restartGame");
			// The second project reuses the same phone, so the server now knows it and the resend
			// button appears.
			p.NouveauProjet();
			Assert.Equal(2, p.Serveur.Projets.Count);
			Assert.True(Hote.Trouver("BoutonRenvoiCode").activeSelf);
		}
	}

	[Fact]
	public void LaSauvegardeGardeToutPuisCreeUneVariante()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			Modifier(p);
			p.Executer("call SavePHP savePHP.sauvegardeProjet");
			ServeurArenalux.Projet projet = Assert.Single(p.Serveur.Projets);
			// These counts pin the save format: adding or removing a saved value breaks them. In
			// the list parts, fields are separated by "/-/" and each record ends with "//--//".
			Assert.Equal(13, projet.parties["Piste.php"].Count);
			List<string> globales = projet.parties["Globales.php"];
			Assert.Equal(38, globales.Count);
			Assert.Equal("0", globales[0]);
			Assert.Equal(new[] { "4", "4", "4", "8", "0", "0", "0" }, projet.parties["Couleurs.php"]);
			Assert.Equal(new[] { "1/-/0/-/3/-/1/-/6/-/0//--//" }, projet.parties["Grilles"]);
			Assert.Contains("1/-/13/-/0/-/0//--//", projet.parties["Poteaux"]);
			Assert.Equal(new[] { "accessoirePortail2m/-/25/-/0//--//", "accessoireAppuiVelo/-/9/-/3//--//" }, projet.parties["Accessoires"]);
			Assert.True(Hote.Trouver("PanelAlertes/AlerteSave").activeSelf);
			// The first save stays version 0 of the project.
			Assert.EndsWith(" v.0", Programme.Texte("CartoucheCodeProjet"));

			// sans réponse du serveur, pas de variante
			SansServeur(p, () => p.Executer("call SavePHP savePHP.sauvegardeProjet"));
			Assert.Single(p.Serveur.Projets);

			// Saving an already saved project creates a new project whose idParent points to the
			// first one, instead of overwriting it. The banner moves to v.1.
			p.Executer("call SavePHP savePHP.sauvegardeProjet");
			Assert.Equal(2, p.Serveur.Projets.Count);
			Assert.Equal(projet.id, p.Serveur.Projets[1].idParent);
			Assert.Equal(13, p.Serveur.Projets[1].parties["Piste.php"].Count);
			Assert.Equal("Variante 1 créée à l'instant", Hote.Trouver("DropdownVariantes").GetComponent<Dropdown>().options.Last().text);
			Assert.EndsWith(" v.1", Programme.Texte("CartoucheCodeProjet"));
		}
	}

	[Fact]
	public void UnProjetSOuvreParSonCodeTelQuIlAEteSauve()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			Modifier(p);
			// Two saves produce a base and one variant. Reopening by code must list both and load
			// the latest.
			p.Executer("call SavePHP savePHP.sauvegardeProjet", "call SavePHP savePHP.sauvegardeProjet");
			List<string> avant = Etat();
			p.Executer("call Global Global.restartGame", "type TextCode " + p.Serveur.Projets[0].code, "call SavePHP savePHP.testCode false");
			// Comparing Etat before and after proves that objects, settings, colours and track all
			// survive the round trip.
			Assert.Equal(avant, Etat());
			Assert.Equal("off", Programme.Texte("ToggleVolley"));
			Assert.Equal("1 [Version de Base | Variante 1 du " + Aujourdhui + "]", Programme.Texte("DropdownVariantes"));
			Assert.EndsWith(" v.1", Programme.Texte("CartoucheCodeProjet"));
		}
	}

	// une réponse vide pour la piste : le projet s'ouvre quand même, avec ses autres parties
	[Fact]
	public void UnProjetSOuvreSansSaPiste()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			p.Executer("call PalissadeHaut palissade.switchBVolley false", "call SavePHP savePHP.sauvegardeProjet", "call Global Global.restartGame");
			// Emptying the stored Piste part makes the server answer the track request with
			// nothing.
			p.Serveur.Projets[0].parties["Piste.php"].Clear();
			p.Executer("type TextCode " + p.Serveur.Projets[0].code, "call SavePHP savePHP.testCode false");
			Assert.False(Hote.Trouver("PanneauAccueil").activeSelf);
			Assert.Equal("off", Programme.Texte("ToggleVolley"));
			poteau[] poteaux = Hote.Trouver("PalissadeHaut").GetComponentsInChildren<poteau>();
			Assert.NotEmpty(poteaux);
			// Volley was switched off before saving, so no post may come back with bVolley set.
			Assert.DoesNotContain(poteaux, x => x.bVolley);
		}
	}

	[Fact]
	public void UnCodeInconnuNOuvreRien()
	{
		using (Programme p = new Programme())
		{
			p.Executer("type TextCode ZZZZZZ", "call SavePHP savePHP.testCode false");
			Assert.True(Hote.Trouver("PanneauAccueil").activeSelf);
			// The scene stays empty: no post is built for an unknown code.
			Assert.Empty(Hote.Trouver("PalissadeHaut").GetComponentsInChildren<poteau>());
		}
	}

	[Fact]
	public void UneVarianteAncienneSeChargeSansPouvoirEtreSauvee()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			p.Executer("call SavePHP savePHP.sauvegardeProjet", "call PalissadeHaut palissade.switchBVolley false", "call SavePHP savePHP.sauvegardeProjet");
			// Index 0 is the base, saved before volley was switched off, so exactly one volley
			// post reappears. An older variant cannot be saved, so the button is disabled. Index 1
			// reloads the latest variant and enables it again.
			p.Executer("call DropdownVariantes Dropdown.set_value 0");
			Assert.Single(Hote.Trouver("PalissadeHaut").GetComponentsInChildren<poteau>(), x => x.bVolley);
			Assert.False(Hote.Trouver("BtnSauvegarder").GetComponent<Button>().interactable);
			p.Executer("call DropdownVariantes Dropdown.set_value 1");
			Assert.DoesNotContain(Hote.Trouver("PalissadeHaut").GetComponentsInChildren<poteau>(), x => x.bVolley);
			Assert.True(Hote.Trouver("BtnSauvegarder").GetComponent<Button>().interactable);
		}
	}

	[Fact]
	public void LeCodeOublieArriveDansLaBoiteDEnvoi()
	{
		using (Programme p = new Programme())
		{
			p.NouveauProjet();
			string code = p.Serveur.Projets[0].code;
			p.Executer("call Global Global.restartGame", "type InputRappelTel 0612345678", "type InputRappelCP 75001", "call SavePHP savePHP.recoverCode");
			Assert.Contains(code, Assert.Single(p.Serveur.Boite).texte);
			// A phone that matches no project sends nothing, so the outbox still holds one
			// message.
			p.Executer("type InputRappelTel 699999999", "call SavePHP savePHP.recoverCode");
			Assert.Single(p.Serveur.Boite);

			// un autre projet du même téléphone, ailleurs : le renvoi envoie les codes de tous ses projets
			p.Executer("type InputTelephone 0612345678", "type InputCP 75002", "type InputVille Lyon", "call Accueil accueil.nouveauProjet", "call SavePHP savePHP.renvoiCodeProject");
			// All codes for the phone are sent, in creation order and separated by commas,
			// regardless of postcode. The resend button hides afterwards.
			Assert.Equal("Vos codes FreeSport-3D : " + code + ", " + p.Serveur.Projets[1].code, p.Serveur.Boite.Last().texte);
			Assert.False(Hote.Trouver("BoutonRenvoiCode").activeSelf);
		}
	}

	[Theory]
	[InlineData("3.0", "Vous disposez de la dernière version de l'application : 3.0")]
	[InlineData("3.1", "Votre version de l'application n'est pas à jour (3.0). Veuillez contacter Arenalux pour obtenir la dernière version : 3.1")]
	public void LaVersionEstComparéeACelleDuServeur(string versionServeur, string attendu)
	{
		// The server version is passed to the Programme constructor. An equal version gives the
		// up-to-date message, and a newer one gives the message quoting both versions.
		using (Programme p = new Programme(versionServeur))
		{
			Assert.Equal(attendu, Programme.Texte("TexteVersion"));
		}
	}
}
