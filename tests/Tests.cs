/*
 * These tests drive the example host the way the console does. Each test loads a level, feeds
 * command lines to Player.Run and checks the returned status text, the last Debug line, the files
 * written, or what GameObject.Find still sees. Levels, objects, coroutines, logs and the camera
 * device live in static fields, so parallel runs are disabled and each test reloads its level.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Jobs {
	/// <summary>
	/// This is valid only after an AR level is loaded, where ModifyUI is the first script.
	/// </summary>
	static ModifyUI ui => (ModifyUI)Player.scripts[0];

	/// <summary>
	/// With no lines, the level name is returned, because no command has run.
	/// </summary>
	static string Run (string level, params string[] lines) {
		Player.Load (level);
		string status = level;
		foreach (var line in lines)
			status = Player.Run (line);
		return status;
	}

	/// <summary>
	/// Touch points are pixels from the top left of the 800 by 480 screen.
	/// </summary>
	const string panel = "tap 30 30", locked = "tap 170 30", sound = "tap 230 30", close = "tap 770 30";

	// Marker found, panel open, locked, marker lost.
	static string Standby (params string[] lines) => Run ("AR", ["found cube", panel, locked, "lost", .. lines]);

	[Fact]
	public void SplashWaitsFiveSecondsAPage () {
		// 4.9 s is 147 frames and 0.1 s is three more, so the page must change at the 150th frame,
		// five seconds in.
		Assert.Equal ("PAGE1", Run ("PAGE1", "wait 4.9"));
		Assert.Equal ("PAGE2", Player.Run ("wait 0.1"));
		Assert.Equal ("PAGE3", Player.Run ("wait 5"));
		Assert.StartsWith ("AR_FINAL ", Player.Run ("wait 5"));
	}

	[Theory]
	[InlineData ("BUTTONarcode", "AR ")]
	[InlineData ("BUTTONmain", "main")]
	[InlineData ("BUTTONhowto", "HOWTO")]
	[InlineData ("BUTTONmarker", "marker")]
	public void MenuButtonsLoadTheirLevel (string button, string level) {
		// The AR status goes on after a space, so "AR " also rules out AR_FINAL.
		Assert.StartsWith (level, Run ("main", "click " + button));
	}

	[Theory]
	[InlineData ("click BUTTONwebsite", "OpenURL http://www.example-company.example/")]
	[InlineData ("click BUTTONvideo", "PlayFullScreenMovie vdo.mp4 Color { r = 0, g = 0, b = 0, a = 1 } Full")]
	public void MenuButtonsOpenTheSiteAndVideo (string line, string log) {
		Run ("main", line);
		// Debug.lines is never cleared, so only its last entry is checked.
		Assert.Equal (log, Debug.lines[^1]);
	}

	[Theory]
	[InlineData ("click BUTTONcapture")]
	[InlineData ("tap 770 230")]
	public void CaptureSavesDatedPngAndAlbumCopy (string line) {
		// A fresh temporary folder makes the single-file checks count only this run's screenshots.
		Application.dataPath = Directory.CreateTempSubdirectory ().FullName;
		Run ("AR", line);
		Assert.Single (Directory.GetFiles (Application.dataPath, "Screenshot *.png"));
		Assert.Single (Directory.GetFiles (Application.dataPath + "/ScreenshotApp", "MyScreenshot*.png"));
	}

	[Fact]
	public void AutoFocusLogsWhenContinuousIsRefused () {
		var continuous = CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO;
		// The mode is removed from the shared device instance and put back in finally, so later
		// tests still see both modes.
		CameraDevice.Instance.supported.Remove (continuous);
		try {
			Run ("AR", "tap 0 240");
			Assert.Equal ("Failed to set focus mode (unsupported mode).", Debug.lines[^1]);
		} finally {
			CameraDevice.Instance.supported.Add (continuous);
		}
	}

	[Fact]
	public void ArLevelIsMutedForThreeSeconds () {
		// 2.9 s is 87 frames and 0.1 s adds 3, so the volume must return at frame 90, three
		// seconds.
		Assert.Contains ("volume=0 ", Run ("AR", "wait 2.9"));
		Assert.Contains ("volume=1 ", Player.Run ("wait 0.1"));
	}

	[Fact]
	public void PanelOpensAndCloses () {
		Assert.Contains ("panel=True", Run ("AR", panel));
		Assert.Contains ("panel=False", Player.Run ("tap 300 30"));
	}

	[Fact]
	public void ZoomOnlyInStandbyWithinLimits () {
		// Outside standby, two held frames leave the camera at 2000. In standby they move it to
		// 1960, 20 a frame, and long holds stop at 800 going down and at 2000 going up.
		Assert.Contains ("camera=2000 ", Run ("AR", "found cube", panel, "hold 100 30 2"));
		Assert.Contains ("camera=1960 ", Standby ("hold 100 30 2"));
		Assert.Contains ("camera=800 ", Player.Run ("hold 100 30 70"));
		Assert.Contains ("camera=2000 ", Player.Run ("hold 30 30 70"));
	}

	[Fact]
	public void TurnsTheModelThenTheStandbyCopy () {
		Assert.Contains ("model=cube turn=2", Run ("AR", "found cube", "hold 30 450 3", "tap 770 450"));
		// The standby copy is named after the original with "(Clone)", as Instantiate names it.
		Assert.Contains ("model=cube(Clone) turn=2", Standby ("hold 30 450 3", "tap 770 450"));
	}

	[Fact]
	public void SoundTogglePausesAndResumes () {
		Assert.Contains ("pause=True panel=True lock=False sound=False", Run ("AR", panel, sound));
		Assert.Contains ("pause=False", Player.Run (sound));
	}

	[Fact]
	public void FoundTakesTheModelAndPlaysIt () {
		Standby ("found ball");
		Assert.Null (GameObject.Find ("cube(Clone)"));
		Assert.Equal ("ball", ui.tmp_obj.name);
		Assert.True (ui.tmp_obj.audio.isPlaying);
	}

	[Fact]
	public void LostWithoutLockKeepsTheModel () {
		Assert.Contains ("standby=False camera=2000 off content=True model=cube", Run ("AR", "found cube", "lost"));
	}

	[Fact]
	public void LockedLostShowsTheStandbyCopy () {
		Assert.Contains ("standby=True camera=2000 on content=False model=cube(Clone) turn=0", Standby ());
		Assert.False (ui.tmp_obj.activeSelf);
		var copy = ui.obj.transform;
		Assert.Equal ((new Vector3 (0, 0, 0), new Vector3 (90, 0, 0), new Vector3 (4, 4, 4)), (copy.position, copy.eulerAngles, copy.localScale));
		Assert.True (ui.obj.audio.isPlaying);
	}

	[Fact]
	public void CloseClearsOnlyInStandby () {
		Assert.Contains ("model=cube", Run ("AR", "found cube", close));
		// The standby copy is gone, but GameObject.Find still sees the original cube.
		Assert.Contains ("standby=False camera=2000 off content=True model= ", Standby ("tap 100 30", close));
		Assert.NotNull (GameObject.Find ("cube"));
		Assert.Null (GameObject.Find ("cube(Clone)"));
	}
}
