/*
 * Opens or closes a drop-down menu by playing its animation forwards or in reverse, and lets its
 * CanvasGroup catch clicks only while the menu is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenCloseMenus : MonoBehaviour {

	CanvasGroup canvasRaycast;

	// Use this for initialization
	void Start () {
	
		canvasRaycast = gameObject.GetComponent<CanvasGroup>();

	}
	
	public void lancerAnim (bool bOuvrir)
	{
		if (bOuvrir) {
			GetComponent<Animation> ().Play ("AnimMenusDeroulants");

		} else {
			GetComponent<Animation> ().Play ("AnimMenusDeroulantsReverse");
		}

		if (canvasRaycast != null) 
		{
			canvasRaycast.blocksRaycasts = bOuvrir;
		}

	}
}
