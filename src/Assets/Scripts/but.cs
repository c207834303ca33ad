using UnityEngine;

//but (fronton) : enfant 0 = structure
//  0 cote gauche, 1 cote droit (0 cadres, 1 demi-ouvert, 2 ouvert, 3 portillon, 4 passage PMR)
//  2 fond bas, 3 fond haut (0 acier, 1 bois, 2 plastique, 3 inox)
//  4 panier principal, 5 grilles hautes, 6 panier basket (par hauteur), 7 personnages, 8 lignes du terrain
public class but : MonoBehaviour {

	public UltimateOrbitCamera cameraBut;
	public GameObject pareFilet; //enfants : filet 4m, 5m, 6m

	void Start () {
		majBut(2);
		majFondBut(0);
		// Each side keeps its own basket height in Global, so a rebuilt goal shows the height
		// chosen before.
		majPanierBasketBut(estGauche() ? Global.hauteurPanierBasketGauche : Global.hauteurPanierBasketDroite);
		affichePaniersButPrincipal();
	}

	// le but cliqué est celui que le panneau du but change
	void OnClick() {
		Global.coteTerrainChoisi = transform.parent.GetComponent<fronton>().getLigneActu();
	}

	bool estGauche() {
		// ligneActu 2 is the left line; fronton.Start switches to 3 only when its object name
		// contains Droite.
		return transform.parent.GetComponent<fronton>().getLigneActu() == 2;
	}

	Transform structure(int indice) {
		return transform.GetChild(0).GetChild(indice);
	}

	/// <summary>
	/// An out-of-range indice, such as -1, hides every child.
	/// </summary>
	void afficheSeul(Transform parent, int indice) {
		for (int i = 0; i < parent.childCount; i++) {
			parent.GetChild(i).gameObject.SetActive(i == indice);
		}
	}

	public void majBut(int coteBut) {
		//les 2 cotes du but
		if (estGauche()) {
			afficheSeul(structure(0), Global.butGaucheRemplissageCoteGauche);
			afficheSeul(structure(1), Global.butGaucheRemplissageCoteDroite);
		} else {
			afficheSeul(structure(0), Global.butDroiteRemplissageCoteGauche);
			afficheSeul(structure(1), Global.butDroiteRemplissageCoteDroite);
		}
	}

	public void majFondBut(int fond) {
		bool gauche = estGauche();
		if (fond == 0) {
			afficheSeul(structure(2), gauche ? Global.butGaucheRemplissageBas : Global.butDroiteRemplissageBas);
		} else {
			bool bGrilleHaute = gauche ? Global.bGrilleHauteButGauche : Global.bGrilleHauteButDroite;
			// Without the high grid, -1 hides every top panel.
			afficheSeul(structure(3), bGrilleHaute ? (gauche ? Global.butGaucheRemplissageHaut : Global.butDroiteRemplissageHaut) : -1);
		}
	}

	public void majPanierBasketBut(int hauteur) {
		if (estGauche()) {
			Global.hauteurPanierBasketGauche = hauteur;
			Global.bPanierBasketGauche = hauteur > 0;
		} else {
			Global.hauteurPanierBasketDroite = hauteur;
			Global.bPanierBasketDroite = hauteur > 0;
		}
		structure(6).gameObject.SetActive(hauteur > 0);
		// Height 0 gives indice -1, so no basket is shown; height 1 shows child 0.
		afficheSeul(structure(6), hauteur - 1);
	}

	public void affichePaniersButPrincipal() {
		bool gauche = estGauche();
		structure(4).gameObject.SetActive(gauche ? Global.bButPanierBasketPrincipalGauche : Global.bButPanierBasketPrincipalDroite);
		structure(5).gameObject.SetActive(gauche ? Global.bGrilleHauteButGauche : Global.bGrilleHauteButDroite);
		majFondBut(1);
	}

	public void affichePersosSeconds() {
		GameObject persos = structure(7).GetChild(1).gameObject;
		persos.SetActive(!persos.activeSelf);
	}

	public void majPareFilet() {
		int hauteur = estGauche() ? Global.hauteurPareBallonDefaut2 : Global.hauteurPareBallonDefaut3;
		// Heights 4, 5 and 6 map to children 0, 1 and 2; a height under 4 shows no net.
		afficheSeul(pareFilet.transform, hauteur - 4);
	}
}
