/*
 * Immediate-mode GUI for inspecting a model: it rotates it, moves a camera up and down between
 * limits, toggles sound and a lock flag, closes the view and captures screenshots. SetObj receives
 * a scene object and a prefab. StandbyObj then hides that object, spawns a scaled copy of the
 * prefab, shows the camera and hides the Content layer from the main camera, and ClearObj reverses
 * all of this. isStandby decides whether the rotate buttons act on the spawned copy or on the held
 * object.
 */
using UnityEngine;
using System.Collections;

public class ModifyUI : MonoBehaviour {

	// INC : Obj Management
	public GameObject camera;
	public GameObject prefab;
	public GameObject tmp_obj;
	public GameObject obj;
	public bool isStandby;
	public bool isLock;
	public bool isPanel;

	// INC : GUI 
	public GUIStyle btn_turnLeft;
	public GUIStyle btn_turnRight;
	public GUIStyle btn_zoomIn;
	public GUIStyle btn_zoomOut;
	public GUIStyle btn_close;
	public GUIStyle btn_sound;
	public GUIStyle btn_lock;
	public GUIStyle btn_capture;
	public Texture btn_panel;
	public GUIStyle btn_panelOpen;
	public GUIStyle btn_panelClose;
	float sizeScale;

	// INC : Sound Effects
	public AudioClip soundButton;
	public bool isSound = true;

	// LIMIT
	public float limitZoomIn = 800.0f;
	public float limitZoomOut = 2000.0f;
	float panelScale = 8.224719f;

	void Start (){
		// Volume starts at zero, and DelaySound restores it after three seconds, so the scene's
		// first moments are silent.
		AudioListener.volume = 0; 
		StartCoroutine(DelaySound());
		camera = GameObject.Find("Camera");


		// GUI Size
		if (Screen.width <= Screen.height) {
			sizeScale = Screen.width / 8;
		} else {
			sizeScale = Screen.height / 8;
		}
	}

	IEnumerator DelaySound() {
		yield return new WaitForSeconds(3);
		AudioListener.volume = 1;
	}

	void OnGUI (){

		if (isPanel == true) {
						// The panel strip is drawn shifted left by its width over 2.15. With
						// sizeScale 128 it is about 1474 wide and 179 tall, starting near x =
						// -686.
						GUI.DrawTexture(new Rect(-(sizeScale*1.4f*panelScale)/2.15f, 0, sizeScale*1.4f*panelScale, sizeScale*1.4f), btn_panel);
					// ----- CAMERA ZOOM & SOUND & LOCK ------
				// Zoom Out
				if (GUI.RepeatButton (new Rect (sizeScale / 5.0f, sizeScale / 5.0f, sizeScale, sizeScale), string.Empty, btn_zoomOut) && isStandby == true) {
						// RepeatButton is true on every GUI pass while held, so the camera climbs
						// 20 units per pass. The limit is checked before the step, so a y of 1990
						// ends at 2010.
						audio.PlayOneShot (soundButton);
						if (camera.transform.position.y < limitZoomOut) {
								camera.transform.position += Vector3.up * 20;
						}
				}
		
				// Zoom In
				if (GUI.RepeatButton(new Rect(sizeScale/5.0f+(sizeScale+sizeScale/5.0f), sizeScale/5.0f, sizeScale, sizeScale), string.Empty, btn_zoomIn) && isStandby == true) {
						audio.PlayOneShot(soundButton);
						// This zoom only works in standby; 810 steps to 790, just under
						// limitZoomIn.
						if (camera.transform.position.y > limitZoomIn) {
								camera.transform.position += Vector3.down * 20;
						}
				}

				// Sound
				isSound = GUI.Toggle (new Rect (sizeScale / 5.0f + (sizeScale + sizeScale / 5.0f) * 3, sizeScale / 5.0f, sizeScale, sizeScale), isSound, string.Empty, btn_sound);

				// Lock
				isLock = GUI.Toggle (new Rect (sizeScale / 5.0f + (sizeScale + sizeScale / 5.0f) * 2, sizeScale / 5.0f, sizeScale, sizeScale), isLock, string.Empty, btn_lock);

				// Panel
				if (GUI.RepeatButton (new Rect (sizeScale / 5.0f + (sizeScale + sizeScale / 5.0f) * 4, sizeScale / 5.0f, sizeScale, sizeScale), string.Empty, btn_panelClose)) {
						// Top-row slots sit at x = s/5 + k(s + s/5): zoom out 0, zoom in 1, lock
						// 2, sound 3, this close button 4. With s 128, slot 4 starts at 640.
						audio.PlayOneShot (soundButton);
						if (isPanel == true) {
								isPanel = false;
						}
				}
		} 
		else {
						// With the panel hidden, only this opener occupies slot 0.
						if (GUI.RepeatButton (new Rect (sizeScale / 5.0f, sizeScale / 5.0f, sizeScale, sizeScale), string.Empty, btn_panelOpen)) {
				audio.PlayOneShot (soundButton);
				if (isPanel == false) {
					isPanel = true;
				}
		}		}


			  

		// TURN LEFT
		if (GUI.RepeatButton(new Rect(sizeScale/5.0f, Screen.height-(sizeScale+sizeScale/5.0f), sizeScale, sizeScale), string.Empty, btn_turnLeft)) {
			audio.PlayOneShot(soundButton);
			if(isStandby) {
				// In standby this assumes obj was spawned by StandbyObj. Otherwise the held object
				// turns one degree per held pass.
				obj.transform.Rotate (0, 1.0f, 0);
			} else if (tmp_obj != null) {
				tmp_obj.transform.Rotate(0, 1.0f, 0);
			}
		}

		// TURN RIGHT
		if (GUI.RepeatButton(new Rect(Screen.width-(sizeScale+sizeScale/5.0f), Screen.height-(sizeScale+sizeScale/5.0f), sizeScale, sizeScale), string.Empty, btn_turnRight)) {
			audio.PlayOneShot(soundButton);
			if(isStandby){
				obj.transform.Rotate (0, -1.0f, 0);
			} else if (tmp_obj != null) {
				tmp_obj.transform.Rotate(0, -1.0f, 0);
			}
		}

		// CLOSE
		if(isStandby && GUI.Button (new Rect(Screen.width-(sizeScale+sizeScale/5.0f), sizeScale/5.0f, sizeScale, sizeScale), string.Empty, btn_close)){
			ClearObj();
		}
		// Capture
		if (GUI.Button (new Rect (Screen.width - (sizeScale + sizeScale / 5.0f), Screen.height / 2 - sizeScale / 2.0f, sizeScale, sizeScale), string.Empty, btn_capture)) {
			Application.CaptureScreenshot (Application.dataPath + "/Screenshot " + System.DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss") + ".png");
			StartCoroutine (ScreenshotManager.Save ("MyScreenshot", "ScreenshotApp", true));
		}


		// GUI.changed also catches the toggles flipping, so listener pause follows isSound here.
		if (GUI.changed) {
			audio.PlayOneShot(soundButton);
			if(isSound == true) {
				AudioListener.pause = false;
			} else {
				// mute
				AudioListener.pause = true;
			}
		}
	}

	public void SetObj(GameObject objs, GameObject pref) {
		// Clearing first restores any earlier held object, so only one is managed at a time.
		ClearObj ();
		prefab = pref;
		tmp_obj = objs;
		if(!tmp_obj.audio.isPlaying){
			tmp_obj.audio.Play();
		}
	}

	public void StandbyObj() {
		// tmp_obj and prefab must already be set by SetObj. The copy spawns at the origin, rotated
		// 90 degrees on X and scaled four times.
		tmp_obj.SetActive(false);
		obj = Instantiate (prefab, Vector3.zero, Quaternion.Euler (90, 0, 0)) as GameObject;
		obj.transform.localScale = new Vector3 (4, 4, 4);
		isStandby = true;
		camera.SetActive (true);
		// This clears only the Content bit; ClearObj sets it back with OR.
		Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("Content"));
		if(!obj.audio.isPlaying){
			obj.audio.Play();
		}
	}

	public void ClearObj() {
		audio.PlayOneShot(soundButton);
		isStandby = false;
		DestroyImmediate (obj);
		obj = null;
		if (tmp_obj != null) {
			tmp_obj.SetActive(true);
		}
		tmp_obj = null;
		prefab = null;
		// This undoes StandbyObj's camera and layer changes.
		camera.SetActive (false);
		// Resets to limitZoomOut, so zoom starts fully out.
		camera.transform.position = new Vector3 (0, limitZoomOut, 450);
		Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("Content");
	}
}
