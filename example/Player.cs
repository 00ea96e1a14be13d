// The engine's part for this example: the levels' scripts, frames at 30 a second, and commands typed one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Host state that every command shares: the loaded level's name and its script instances, which
/// Load replaces and Run and Status read.
/// </summary>
public static class Player {
	public static string level;
	public static List<MonoBehaviour> scripts;

	/// <summary>
	/// The first argument picks the starting level, which is PAGE1 if none is given; after the
	/// level name is printed, each input line is run and its status printed until input ends.
	/// </summary>
	public static void Main (string[] args) {
		Load (args.Length > 0 ? args[0] : "PAGE1");
		Console.WriteLine (level);
		for (string line; (line = Console.ReadLine ()) != null;)
			Console.WriteLine (Run (line));
	}

	public static void Load (string name) {
		level = name;
		// Pending is cleared first, or the end of the next frame would load the same level again.
		Application.pending = null;
		GameObject.all.Clear ();
		MonoBehaviour.routines.Clear ();
		Camera.main = new Camera ();
		// An unknown name throws ArgumentException; in the AR levels ModifyUI comes first, which
		// the check below relies on.
		scripts = name switch {
			"PAGE1" => [new PAGE1 ()],
			"PAGE2" => [new PAGE2 ()],
			"PAGE3" => [new PAGE3 ()],
			"AR_FINAL" or "AR" => [new ModifyUI (), new auto_focus (), new Button ()],
			"main" or "HOWTO" or "marker" => [new Button ()],
			_ => throw new ArgumentException ("no level " + name)
		};
		// This is done before Start is called, so the camera object and the Content layer exist
		// when the scripts start.
		if (scripts[0] is ModifyUI) {
			new GameObject ("Camera").transform.position = new Vector3 (0, 2000, 450);
			LayerMask.layers["Content"] = 8;
		}
		Call ("Start");
	}

	/// <summary>
	/// Each script's parameterless method of that name is invoked by reflection, public or not; a
	/// script without it is skipped.
	/// </summary>
	static void Call (string method) {
		foreach (var script in scripts)
			script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (script, null);
	}

	/// <summary>
	/// In each frame, Update runs, then due coroutines, then OnGUI with GUI.changed cleared so that
	/// it reports only this frame's toggles. A level requested during a frame is loaded before the
	/// next frame, so the remaining frames run in the new level.
	/// </summary>
	static void Frames (Vector3? touch, int count) {
		GUI.touch = touch;
		for (int i = 0; i < count; i++) {
			Time.frameCount++;
			Call ("Update");
			MonoBehaviour.StepCoroutines ();
			GUI.changed = false;
			Call ("OnGUI");
			if (Application.pending != null)
				Load (Application.pending);
		}
		GUI.touch = null;
	}

	public static string Run (string line) {
		// An empty line leaves words empty, so words[0] throws IndexOutOfRangeException and gives
		// "wrong command", as a missing argument or a bad number does.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var ui = scripts.OfType<ModifyUI> ().FirstOrDefault ();
		var button = scripts.OfType<Button> ().FirstOrDefault ();
		try {
			switch (words[0]) {
			case "tap":
			case "hold":
				Frames (new Vector3 (float.Parse (words[1]), float.Parse (words[2]), 0), words[0] == "tap" ? 1 : int.Parse (words[3]));
				break;
			case "wait":
				// Seconds become frames at 30 a second, rounded, so "wait 4.9" runs 147 frames.
				Frames (null, (int)Math.Round (float.Parse (words[1]) * 30));
				break;
			// Only public methods of Button whose names start with BUTTON can be clicked; no frame
			// runs, so a requested level is loaded here.
			case "click" when button != null && words[1].StartsWith ("BUTTON") && typeof (Button).GetMethod (words[1]) is MethodInfo click:
				click.Invoke (button, null);
				if (Application.pending != null)
					Load (Application.pending);
				break;
			case "found" when ui != null:
				var prefab = new GameObject (words[1]);
				prefab.SetActive (false);
				ui.SetObj (new GameObject (words[1]), prefab);
				break;
			case "lost" when ui != null:
				if (ui.isLock && ui.tmp_obj != null)
					ui.StandbyObj ();
				break;
			default:
				return "cannot do here: " + line;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException or FormatException) {
			return "wrong command: " + line;
		}
		return Status ();
	}

	/// <summary>
	/// Levels without ModifyUI report only their name; content shows whether the Content layer's
	/// bit is set in the main camera's culling mask.
	/// </summary>
	static string Status () {
		if (scripts.OfType<ModifyUI> ().FirstOrDefault () is not ModifyUI ui)
			return level;
		var model = ui.isStandby ? ui.obj : ui.tmp_obj;
		return $"{level} volume={AudioListener.volume} pause={AudioListener.pause} panel={ui.isPanel} lock={ui.isLock} sound={ui.isSound} standby={ui.isStandby}"
			+ $" camera={ui.camera.transform.position.y} {(ui.camera.activeSelf ? "on" : "off")} content={(Camera.main.cullingMask & 1 << LayerMask.NameToLayer ("Content")) != 0} model={model?.name} turn={model?.transform.eulerAngles.y}";
	}
}
