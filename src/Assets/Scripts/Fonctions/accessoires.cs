/*
 * Handles one accessory placed on a fence side. A click that does not land on a UI element, while
 * Global.bAccessoiresEffacables is set, passes the object to the supprimeAccessoire script and
 * shows the accessory alert. Start must run first, because it looks up the alert panel and that
 * script. The two refresh methods each show at most one child variant of a child grid, chosen from
 * the per-side heights in Global. Both first call definirParent, which stores the side number that
 * majPareFilet's switch and recupTaillePareBallon read.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class accessoires : MonoBehaviour {
	private GameObject palissadeParent;
	/// <summary>
	/// Side number 0 to 3. It stays 0 if the parent name never matches, and keeps its last value
	/// when a later call finds no match.
	/// </summary>
	private int palissadeFronton;
	public bool bHorsLigne;
	/// <summary>
	/// Stays -1 until set from outside, and is passed unchanged to lancerAlerte as the position
	/// index.
	/// </summary>
	public int indicePos = -1;
	public string nomAccessoire = string.Empty;

	public supprimeAccessoire scriptSuppression;
	public CanvasGroup PanneauAlertes;
	public GameObject AlerteAccessoire;

	// Use this for initialization
	void Start () {
		PanneauAlertes = GameObject.Find ("PanelAlertes").GetComponent<CanvasGroup> ();
		// The seventh child (index 6) of the alert panel is taken as the accessory alert.
		AlerteAccessoire = GameObject.Find ("PanelAlertes").transform.GetChild (6).gameObject;
		scriptSuppression = GameObject.Find ("CanvasAlertes").GetComponent<supprimeAccessoire> ();
	}

	// Update is called once per frame
	void Update () {

	}

	void OnClick() {
		// Clicks that land on a UI element are ignored, so pressing the UI over an accessory does
		// not also start a deletion.
		if (EventSystem.current.IsPointerOverGameObject () == false) {
			if (Global.bAccessoiresEffacables) {
				palissadeParent = this.gameObject.transform.parent.gameObject;
				int indice = this.gameObject.GetComponent<accessoires> ().indicePos;
				string nom = this.gameObject.GetComponent<accessoires> ().nomAccessoire;
				scriptSuppression.lancerAlerte (this.gameObject, palissadeParent, nom, indice);
				afficheAlerte ();
			}
		}
	}

	void afficheAlerte() {
		// All three CanvasGroup settings are needed: alpha alone would show the panel but leave it
		// unclickable.
		PanneauAlertes.alpha = 1;
		PanneauAlertes.interactable = true; 
		PanneauAlertes.blocksRaycasts = true;
		AlerteAccessoire.SetActive (true);
	}

	void definirParent() {
		palissadeParent = this.gameObject.transform.parent.gameObject;
		// The checks run in order, so a parent name containing both "Bas" and "Gauche" gives side
		// 1.
		if (palissadeParent.name.Contains ("Bas")) {
			palissadeFronton = 1;
		} else if (palissadeParent.name.Contains ("Gauche")) {
			palissadeFronton = 2;
		} else if (palissadeParent.name.Contains ("Droite")) {
			palissadeFronton = 3;
		}
	}

	public void majPareFilet() {
		grilleparefilet45 gParefilet = this.gameObject.GetComponentInChildren<grilleparefilet45> ();
		if (gParefilet != null) {

			// All five variants are hidden first, so each call ends with no more than one of them
			// shown.
			gParefilet.transform.GetChild (0).gameObject.SetActive (false);
			gParefilet.transform.GetChild (1).gameObject.SetActive (false);
			gParefilet.transform.GetChild (2).gameObject.SetActive (false);
			gParefilet.transform.GetChild (3).gameObject.SetActive (false);
			gParefilet.transform.GetChild (4).gameObject.SetActive (false);

			grilleparefilet140 gParefilet140 = this.gameObject.GetComponentInChildren<grilleparefilet140> ();
			if (gParefilet140 != null) {
				gParefilet140.transform.GetChild (0).gameObject.SetActive (false);
				gParefilet140.transform.GetChild (1).gameObject.SetActive (false);
				gParefilet140.transform.GetChild (2).gameObject.SetActive (false);


				// The side is resolved only once both grids are found, because the switch below
				// reads it.
				definirParent ();

				switch (palissadeFronton) {
				case 0:
			
					// The height is turned into a child index. With frames at 2 or less and a
					// pare-ballon height of 4, child 2 of the first grid is shown. With frames at
					// 3 and a height of 5, child 1 of the 140 grid is shown. With frames at 3 and
					// a height of 3 or less, nothing is shown.
					if (Global.hauteurCadresDefaut0 <= 2) {
						if (Global.hauteurPareBallonDefaut0 > 0) {
							gParefilet.transform.GetChild (Global.hauteurPareBallonDefaut0 - 2).gameObject.SetActive (true);// gParefilet
						}
					} else if ((Global.hauteurCadresDefaut0 == 3) && (Global.hauteurPareBallonDefaut0 > 3)) {
						gParefilet140.transform.GetChild (Global.hauteurPareBallonDefaut0 - 4).gameObject.SetActive (true);//gParefilet140
					}
					break;
				case 1:
					
					if (Global.hauteurCadresDefaut1 <= 2) {
						if (Global.hauteurPareBallonDefaut1 > 0) {
							gParefilet.transform.GetChild (Global.hauteurPareBallonDefaut1 - 2).gameObject.SetActive (true);// gParefilet
						}
					} else if ((Global.hauteurCadresDefaut1 == 3) && (Global.hauteurPareBallonDefaut1 > 3)) {
						gParefilet140.transform.GetChild (Global.hauteurPareBallonDefaut1 - 4).gameObject.SetActive (true);//gParefilet140
					}
					break;
				case 2:
					
					if (Global.hauteurCadresDefaut2 <= 2) {
						if (Global.hauteurPareBallonDefaut2 > 0) {
							gParefilet.transform.GetChild (Global.hauteurPareBallonDefaut2 - 2).gameObject.SetActive (true);// gParefilet
						}
					} else if ((Global.hauteurCadresDefaut2 == 3) && (Global.hauteurPareBallonDefaut2 > 3)) {
						gParefilet140.transform.GetChild (Global.hauteurPareBallonDefaut2 - 4).gameObject.SetActive (true);//gParefilet140
					}
					break;
				case 3:
					
					if (Global.hauteurCadresDefaut3 <= 2) {
						if (Global.hauteurPareBallonDefaut3 > 0) {
							gParefilet.transform.GetChild (Global.hauteurPareBallonDefaut3 - 2).gameObject.SetActive (true);// gParefilet
						}
					} else if ((Global.hauteurCadresDefaut3 == 3) && (Global.hauteurPareBallonDefaut3 > 3)) {
						gParefilet140.transform.GetChild (Global.hauteurPareBallonDefaut3 - 4).gameObject.SetActive (true);//gParefilet140
					}
					break;
				}
			}
		}
	}


	/// <summary>
	/// The five attachment variants are always hidden. Only when bAfficher is true is one shown,
	/// chosen by the pare-ballon height of the resolved side.
	/// </summary>
	public void affMasqueAttaches(bool bAfficher)
	{
		poteauAttaches c = this.gameObject.GetComponentInChildren<poteauAttaches> ();
		if (c != null) {
			c.transform.GetChild (0).gameObject.SetActive (false);
			c.transform.GetChild (1).gameObject.SetActive (false);
			c.transform.GetChild (2).gameObject.SetActive (false);
			c.transform.GetChild (3).gameObject.SetActive (false);
			c.transform.GetChild (4).gameObject.SetActive (false);
			if (bAfficher) {
				definirParent ();
				int[] tailles = recupTaillePareBallon ();
				// Slot 0 holds the pare-ballon height and slot 1 the frame height. A height of 3
				// with frames at 2 shows child 1, while 3 with frames at 3 shows nothing. Heights
				// 4 to 6 show children 2 to 4 whatever the frames are.
				switch (tailles [0]) {
				case 2:
					if (tailles [1] < tailles [0]) {
						c.transform.GetChild (0).gameObject.SetActive (true);
					}
					break;
				case 3:
					if (tailles [1] < tailles [0]) {
						c.transform.GetChild (1).gameObject.SetActive (true);
					}
					break;
				case 4:
					c.transform.GetChild (2).gameObject.SetActive (true);
					break;
				case 5:
					c.transform.GetChild (3).gameObject.SetActive (true);
					break;
				case 6:
					c.transform.GetChild (4).gameObject.SetActive (true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns {pare-ballon height, frame height} for palissadeFronton. Any side number outside 0
	/// to 3 falls back to the side 0 values.
	/// </summary>
	int[] recupTaillePareBallon() {
		int hauteurPareBallon;
		int hauteurCadre;
		switch (palissadeFronton) {
		case 0:
			hauteurPareBallon = Global.hauteurPareBallonDefaut0;
			hauteurCadre = Global.hauteurCadresDefaut0;
			break;
		case 1:
			hauteurPareBallon = Global.hauteurPareBallonDefaut1;
			hauteurCadre = Global.hauteurCadresDefaut1;
			break;
		case 2:
			hauteurPareBallon = Global.hauteurPareBallonDefaut2;
			hauteurCadre = Global.hauteurCadresDefaut2;
			break;
		case 3:
			hauteurPareBallon = Global.hauteurPareBallonDefaut3;
			hauteurCadre = Global.hauteurCadresDefaut3;
			break;
		default:
			hauteurPareBallon = Global.hauteurPareBallonDefaut0;
			hauteurCadre = Global.hauteurCadresDefaut0;
			break;
		}

		int[] tailles = new int[2];
		tailles [0] = hauteurPareBallon;
		tailles [1] = hauteurCadre;
		return tailles;
	}
}
