/*
 * Sizes and places the on-screen gas pedal, brake pedal and transmission control, turns touches on
 * them into DriveScript's gasInput and brakeInput each frame, and draws a pause button that
 * toggles ingameGUI's pause popup.
 */
using UnityEngine;

public class positioningGUI : MonoBehaviour {
	public GUITexture gasPedal;
	public GUITexture brakePedal;
	public GUITexture transmissionControl;
	public GUIStyle guiSkin;
	public Texture2D pauseBtn;
	public Texture2D pauseTex;
	public Texture2D conBtn;
	public ingameGUI ingame;
	public DriveScript driveScript;
	private bool reverse = false;

	// Use this for initialization
	public void Start () {
		// Each control is sized as a share of the screen, e.g. on 1280x720 the gas pedal becomes
		// about 114 by 202 pixels; pixelInset is a struct, so it is copied, edited and written
		// back.
		float newGasPedalWidth = (Screen.width)*0.089f;
		Rect origGasPedWidth = gasPedal.pixelInset;
		origGasPedWidth.width = newGasPedalWidth;
		gasPedal.pixelInset = origGasPedWidth;
		float newGasPedalHeight = (Screen.height)*0.28f;
		Rect origGasPedHeight = gasPedal.pixelInset;
		origGasPedHeight.height = newGasPedalHeight;
		gasPedal.pixelInset = origGasPedHeight;

		float newBrakePedalWidth = (Screen.width)*0.092f;
		Rect origBrakePedWidth = brakePedal.pixelInset;
		origBrakePedWidth.width = newBrakePedalWidth;
		brakePedal.pixelInset = origBrakePedWidth;
		float newBrakePedalHeight = (Screen.height)*0.19f;
		Rect origBrakePedHeight = brakePedal.pixelInset;
		origBrakePedHeight.height = newBrakePedalHeight;
		brakePedal.pixelInset = origBrakePedHeight;

		float newTransControlWidth = (Screen.width)*0.084f;
		Rect origTransConWidth = transmissionControl.pixelInset;
		origTransConWidth.width = newTransControlWidth;
		transmissionControl.pixelInset = origTransConWidth;
		float newTransControlHeight = (Screen.height)*0.27f;
		Rect origTransConHeight = transmissionControl.pixelInset;
		origTransConHeight.height = newTransControlHeight;
		transmissionControl.pixelInset = origTransConHeight;


		// Pixel positions are converted to viewport units for the transforms: gas at the right
		// edge 10 px up, brake just left of it, transmission at the right edge halfway up.
		gasPedal.transform.position = Camera.main.ScreenToViewportPoint(new Vector3((Screen.width-gasPedal.pixelInset.width),10,0));
		brakePedal.transform.position = Camera.main.ScreenToViewportPoint(new Vector3((Screen.width-gasPedal.pixelInset.width-brakePedal.pixelInset.width),10,0));
		transmissionControl.transform.position = Camera.main.ScreenToViewportPoint(new Vector3((Screen.width-transmissionControl.pixelInset.width),(Screen.height/2),0));

	}

	// The pedals drive while a touch is on them; a touch that begins on the transmission control
	// switches between forward and reverse.
	public void Update () {
		// Cleared every frame, so lifting a finger stops gas and braking; any touch on the brake
		// sets it.
		driveScript.gasInput = 0;
		driveScript.brakeInput = false;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			// Only the Began phase toggles, so a held touch flips direction once; reverse gives
			// gasInput -1, which DriveScript negates into motor torque.
			if (touch.phase == TouchPhase.Began && transmissionControl.HitTest(touch.position))
				reverse = !reverse;
			if (gasPedal.HitTest(touch.position))
				driveScript.gasInput = reverse ? -1 : 1;
			if (brakePedal.HitTest(touch.position))
				driveScript.brakeInput = true;
		}
	}

	public void OnGUI () {
		if (GUI.Button(new Rect(10, 10, 61, 60), pauseBtn, guiSkin)) {
            // Exact comparisons rely on timeScale being set to exactly 0 or 1; resuming is refused
            // while ingame reports parked or a collision.
            if (Time.timeScale == 1)
            {
                pauseBtn = conBtn;
                Time.timeScale = 0f;
                ingame.pauze = true;
            }
            else if (Time.timeScale == 0 && ingame.parked == false && ingame.hittedSomething == false)
            {
                AudioSource aS = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
                aS.mute = false;
                pauseBtn = pauseTex;
                Time.timeScale = 1f;
                ingame.pauze = false;
            }
		}
	}
}
