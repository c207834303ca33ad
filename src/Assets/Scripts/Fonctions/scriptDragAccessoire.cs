using UnityEngine;

//icone d'accessoire a glisser sur un bloc capteur (messages OnDragStart / OnDragEnd, comme capteurAccessoire)
public class scriptDragAccessoire : MonoBehaviour {

	public string prefixe;             //"accessoirePortail", "accessoirePMR"... vide pour un accessoire sans taille
	public string nomAccessoire;       //prefab porte par l'icone
	public GameObject[] conteneursCapteurs; //capteurs ou l'icone se pose (par taille 1m, 2m, 3m quand il y a un prefixe)
	int taille = 2;

	public void changeTailleAccessoire(int valeur) {
		taille = valeur;
		nomAccessoire = prefixe + valeur + "m";
	}

	void afficherCapteurs(bool bAfficher) {
		for (int i = 0; i < conteneursCapteurs.Length; i++) {
			if (string.IsNullOrEmpty(prefixe) || i == taille - 1) {
				conteneursCapteurs[i].SetActive(bAfficher);
			}
		}
	}

	void OnDragStart() {
		Global.bDragAccessoire = true;
		afficherCapteurs(true);
	}

	void OnDragEnd() {
		GameObject capteur = Global.CapteurReceptionAccessoire;
		if (capteur != null) {
			int indice = capteur.GetComponent<capteurAccessoire>().indiceBloc;
			string ligne = capteur.transform.parent.parent.name;
			if (ligne.Contains("Haut")) {
				GameObject.Find("PalissadeHaut").GetComponent<palissade>().ajoutAccessoire(nomAccessoire, indice);
			} else if (ligne.Contains("Bas")) {
				GameObject.Find("palissadeBas").GetComponent<palissade>().ajoutAccessoire(nomAccessoire, indice);
			} else if (ligne.Contains("Gauche")) {
				GameObject.Find("FrontonGauche").GetComponent<fronton>().ajoutAccessoire(nomAccessoire, indice);
			} else if (ligne.Contains("Droite")) {
				GameObject.Find("FrontonDroite").GetComponent<fronton>().ajoutAccessoire(nomAccessoire, indice);
			}
			Global.bDragAccessoireLache = true;
		}
		Global.bDragAccessoire = false;
		afficherCapteurs(false);
	}
}
