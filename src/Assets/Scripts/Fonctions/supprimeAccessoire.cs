/*
 * Holds one pending accessory deletion. lancerAlerte stores the object, its row, its name and its
 * index. confirmerSuppression then destroys the object, updates the row's palissade (or its
 * fronton if it has no palissade) and hides the alert panel.
 */
using UnityEngine;

//alerte de suppression d'un accessoire (sur "CanvasAlertes")
public class supprimeAccessoire : MonoBehaviour {

	public CanvasGroup PanneauAlertes;
	public GameObject AlerteAccessoire;

	GameObject accessoireASupprimer;
	GameObject ligneAccessoire;
	string nomAccessoire;
	int indiceAccessoire;

	public void lancerAlerte(GameObject accessoire, GameObject ligne, string nom, int indice) {
		accessoireASupprimer = accessoire;
		ligneAccessoire = ligne;
		nomAccessoire = nom;
		indiceAccessoire = indice;
	}

	//bouton de confirmation de l'alerte
	public void confirmerSuppression() {
		// The field is cleared after the first confirmation, so a second click does not update the
		// row again. The panel is still hidden.
		if (accessoireASupprimer != null) {
			Destroy(accessoireASupprimer);
			palissade pal = ligneAccessoire.GetComponent<palissade>();
			if (pal != null) {
				pal.suppressionAccessoire(nomAccessoire, indiceAccessoire);
			} else {
				ligneAccessoire.GetComponent<fronton>().suppressionAccessoire(nomAccessoire, indiceAccessoire);
			}
			accessoireASupprimer = null;
		}
		AlerteAccessoire.SetActive(false);
		PanneauAlertes.alpha = 0;
		PanneauAlertes.interactable = false;
		PanneauAlertes.blocksRaycasts = false;
	}
}
