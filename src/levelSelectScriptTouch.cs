/*
 * Draws a fifteen-slot level grid over the 1280x800 reference layout and starts an asynchronous
 * scene load for the slot tapped. Level 1 is always playable; each other slot shows the locked
 * texture unless its PlayerPrefs key "Level N" holds a non-zero value. A tap writes the level name
 * to Game.level_name before loadLevel reads it, and loadLevel keeps the AsyncOperation so OnGUI
 * can draw a progress bar along the bottom. The back button clears GameVars.tractorColor and
 * returns to the main menu buttons, so the tractor must be picked again.
 */
using UnityEngine;
using System;
using ChartboostSDK;
using UnityEngine.Advertisements;

[System.Serializable]
public class levelSelectScriptTouch : MonoBehaviour
{
	public Texture2D level1Btn ;
	public Texture2D level2Btn ;
	public Texture2D level3Btn ;
	public Texture2D level4Btn ;
	public Texture2D level5Btn ;
	public Texture2D level6Btn ;
	public Texture2D level7Btn ;
	public Texture2D level8Btn ;
	public Texture2D level9Btn ;
	public Texture2D level10Btn ;
	public Texture2D level11Btn ;
	public Texture2D level12Btn ;
	public Texture2D level13Btn ;
	public Texture2D level14Btn ;
	public Texture2D level15Btn ;
	public Texture2D levelLockedBtn ;
	public Texture2D backBtn ;
	public Texture2D nextPageBtn ;
	public Transform mainButtons ;
	public Texture2D progressBar ;
	public GUIStyle gui ;
	/// <summary>
	/// The reference is 1280x800, the same as the main menu's. tractorSelect uses the same
	/// 1280x800.
	/// </summary>
	public float originalWidth = 1280f ;
	public float originalHeight = 800f ;
	private Vector3 scale ;
	/// <summary>
	/// Null until the first load starts; OnGUI checks for null before reading its progress.
	/// </summary>
	private AsyncOperation async ;
	/// <summary>
	/// Set once a load begins and never cleared in this class, so later taps do nothing while this
	/// object lives.
	/// </summary>
	private System.Boolean showLoadingBar ;
	private System.Single progress ;
	
	public virtual void OnGUI()
	{
		// For example, a 2560x1600 screen gives a scale of 2, so a 138x126 button draws at 276x252
		// pixels.
		this.scale.x = Screen.width / this.originalWidth;
		this.scale.y = Screen.height / this.originalHeight;
		this.scale.z = 1;
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, this.scale);
		// Slots are 138x126 on a 150-unit column step from x 180 and a 158-unit row step from y
		// 110, six per row: slot 13 starts the third row at 180, 426.
		if (GUI.Button(new Rect(180, 110, 138, 126), this.level1Btn, this.gui))
		{
			Game.level_name = "Level 1";
			this.loadLevel();
		}
		// The locked slot is still drawn as a button, but its click result is dropped, so it shows
		// without doing anything. A missing key reads 0, so new players see it locked.
		if (PlayerPrefs.GetInt("Level 2") == 0) GUI.Button(new Rect(330, 110, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(330, 110, 138, 126), this.level2Btn, this.gui))
		{
			Game.level_name = "Level 2";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 3") == 0) GUI.Button(new Rect(480, 110, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(480, 110, 138, 126), this.level3Btn, this.gui))
		{
			Game.level_name = "Level 3";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 4") == 0) GUI.Button(new Rect(630, 110, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(630, 110, 138, 126), this.level4Btn, this.gui))
		{
			Game.level_name = "Level 4";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 5") == 0) GUI.Button(new Rect(780, 110, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(780, 110, 138, 126), this.level5Btn, this.gui))
		{
			Game.level_name = "Level 5";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 6") == 0) GUI.Button(new Rect(930, 110, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(930, 110, 138, 126), this.level6Btn, this.gui))
		{
			Game.level_name = "Level 6";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 7") == 0) GUI.Button(new Rect(180, 268, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(180, 268, 138, 126), this.level7Btn, this.gui))
		{
			Game.level_name = "Level 7";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 8") == 0) GUI.Button(new Rect(330, 268, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(330, 268, 138, 126), this.level8Btn, this.gui))
		{
			Game.level_name = "Level 8";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 9") == 0) GUI.Button(new Rect(480, 268, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(480, 268, 138, 126), this.level9Btn, this.gui))
		{
			Game.level_name = "Level 9";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 10") == 0) GUI.Button(new Rect(630, 268, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(630, 268, 138, 126), this.level10Btn, this.gui))
		{
			Game.level_name = "Level 10";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 11") == 0) GUI.Button(new Rect(780, 268, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(780, 268, 138, 126), this.level11Btn, this.gui))
		{
			Game.level_name = "Level 11";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 12") == 0) GUI.Button(new Rect(930, 268, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(930, 268, 138, 126), this.level12Btn, this.gui))
		{
			Game.level_name = "Level 12";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 13") == 0) GUI.Button(new Rect(180, 426, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(180, 426, 138, 126), this.level13Btn, this.gui))
		{
			Game.level_name = "Level 13";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 14") == 0) GUI.Button(new Rect(330, 426, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(330, 426, 138, 126), this.level14Btn, this.gui))
		{
			Game.level_name = "Level 14";
			this.loadLevel();
		}
		if (PlayerPrefs.GetInt("Level 15") == 0) GUI.Button(new Rect(480, 426, 138, 126), this.levelLockedBtn, this.gui);
		else if (GUI.Button(new Rect(480, 426, 138, 126), this.level15Btn, this.gui))
		{
			Game.level_name = "Level 15";
			this.loadLevel();
		}
		// Clearing the colour lets the tractor picker accept a tap again, since it ignores touches
		// while a colour is set.
		if (GUI.Button(new Rect(800, 584, backBtn.width, backBtn.height), this.backBtn, this.gui))
		{
			GameVars.tractorColor = null;
			this.gameObject.SetActive(false);
			this.mainButtons.gameObject.SetActive(true);
		}
		if (this.showLoadingBar && this.async != null)
		{
			// Width grows with load progress across the reference width: progress 0.5 gives 640
			// units, which the scale matrix stretches to half the screen.
			GUI.DrawTexture(new Rect(0, 750, this.originalWidth * this.async.progress, 50), this.progressBar);
		}
		// Put back the caller's matrix so later GUI code is not scaled twice.
		GUI.matrix = oldMatrix;
	}
	
	/// <summary>
	/// The buttons set Game.level_name first, and that same string is the scene name loaded. A
	/// scene must therefore be named exactly "Level N". A tap while a load runs starts no other.
	/// </summary>
	public virtual void loadLevel()
	{
		if (this.showLoadingBar) return;
		// The scene loaded is whatever Game.level_name holds now; OnGUI begins drawing the bar
		// once both async and showLoadingBar are set.
		async = Application.LoadLevelAsync(Game.level_name);
    	showLoadingBar = true;
	}
}
