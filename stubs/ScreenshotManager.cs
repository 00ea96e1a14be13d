// Replacement for the screenshot plug-in: saves the screen as a PNG into the album, a folder under Application.dataPath.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager {
	public static IEnumerator Save (string fileName, string albumName, bool callback) {
		string album = Path.Combine (Application.dataPath, albumName);
		Directory.CreateDirectory (album);
		Application.CaptureScreenshot (Path.Combine (album, fileName + DateTime.Now.ToString ("_yyyy-MM-dd_HH-mm-ss-fff") + ".png"));
		yield break;
	}
}
