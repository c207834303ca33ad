using UnityEngine;

//but bresilien : sur le parent de sa grille
public class butBr : MonoBehaviour {

	public GameObject selection;

	public void activerGrille(bool bEtat) {
		selection.SetActive(bEtat);
	}
}
