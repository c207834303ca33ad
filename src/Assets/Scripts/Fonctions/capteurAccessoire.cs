/*
 * Acts as a drop target on a fence for a dragged accessory. OnDragOver, while
 * Global.bDragAccessoire is set, creates a red box preview sized by Global.tailleAccessoireInsert
 * and records this object in Global.CapteurReceptionAccessoire. OnDragOut and OnDisable both
 * destroy the preview and clear that global.
 */
using UnityEngine;

public class capteurAccessoire : MonoBehaviour {
	public bool rotatePlacedObject;
	GameObject bloc;
	/// <summary>
	/// Stays -1 until setIndiceBloc is called.
	/// </summary>
	public int indiceBloc = -1;

	public void setIndiceBloc(int indice) {
		indiceBloc = indice;
	}

	public int getIndiceBloc () {
		return indiceBloc;
	}

	void OnDragOver (GameObject draggedObject)
	{
		if (Global.bDragAccessoire) {
			
			bloc = (GameObject)Instantiate (Resources.Load ("objets/utils/conteneurBoiteRouge"), transform.position, Quaternion.Euler (0, 0f, 0));
			int modif = Global.tailleAccessoireInsert;
			// The grandparent's name picks the axis. On left and right sides the insert size
			// stretches along z; everywhere else it stretches along x.
			if ((this.gameObject.transform.parent.parent.name.Contains ("Gauche")) || (this.gameObject.transform.parent.parent.name.Contains ("Droite"))) {
				bloc.transform.localScale = new Vector3 (0.5f, 1f, modif);
			} else {
				bloc.transform.localScale = new Vector3 (modif, 1f, 0.5f);
			}
			Global.CapteurReceptionAccessoire = this.gameObject;	
		}
	}

	void OnDragOut (GameObject draggedObject)
	{
		if ((Global.bDragAccessoireLache) || (Global.bDragAccessoire)) {
			Global.bDragAccessoireLache = false;
			Destroy (bloc);
			Global.CapteurReceptionAccessoire = null;
		}
	}

	public void OnDisable() {
		Global.bDragAccessoireLache = false;
		Destroy (bloc);
		Global.CapteurReceptionAccessoire = null;
	}
}
