/*
 * Renders the attached camera into an offscreen texture at twice the screen size and encodes the
 * result as PNG. In admin mode the image is written to a folder under the user's Pictures.
 * Otherwise it is uploaded as a form post while a wait panel is shown. Both paths reset the
 * pending flag and call scriptScreenshot.screen(). A successful upload stores the response text in
 * savePHP.lastScreenshotURL, which popUpImage opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class takeScreenshot : MonoBehaviour {
	bool takeHiResShot = false;
	public screenshot scriptScreenshot;
	public CanvasGroup conteneurAlerte;
	public GameObject panneauWait;
	public int resWidth = 1920;
	public int resHeight = 1200;
	public string screenShotURL = "http://upload.example/upload_file.php";


	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// The name is built from three fields of accueil and the current date and time. The folder
	/// prefix, created if missing, is added only in admin mode; otherwise the name is bare.
	/// </summary>
	public static string ScreenShotName(int width, int height) {
		string dossier = string.Empty;
		if (Global.bAdmin) {
			dossier = Environment.GetFolderPath (Environment.SpecialFolder.MyPictures) + "/FreeSport-3D/";
			if (!Directory.Exists (dossier)) {
				Directory.CreateDirectory (dossier);
			}
		} else {
			dossier = string.Empty;
		}
		return string.Format ("{0}{1}-+{2}{3}--{4}--a--{5}h{6}mn{7}s.png", 
			dossier,
			accueil.CodePostal,
			accueil.international,
			accueil.telephone,
			System.DateTime.Now.ToString ("dd-MM-yyyy"),
			System.DateTime.Now.ToString ("HH"),
			System.DateTime.Now.ToString ("mm"),
			System.DateTime.Now.ToString ("ss"));
	}

	public void TakeHiResShot() {
		takeHiResShot = true;
		StartCoroutine (lancerScreen ());
	}

	IEnumerator lancerScreen() {
		// Each run overwrites the initial sizes. A 960x600 screen, for example, gives a 1920x1200
		// capture.
		resWidth = Screen.width*2;
		resHeight = Screen.height*2;
			
		// The capture waits for the end of the frame, after rendering has finished.
		yield return new WaitForEndOfFrame();

		if (takeHiResShot) {
			RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
			GetComponent<Camera>().targetTexture = rt;
			Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
			GetComponent<Camera>().Render();
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
			// The camera target and the active texture are cleared before the texture is
			// destroyed, so later rendering goes back to the screen.
			GetComponent<Camera>().targetTexture = null;
			RenderTexture.active = null; 
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToPNG();
			Destroy(screenShot);
			string filename = ScreenShotName(resWidth, resHeight);
			if (Global.bAdmin) {
				enregistreImage (bytes, filename);
			} else {
				conteneurAlerte.alpha = 1;
				conteneurAlerte.interactable = true;
				conteneurAlerte.blocksRaycasts = true;
				panneauWait.SetActive (true);
				StartCoroutine (uploadFichier (bytes, filename));
			}
		}
	}

	IEnumerator uploadFichier(byte[] bytes, string filename) {

		Debug.Log ("ENVOI SCREENSHOT");
		WWWForm form = new WWWForm ();
		form.AddField ("action", "Upload Image");
		form.AddBinaryData ("fileUpload", bytes, filename, "image/png");
		WWW wscreen = new WWW (screenShotURL, form);
		yield return wscreen;
		// Treats the request as failed only when the error is non-null and non-empty. On failure,
		// lastScreenshotURL keeps its previous value.
		if (wscreen.error != null && wscreen.error != string.Empty) {
			print (wscreen.error);
		} else {
			print ("Finished Uploading Screenshot to" + wscreen.text);
			savePHP.lastScreenshotURL = wscreen.text;
		}
		Debug.Log (string.Format ("Took screenshot to: {0}", filename));
		// The flag is reset and the wait panel hidden after either outcome.
		takeHiResShot = false;
		conteneurAlerte.alpha = 0;
		conteneurAlerte.interactable = false;
		conteneurAlerte.blocksRaycasts = false;
		panneauWait.SetActive (false);
		scriptScreenshot.screen ();
	}

	void enregistreImage(byte[] bytes, string filename) {
		if (Global.bAdmin) {
			File.WriteAllBytes (filename, bytes);
			Debug.Log (string.Format ("Took screenshot to-: {0}", filename));
			takeHiResShot = false;
			scriptScreenshot.screen ();
		}
	}

	public void popUpImage() {
		Application.OpenURL (savePHP.lastScreenshotURL);
	}
}
