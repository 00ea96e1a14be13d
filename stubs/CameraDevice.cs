// Stand-in for the AR SDK's camera device: keeps the focus mode asked for when the stand-in camera supports it.
using System.Collections.Generic;

public class CameraDevice {
	public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

	public static CameraDevice Instance = new CameraDevice ();
	public List<FocusMode> supported = new () { FocusMode.FOCUS_MODE_NORMAL, FocusMode.FOCUS_MODE_CONTINUOUSAUTO };
	public FocusMode focusMode;

	public bool SetFocusMode (FocusMode mode) {
		if (!supported.Contains (mode))
			return false;
		focusMode = mode;
		return true;
	}
}
