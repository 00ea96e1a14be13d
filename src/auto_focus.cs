using UnityEngine;

public class auto_focus : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Called every frame, so continuous autofocus is requested again each frame and a failure
		// logs every frame.
		bool isAutoFocusEnabled = CameraDevice.Instance.SetFocusMode (CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		
		if (isAutoFocusEnabled == false) {
			Debug.Log ("Failed to set focus mode (unsupported mode).");
		}

	}
}
