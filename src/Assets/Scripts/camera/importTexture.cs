/*
 * Manages the scene's background image, which is either a picture file picked through
 * UniFileBrowser or one of three preset photos, each with its own camera. A flag records whether a
 * background is applied, so the import and photo buttons act as toggles. The first click applies a
 * background, and the next click clears it back to the pixelBleu sprite and resets the camera
 * height and focal. While a background is being chosen or shown, the global erasable-accessories
 * setting is forced off, and its previous value is kept here so it can be put back. Users who are
 * not admins only get the alert panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;

public class importTexture : MonoBehaviour {

	/// <summary>
	/// Texture from the last successful file load; it is destroyed and replaced on each new load.
	/// </summary>
	Texture2D matexture;

	public Image monImageFond;
	public Sprite pixelBleu;
	public GameObject texteImporter;
	public GameObject texteEffacer;

	public UltimateOrbitCamera cameraMain;
	public GameObject cibleCamera;

	public Slider sliderHauteur;
	public Slider sliderFocale;

	public EMOpenCloseMotion panneauSliders;

	/// <summary>
	/// True while a background (a file or a preset photo) is shown; it decides whether openBrowser
	/// and clicBoutonPhoto apply a background or clear it.
	/// </summary>
	bool bDejaAppliquee = false;

	Sprite monSprite;
	public Global scriptglobal;

	/// <summary>
	/// Holds Global.bAccessoiresEffacables from before it was forced off, so that FileWindowClosed,
	/// LoadJPGPNG or clicBoutonPhoto can restore it.
	/// </summary>
	bool bActuAccessoireEffacable = false;

	public CanvasGroup canvaAlertes;
	public GameObject panneauAlerte;

	public CanvasGroup canvasPhotosChoix;

	public Camera camVillage;
	public Camera camCampagne;
	public Camera camVille;

	public Sprite spriteCampagne;
	public Sprite spriteVillage;
	public Sprite spriteVille;

	public CanvasGroup canvasFooter;
	public CanvasGroup canvasPanels;
	public Canvas canvaCartouche;

	string message = string.Empty;
	float alpha = 1f;

	/// <summary>
	/// Backslash on the Windows editor and player, forward slash everywhere else.
	/// </summary>
	char pathChar = '/';  

	// Use this for initialization
	void Start () {

		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			pathChar = '\\';
		}

		// Only admins register the close callback, which matches openBrowser: only admins can open
		// the browser.
		if (Global.bAdmin)
		UniFileBrowser.use.SendWindowCloseMessage(FileWindowClosed);

	}

	/// <summary>
	/// Runs when the file browser window closes. It restores the accessories setting, re-enables
	/// the orbit camera, resets the field of view to 45 and the height to 0, and unlocks the
	/// camera.
	/// </summary>
	void FileWindowClosed()
	{
		print("File browser window was closed");

		scriptglobal.switchBAccessoiresEffacables (bActuAccessoireEffacable);
		bActuAccessoireEffacable = false;

		cameraMain.enabled = true;
		cameraMain.GetComponent<Camera>().enabled = true;

		bDejaAppliquee = false;

		Camera.main.fieldOfView = 45;
		sliderHauteur.value = 0;
		sliderFocale.value = 45;
		changeHauteurCamera (0);

		bloquerCamera (false);

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void openBrowser()
	{

		if (Global.bAdmin)
		{

			monImageFond.enabled = false;

			// On the first click, saves and turns off the accessories setting and the orbit camera
			// script, then opens the file window with LoadJPGPNG0 as the callback for the picked
			// file.
			if (!bDejaAppliquee)
			{

				bActuAccessoireEffacable = Global.bAccessoiresEffacables;

				scriptglobal.switchBAccessoiresEffacables (false);

				cameraMain.enabled = false;


				UniFileBrowser.use.OpenFileWindow(LoadJPGPNG0);

			}
			else
			{
				// A background is already applied, so this swaps back to the plain sprite and
				// resets the camera height and focal to their defaults.
				monSprite = pixelBleu;
				panneauSliders.Close ();
				appliqueImageFond ();
				texteImporter.SetActive (true);
				texteEffacer.SetActive (false);
				bDejaAppliquee = false;

				Camera.main.fieldOfView = 45;
				sliderHauteur.value = 0;
				sliderFocale.value = 45;
				changeHauteurCamera (0);
			}
		}
		else
		{
			canvaAlertes.interactable = true;
			canvaAlertes.blocksRaycasts = true;
			canvaAlertes.alpha = 1;
			panneauAlerte.SetActive (true);
		}
	}

	public void clicBoutonPhoto()
	{
		if (Global.bAdmin)
		{

			monImageFond.enabled = false;

			if (!bDejaAppliquee)
			{
				canvasPhotosChoix.alpha = 1;
				canvasPhotosChoix.blocksRaycasts = true;
				canvasPhotosChoix.interactable = true;
			}
			else
			{
				monSprite = pixelBleu;
				// Accessories are turned back on if either the saved value or the current global
				// value is on.
				scriptglobal.switchBAccessoiresEffacables (bActuAccessoireEffacable || Global.bAccessoiresEffacables);

				camVillage.gameObject.SetActive (false);
				camVille.gameObject.SetActive (false);
				camCampagne.gameObject.SetActive (false);
				// The title block canvas renders through the main camera again, instead of through
				// a preset photo camera.
				canvaCartouche.worldCamera = cameraMain.GetComponent<Camera> ();


				cameraMain.enabled = true;
				cameraMain.GetComponent<Camera>().enabled = true;
				cameraMain.GetComponent<UltimateOrbitCamera>().enabled = true;


				panneauSliders.Close ();

				canvasFooter.alpha = 1;
				canvasFooter.blocksRaycasts = true;
				canvasFooter.interactable = true;

				canvasPanels.alpha = 1;
				canvasPanels.blocksRaycasts = true;
				canvasPanels.interactable = true;

				appliqueImageFond ();
				texteImporter.SetActive (true);
				texteEffacer.SetActive (false);
				bDejaAppliquee = false;

				if (Camera.main != null)
				{
					Camera.main.fieldOfView = 45;
				}
				sliderHauteur.value = 0;
				sliderFocale.value = 45;
				changeHauteurCamera (0);
			}
		}
		else
		{
			canvaAlertes.interactable = true;
			canvaAlertes.blocksRaycasts = true;
			canvaAlertes.alpha = 1;
			panneauAlerte.SetActive (true);
		}
	}

	public void afficherBGImage(string sImage)
	{
	
		// Shows a preset photo by activating the camera that matches the name. The name is matched
		// by substring: "ville" is checked first, then "village", and anything else gets the
		// countryside camera. For example, "photo_village" selects camVillage. The header, footer
		// and panels are hidden afterwards.
		bDejaAppliquee = true;

		bActuAccessoireEffacable = Global.bAccessoiresEffacables;

		scriptglobal.switchBAccessoiresEffacables (false);
		cameraMain.enabled = false;
		cameraMain.GetComponent<Camera>().enabled = false;
		texteImporter.SetActive (false);
		texteEffacer.SetActive (true);

		// rappelle la camera devant l'image choisie

		if (sImage.Contains ("ville")) 
		{
		
			camVille.gameObject.SetActive (true);
			canvaCartouche.worldCamera = camVille;

		}
		else if (sImage.Contains ("village")) 
		{

			camVillage.gameObject.SetActive (true);
			canvaCartouche.worldCamera = camVillage;

		}
		else
		{

			camCampagne.gameObject.SetActive (true);
			canvaCartouche.worldCamera = camCampagne;

		}

		canvasPhotosChoix.alpha = 0;
		canvasPhotosChoix.interactable = false;
		canvasPhotosChoix.blocksRaycasts = false;

		canvasFooter.alpha = 0;
		canvasFooter.blocksRaycasts = false;
		canvasFooter.interactable = false;

		canvasPanels.alpha = 0;
		canvasPanels.blocksRaycasts = false;
		canvasPanels.interactable = false;

	}

	public void LoadJPGPNG0(string filePath)
	{
		// Re-enables the orbit camera and its Camera component, then loads the file in a
		// coroutine.
		cameraMain.enabled = true;
		cameraMain.GetComponent<Camera>().enabled = true;
		StartCoroutine (LoadJPGPNG (filePath));
	}


	IEnumerator LoadJPGPNG(string filePath)
	{

		// The accessories setting is restored before the file check, so it happens even when the
		// path does not exist.
		scriptglobal.switchBAccessoiresEffacables (bActuAccessoireEffacable);
		bActuAccessoireEffacable = false;

		if (File.Exists (filePath)) {
		
			// The background is marked as applied and the image is enabled before the read
			// finishes; the sprite only changes if a texture comes back.
			bDejaAppliquee = true;
			monImageFond.enabled = true;

			// Reads the local file through WWW with a file URL; the yield waits until the read
			// completes.
			WWW wwwImage = new WWW ("file:///" + filePath);

			yield return wwwImage;

			if(wwwImage.texture != null)
			{

			Destroy (matexture);
			matexture = wwwImage.texture;

			// Uses the full texture rect, a centred pivot and 128 pixels per unit.
			monSprite = Sprite.Create(matexture, new Rect(0, 0, matexture.width, matexture.height), new Vector2(0.5f, 0.5f), 128);

			texteImporter.SetActive (false);
			texteEffacer.SetActive (true);

			panneauSliders.Open ();

			appliqueImageFond ();

			}
		}

	}

	void appliqueImageFond()
	{
		monImageFond.sprite = monSprite;
	}

	/// <summary>
	/// Places the target at height valeur and lowers the camera by valeur from its current height.
	/// For example, a camera at y 10 with valeur 2 ends at y 8, with the target at y 2. With 0, the
	/// camera stays where it is and the target moves to y 0.
	/// </summary>
	public void changeHauteurCamera(float valeur)
	{
	
		Vector3 posCible = cibleCamera.transform.position;

		Vector3 posCamera = cameraMain.transform.position;
		float hauteurCamera = posCamera.y - valeur;

		cameraMain.transform.position = new Vector3 (posCamera.x, hauteurCamera, posCamera.z);
		cibleCamera.transform.position = new Vector3 (posCible.x, valeur, posCible.z);
	
	}

	public void bloquerCamera(bool bBloquer)
	{

		Debug.Log ("BLOQUER CAMERA " + bBloquer);

		// Sets the global camera-lock flag and logs the new value.
		Global.bBloquerCamera = bBloquer;

	}

}
