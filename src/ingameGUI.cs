/*
 * Runs the in-level HUD. Start reads this level's leaderboard id from the levelData XML resource
 * when the player is logged in, resets time and sound, styles the text and preloads an AdMob
 * interstitial. Each OnGUI call draws in a 1280x720 reference layout scaled to the screen: level
 * hints, a camera toggle, then popups driven by public flags, hittedSomething or outOfTime for
 * failure, pauze for the pause screen that positioningGUI sets, and parked for success. The
 * success popup unlocks the next level and keeps the best time in PlayerPrefs, and oneTimeDisplay
 * limits the ad steps to the first popup call.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Xml;
using System.IO;

public class ingameGUI : MonoBehaviour
{
	public Texture2D popupBox;
	public Texture2D overviewBtn;
	public Texture2D refreshBtn;
	public Texture2D nextLvlBtn;
	public Texture2D skipLvlBtn;
	/// <summary>
	/// DriveScript sets this on any collision of the body; OnGUI then shows the failure popup.
	/// </summary>
	public bool hittedSomething = false;
	public bool outOfTime = false;
	public bool parked = false;
	public bool pauze = false;
	public bool FourwdOn = false;
	public Parkingspace parkingLot;
	public attachTrailer trailer;
	public wagonEmptyScript wagonScript;
	public GUIStyle style;
	public GUIStyle timerStyle;
	public GUIStyle countStyle;
	/// <summary>
	/// Every Rect in OnGUI is in this reference space, e.g. on a 1920x1080 screen both scales are
	/// 1.5, so the camera button at x 1180 is drawn at 1770.
	/// </summary>
	public float originalWidth = 1280; // define here the width of your guiSkin
	public float originalHeight = 720;
	private Vector3 scale;
	/// <summary>
	/// OnGUI runs several times per frame and a popup branch repeats on each call while its flag
	/// stays set, so this flag makes the ad and failure-count steps run only on the first call; the
	/// fail and success branches share it.
	/// </summary>
	public bool oneTimeDisplay = false;
    /// <summary>
    /// Filled by Start from levelData; it keeps its previous value when not logged in, when the
    /// resource is missing or when no level element matches.
    /// </summary>
    public string leaderBoardID;
    public int allTimes;
    public Camera mainCamera;
    public Camera headCamera;
    public Transform mirrors;
    public Transform mirrorsT;
    public bool isReady = false;
    public bool displayInterstital = false;

	public void Start () {
        if (GameVars.isLoggedIn)
        {
            var asset = (TextAsset)Resources.Load("levelData");

            if (asset != null)
            {
                XmlTextReader reader = new XmlTextReader(new StringReader(asset.text));
                // With no resolver, external DTDs and entities are not fetched while parsing.
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "level")
                        {
                            // Matches the id attribute against the scene name, e.g. a level
                            // element with id "Level 3" in scene "Level 3", and takes that
                            // element's text as the id.
                            if (reader.GetAttribute("id") == Application.loadedLevelName)
                            {
                                leaderBoardID = reader.ReadElementString();
                            }
                        }
                    }
                }
            }
        }

        // The failure and pause popups set timeScale to 0, and it carries over into the next
        // scene, so a newly loaded level starts at normal speed from here.
        Time.timeScale = 1f;
        // The popups mute this AudioSource, so it is unmuted here when the level starts.
        AudioSource aS = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
        aS.mute = false;
        style.normal.textColor = Color.yellow;
        style.fontSize = 41;
        style.fontStyle = FontStyle.Bold;
        timerStyle.normal.textColor = Color.white;
        timerStyle.fontSize = 20;
        timerStyle.fontStyle = FontStyle.BoldAndItalic;
        // Requested ahead so an interstitial can be ready when the success popup calls
        // displayInterstitial.
        if (!Prime31.AdMobAndroid.isInterstitialReady())
            Prime31.AdMobAndroid.requestInterstitial("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
	}
	
	public void OnGUI () {
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		// The matrix is restored at the end so the scaling does not outlast this method.
		var svMat = GUI.matrix; // save current matrix

		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		// use GUI.Label and GUI.Button etc. normally here
        if (!trailer.isAttached && Application.loadedLevelName == "Level 1")
        {
            // The Level 1 hint has no time limit; it stays until the trailer is attached.
            GUI.Label(new Rect(240, 70, 600, 150), "Welcome to Classic Tractor 3D: Silage!", style);
            GUI.Label(new Rect(240, 140, 600, 150), "First attach the trailer behind you, after", style);
            GUI.Label(new Rect(240, 210, 600, 150), "that drive into the unloading place and", style);
            GUI.Label(new Rect(240, 280, 600, 150), "wait till the trailer is unloaded. You can", style);
            GUI.Label(new Rect(240, 350, 600, 150), "switch to the 'cab' camera with the but-", style);
            GUI.Label(new Rect(240, 420, 600, 150), "ton in the right top, this view has mirrors!", style);
        }
        else if (Application.loadedLevelName == "Level 4" && Time.timeSinceLevelLoad <= 5)
        {
            GUI.Label(new Rect(190, 70, 600, 150), "Reverse the trailer into the unloading place!", style);
            // Countdown of remaining hint time, e.g. 2.4 s after load Mathf.Round(2.6) shows
            // "(3)". The else-if chain draws at most one hint per call.
            GUI.Label(new Rect(1060, 140, 600, 150), "(" + Mathf.Round(5 - Time.timeSinceLevelLoad) + ")", countStyle);
        }
        else if (Application.loadedLevelName == "Level 6" && Time.timeSinceLevelLoad <= 5)
        {
            GUI.Label(new Rect(190, 70, 600, 150), "Reverse the trailer into the unloading place!", style);
            GUI.Label(new Rect(1060, 70, 600, 150), "(" + Mathf.Round(5 - Time.timeSinceLevelLoad) + ")", countStyle);
        }
        else if (Application.loadedLevelName == "Level 8" && Time.timeSinceLevelLoad <= 5)
        {
            GUI.Label(new Rect(240, 70, 600, 150), "Reverse the trailer through the 'gap'!", style);
            GUI.Label(new Rect(960, 70, 600, 150), "(" + Mathf.Round(5 - Time.timeSinceLevelLoad) + ")", countStyle);
        }
        else if (Application.loadedLevelName == "Level 9" && Time.timeSinceLevelLoad <= 5)
        {
            GUI.Label(new Rect(190, 70, 600, 150), "Reverse the trailer into the unloading place!", style);
            GUI.Label(new Rect(1060, 70, 600, 150), "(" + Mathf.Round(5 - Time.timeSinceLevelLoad) + ")", countStyle);
        }
        else if (Application.loadedLevelName == "Level 11" && Time.timeSinceLevelLoad <= 5)
        {
            GUI.Label(new Rect(190, 70, 600, 150), "Reverse the trailer into the unloading place!", style);
            GUI.Label(new Rect(1060, 70, 600, 150), "(" + Mathf.Round(5 - Time.timeSinceLevelLoad) + ")", countStyle);
        }
        else if (Application.loadedLevelName == "Level 12" && Time.timeSinceLevelLoad <= 5)
        {
            GUI.Label(new Rect(190, 70, 600, 150), "Reverse the trailer into the unloading place!", style);
            GUI.Label(new Rect(1060, 70, 600, 150), "(" + Mathf.Round(5 - Time.timeSinceLevelLoad) + ")", countStyle);
        }
        else if (Application.loadedLevelName == "Level 13" && Time.timeSinceLevelLoad <= 8)
        {
            GUI.Label(new Rect(240, 70, 600, 150), "Drive around the wall and find the way", style);
            GUI.Label(new Rect(240, 140, 600, 150), "to the unloading place, there is only", style);
            GUI.Label(new Rect(240, 210, 600, 150), "one way :)", style);
            // Level 13 uses an 8 second window instead of 5.
            GUI.Label(new Rect(460, 210, 600, 150), "(" + Mathf.Round(8 - Time.timeSinceLevelLoad) + ")", countStyle);
        }
        else if (!trailer.isAttached && Application.loadedLevelName == "Level 15" && Time.timeSinceLevelLoad <= 10)
        {
            // Shown only while the trailer is detached and within the first 10 seconds.
            GUI.Label(new Rect(240, 70, 600, 150), "Welcome to the last level of Classic Tractor", style);
            GUI.Label(new Rect(240, 140, 600, 150), "3D Silage! We hope you enjoyed it :) We ad-", style);
            GUI.Label(new Rect(240, 210, 600, 150), "vise to switch to the cab camera, so you can", style);
            GUI.Label(new Rect(240, 280, 600, 150), "reverse into the shed using the mirrors!", style);
            GUI.Label(new Rect(1040, 280, 600, 150), "(" + Mathf.Round(10 - Time.timeSinceLevelLoad) + ")", countStyle);
        }
        // Toggles between the main camera and the cab camera; the two mirror objects are active
        // only with the cab view.
        if (GUI.Button(new Rect(1180, 0, 100, 100), "Camera"))
        {
            if (mainCamera.gameObject.activeSelf)
            {
                mainCamera.gameObject.SetActive(false);
                headCamera.gameObject.SetActive(true); 
                mirrors.gameObject.SetActive(true);
                mirrorsT.gameObject.SetActive(true);
            }
            else
            {
                mirrors.gameObject.SetActive(false);
                mirrorsT.gameObject.SetActive(false);
                headCamera.gameObject.SetActive(false);
                mainCamera.gameObject.SetActive(true);
            }
        }

		// Failure count trace: the first failure moves timesFailed from 0 to 1, the second to 2,
		// the third sees 2 > 1, shows an ad and resets to 0, so an ad plays on every third
		// failure. Being read as GameVars.timesFailed, it is static and survives scene loads.
		if (hittedSomething == true || outOfTime == true) {
            if (!oneTimeDisplay)
            {
                if (GameVars.timesFailed > 1)
                {
                    Advertisement.Show();
                    GameVars.timesFailed = 0;
                }
                else
                    GameVars.timesFailed++;
                oneTimeDisplay = true;
            }
            // Time stays frozen while the popup is up, so both buttons set it back to 1 before
            // loading.
            Time.timeScale = 0f;
            AudioSource aS = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
            aS.mute = true;
			// Centered on the 640,360 middle of the reference layout, 15 units lower.
			GUI.Box(new Rect(640 - popupBox.width/2, 360 - popupBox.height/2 + 15, popupBox.width, popupBox.height), popupBox, style);
			GUI.Label(new Rect(500, 250, 0, 0), "YOU FAILED!", style);
			
			if (GUI.Button( new Rect(477, 410, 88, 84), overviewBtn, style)) {
                Time.timeScale = 1f;
				Application.LoadLevel("mainMenu");
			}
			if (GUI.Button( new Rect(595, 410, 88, 84), refreshBtn, style)) {
                Time.timeScale = 1f;
				Application.LoadLevel(Application.loadedLevel);
			}
            if (GUI.Button(new Rect(713, 410, 88, 84), skipLvlBtn, style))
            {
                // The skip button plays a rewarded video; handleShowResult decides whether the
                // level is skipped.
                ShowOptions options = new ShowOptions { resultCallback = handleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
		}

		// pauze is toggled by positioningGUI's pause button, which also sets timeScale to 0.
		if (pauze == true) {
            AudioSource aS = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
            aS.mute = true;
            GUI.Box(new Rect(640 - popupBox.width / 2, 360 - popupBox.height / 2 + 15, popupBox.width, popupBox.height), popupBox, style);
            GUI.Label(new Rect(520, 250, 0, 0), "PAUSED", style);

            // Two buttons, so they sit further right than the three-button popups. timeScale stays
            // 0 here; Start resets it to 1 when this script starts in the reloaded level.
            if (GUI.Button(new Rect(527, 410, 88, 84), overviewBtn, style))
            {
                Application.LoadLevel("mainMenu");
            }
            if (GUI.Button(new Rect(645, 410, 88, 84), refreshBtn, style))
            {
                Application.LoadLevel(Application.loadedLevel);
            }
        }

		// Time is not frozen in this branch; instead wagonScript.timeScale is set to 0 on every
		// call while parked.
		if (parked == true) {
            if (!oneTimeDisplay)
            {
                Prime31.AdMobAndroid.displayInterstitial();
                oneTimeDisplay = true;
            }
            wagonScript.timeScale = 0;
            AudioSource aS = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
            aS.mute = true;
            // Writing 1 under the next level's name is the unlock marker, the same one
            // handleShowResult writes.
            PlayerPrefs.SetInt(parkingLot.nextLevelName, 1);
            // Best time trace: the first call with no stored time (0) saves (int)42.7 = 42; if 50
            // was stored, 50 > 42.7 replaces it with 42. Later calls see a larger timerOfLevel and
            // change nothing.
            float timerOfLevel = Time.timeSinceLevelLoad;
            GUI.Box(new Rect(640 - popupBox.width / 2, 360 - popupBox.height / 2 + 15, popupBox.width, popupBox.height), popupBox, style);
			GUI.Label(new Rect(500, 245, 0, 0), "WELL DONE!", style);
            if(PlayerPrefs.GetInt(Application.loadedLevelName + " " + "time", 0) == 0)
                PlayerPrefs.SetInt(Application.loadedLevelName + " " + "time", (int)timerOfLevel);
            if (PlayerPrefs.GetInt(Application.loadedLevelName + " " + "time") > timerOfLevel)
                PlayerPrefs.SetInt(Application.loadedLevelName + " " + "time", (int)timerOfLevel);
            GUI.Label(new Rect(500, 280, 0, 0), "Best time: " + PlayerPrefs.GetInt(Application.loadedLevelName + " " + "time") + " seconds!", timerStyle);
			if (GUI.Button( new Rect(477, 410, 88, 84), overviewBtn, style)) {
                Application.LoadLevel("mainMenu");
                // Each exit button restores wagonScript.timeScale that this branch set to 0.
                wagonScript.timeScale = 1;
			}
			if (GUI.Button( new Rect(595, 410, 88, 84), refreshBtn, style)) {
                Application.LoadLevel(Application.loadedLevel);
                wagonScript.timeScale = 1;
			}
			if (GUI.Button( new Rect(713, 410, 88, 84), nextLvlBtn, style)) {
                Application.LoadLevel(parkingLot.nextLevelName);
                wagonScript.timeScale = 1;
			}
            // Reports the stored best time, which may be an earlier run's, and does so on each
            // OnGUI call while parked and logged in.
            if (GameVars.isLoggedIn)
            {
                Social.ReportScore(PlayerPrefs.GetInt(Application.loadedLevelName + " " + "time"), leaderBoardID, OnSubmitScore);
                // Only levels 1, 3, 5, 13 and 15 carry achievements; progress 100 marks each as
                // fully done.
                if (Application.loadedLevelName == "Level 1")
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1", 100.0f, OnSubmitAchievement);
                }
                else if (Application.loadedLevelName == "Level 3")
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_3", 100.0f, OnSubmitAchievement);
                }
                else if (Application.loadedLevelName == "Level 5")
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_5", 100.0f, OnSubmitAchievement);
                }
                else if (Application.loadedLevelName == "Level 13")
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_13", 100.0f, OnSubmitAchievement);
                }
                else if (Application.loadedLevelName == "Level 15")
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_15", 100.0f, OnSubmitAchievement);
                }
            
            }
        }
		// restore matrix before returning
		GUI.matrix = svMat; // restore matrix
    }

    /// <summary>
    /// Callback for the rewarded video: only a Finished result unlocks and loads the next level; a
    /// skipped or failed video leaves the failure popup up.
    /// </summary>
    private void handleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt(parkingLot.nextLevelName, 1);
            Application.LoadLevel(parkingLot.nextLevelName);
        }
    }

    /// <summary>
    /// The submit results are ignored.
    /// </summary>
    public void OnSubmitScore(bool result) { }

    public void OnSubmitAchievement(bool result) { }
}
