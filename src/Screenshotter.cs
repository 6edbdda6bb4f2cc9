/*
 * Captures the screen after its camera renders, once a screenshot message arrives. The handler
 * only records a timestamped file name and raises a flag. OnPostRender, which Unity calls on
 * components of a rendering camera, does the capture on the next rendered frame and clears the
 * flag.
 */
using UnityEngine;
using PririLix;

public class Screenshotter : MonoBehaviour {
	//Internal
	bool isGrab;
	string filename;
	Texture2D screenshot;
	GameObject[] healthBars;

	void Start () {
		PririLix.Messages.Camera.Screenshot.Subscribe(OnScreenshot);
	}

	private void OnScreenshot (GameObject go) {
		// Builds a name of the form DG_yyyy_MM_dd_HH_mm_ss.png from the local clock, so two
		// requests within the same second share a name.
		filename = "DG" + System.DateTime.Now.ToString("_yyyy_MM_dd_HH_mm_ss") + ".png";
		isGrab = true;
	}

	void OnPostRender () {
		if (!isGrab) {
			return;
		}
		// Health bars are hidden only after this frame has rendered and are turned back on once
		// the capture is made.
		healthBars = GameObject.FindGameObjectsWithTag("AIHealthBar");
		foreach(GameObject healthBar in healthBars){
			healthBar.SetActive(false);
		}
		screenshot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		// ReadPixels copies the full screen from the active render target into the RGB24 texture,
		// and Apply commits those pixels before PNG encoding.
		screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenshot.Apply();
		byte[] bytes = screenshot.EncodeToPNG();
		// The texture is created for each capture and destroyed right after encoding, so repeated
		// shots do not pile up textures.
		Destroy (screenshot);
		foreach(GameObject healthBar in healthBars){
			healthBar.SetActive(true);
		}
		isGrab=false;
	}
	
	private void imageSavedCallback( bool succeeded ) {
		Debug.Log("Image Status - Image Saved: " + succeeded);
	}
}
