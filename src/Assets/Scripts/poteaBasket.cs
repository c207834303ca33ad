using UnityEngine;

//poteau de basket lateral (objets/poteauBasket) : enfants 0 et 1 = panier par hauteur, puis les attaches
public class poteaBasket : MonoBehaviour {

	public int palissadeFronton;
	public int indice;

	//attaches du filet pare-ballon, comme poteau.affMasqueAttaches
	public void affMasqueAttaches(bool bAfficher, palissade pal) {
		poteauAttaches attaches = gameObject.GetComponentInChildren<poteauAttaches>();
		if (attaches == null) {
			return;
		}
		for (int i = 0; i < 5; i++) {
			attaches.transform.GetChild(i).gameObject.SetActive(false);
		}
		if (bAfficher) {
			int hauteurPB = palissadeFronton == 1 ? Global.hauteurPareBallonDefaut1 : Global.hauteurPareBallonDefaut0;
			int hauteurCadres = Mathf.Max(pal.getHauteurPrecNextGrille(indice, -1), pal.getHauteurPrecNextGrille(indice, 1));
			if (hauteurPB >= 4 || (hauteurPB >= 2 && hauteurCadres < hauteurPB)) {
				attaches.transform.GetChild(hauteurPB - 2).gameObject.SetActive(true);
			}
		}
	}
}
