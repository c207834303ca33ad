/*
 * Prepares the screen for a high-resolution capture and restores it afterwards. takeScreenshot
 * hides the header, footer and panels, sets a white background, shows the title block and asks the
 * main camera's takeScreenshot component to capture. screen reverses these steps and opens the
 * alert panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class screenshot : MonoBehaviour {


	public CaptureAndSave.CaptureAndSave gestionScreenshot;



	public GameObject canvaHeader;
	public GameObject canvaFooter;
	public GameObject canvaPanneaux;
	public CanvasGroup canvaCartouche;

	public CanvasGroup PanneauAlertes;
	public GameObject AlerteScreen;
	public GameObject AlerteScreenWebPlayer;

	public InputField inputEmail;

	public GameObject boutonFull;
	public GameObject boutonScreen;

	public Global scriptGlobal;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void takeScreenshot()
	{


		canvaHeader.SetActive(false);
		canvaFooter.SetActive(false);
		canvaPanneaux.SetActive(false);

		Camera.main.backgroundColor = new Color (1, 1, 1);

		canvaCartouche.alpha = 1;
		// Needs a takeScreenshot component on the camera tagged as main.
		Camera.main.GetComponent<takeScreenshot> ().TakeHiResShot ();	

	}

	public void screen()
	{
		
		canvaHeader.SetActive(true);
		canvaFooter.SetActive(true);
		canvaPanneaux.SetActive(true);
		canvaCartouche.alpha = 0;

		PanneauAlertes.alpha = 1;
		PanneauAlertes.interactable = true;
		PanneauAlertes.blocksRaycasts = true;

		Camera.main.backgroundColor = new Color (0.451f, 0.686f, 0.835f);

		// Admins get AlerteScreen; other users get the web player alert, with the email field
		// focused.
		if(Global.bAdmin)
		{
			AlerteScreen.SetActive (true);
		}
		else
		{
			AlerteScreenWebPlayer.SetActive (true);
			inputEmail.Select();
		}
	}

}
