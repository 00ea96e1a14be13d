// Stand-in for the Unity engine: only what src/ calls, plus a clock, the touch point, the list of objects and
// coroutine stepping for the host (example/Player.cs). Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine {
	public class Object {
		public string name;

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.eulerAngles = rotation.eulerAngles;
			copy.transform.localScale = original.transform.localScale;
			return copy;
		}

		public static void DestroyImmediate (GameObject obj) => GameObject.all.Remove (obj);
	}

	public class Component : Object {
		public AudioSource audio = new ();
	}

	public class MonoBehaviour : Component {
		public static List<(IEnumerator routine, int frame)> routines = new ();

		public void StartCoroutine (IEnumerator routine) => Resume (routine);

		// Runs a routine to its next yield; the host runs 30 frames a second.
		static void Resume (IEnumerator routine) {
			// WaitForSeconds is turned into frames at 30 a second, for example 5 s into 150
			// frames, where Unity measures elapsed time; any other yield resumes on the next
			// frame.
			if (routine.MoveNext ())
				routines.Add ((routine, Time.frameCount + (routine.Current is WaitForSeconds wait ? (int)Math.Round (wait.seconds * 30) : 1)));
		}

		public static void StepCoroutines () {
			foreach (var waiting in routines.ToArray ())
				if (waiting.frame <= Time.frameCount && routines.Remove (waiting))
					Resume (waiting.routine);
		}
	}

	public class GameObject : Object {
		public static List<GameObject> all = new ();
		public Transform transform = new ();
		public AudioSource audio = new ();
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			all.Add (this);
		}

		public void SetActive (bool value) => activeSelf = value;
		public static GameObject Find (string name) => all.Find (o => o.activeSelf && o.name == name);
	}

	public class Transform {
		public Vector3 position, eulerAngles, localScale = new (1, 1, 1);
		public void Rotate (float x, float y, float z) => eulerAngles += new Vector3 (x, y, z);
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 up => new (0, 1, 0);
		public static Vector3 down => new (0, -1, 0);
		public static Vector3 zero => new ();
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);
	}

	public record struct Quaternion (Vector3 eulerAngles) {
		public static Quaternion Euler (float x, float y, float z) => new (new (x, y, z));
	}

	public record struct Rect (float x, float y, float width, float height) {
		public bool Contains (Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color black => new (0, 0, 0, 1);
	}

	public enum FullScreenMovieControlMode { Full }

	public class Camera {
		public static Camera main;
		public int cullingMask = -1;
	}

	public static class LayerMask {
		public static Dictionary<string, int> layers = new ();
		public static int NameToLayer (string layerName) => layers.GetValueOrDefault (layerName, -1);
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource {
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void PlayOneShot (AudioClip clip) {}
	}

	public class AudioClip {}
	public class GUIStyle {}
	public class Texture {}
	public class Texture2D : Texture {}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time {
		public static int frameCount;
	}

	// A control acts when this frame's touch point (pixels from the top left) lies in its Rect.
	public static class GUI {
		public static Vector3? touch;
		public static bool changed;

		public static void DrawTexture (Rect position, Texture image) {}
		/// <summary>
		/// This is true on every frame that the touch lies in the rectangle, so a hold of several
		/// frames clicks on each of them, unlike Unity, where a button reports one click when it is
		/// released.
		/// </summary>
		public static bool Button (Rect position, string text, GUIStyle style) => touch is Vector3 p && position.Contains (p);
		public static bool RepeatButton (Rect position, string text, GUIStyle style) => Button (position, text, style);

		public static bool Toggle (Rect position, bool value, string text, GUIStyle style) {
			if (!Button (position, text, style))
				return value;
			changed = true;
			return !value;
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen is a fixed 800 by 480, unlike Unity, where it is the device's size.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Debug {
		public static List<string> lines = new ();

		public static void Log (object message) {
			Console.WriteLine (message);
			lines.Add (message.ToString ());
		}
	}

	public static class Application {
		public static string dataPath = Path.TrimEndingDirectorySeparator (AppContext.BaseDirectory), pending;

		public static void LoadLevel (string name) {
			Debug.Log ("LoadLevel " + name);
			pending = name;
		}

		public static void OpenURL (string url) => Debug.Log ("OpenURL " + url);

		// Nothing is rendered, so the screen is saved as a black PNG.
		public static void CaptureScreenshot (string filename) =>
			File.WriteAllBytes (filename, PngBuilder.Create (Screen.width, Screen.height, false).Save ());
	}

	public static class Handheld {
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode) =>
			Debug.Log ($"PlayFullScreenMovie {path} {bgColor} {controlMode}");
	}
}
