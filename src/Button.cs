/*
 * Handlers meant to be wired to UI buttons: most load a named scene by name, while the rest play a
 * full-screen movie, open a web page, or capture a screenshot and start a save coroutine.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public Texture2D texture;
	private bool savedScreenshot;
	private bool savedExistingImage;

	public void BUTTONvideo ()
	{
		Handheld.PlayFullScreenMovie("vdo.mp4", Color.black, FullScreenMovieControlMode.Full);
	}

	public void BUTTONarcode ()
	{
		Application.LoadLevel ("AR");
	}

	public void BUTTONmain ()
	{
		Application.LoadLevel ("main");
	}

	public void BUTTONwebsite ()
	{
		Application.OpenURL ("http://www.example-company.example/");
	}
	
	public void BUTTONhowto ()
	{
		Application.LoadLevel ("HOWTO");
	}

	public void BUTTONmarker ()
	{
		Application.LoadLevel ("marker");
	}

	public void BUTTONcapture ()
	{
		// The seconds-resolution timestamp in the file name keeps captures taken in different
		// seconds apart.
		Application.CaptureScreenshot (Application.dataPath + "/Screenshot " + System.DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss") + ".png");
		StartCoroutine (ScreenshotManager.Save ("MyScreenshot", "ScreenshotApp", true));
	}
}
