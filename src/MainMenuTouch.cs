/*
 * Draws the main menu once the privacy policy has been accepted, starting ads, an interstitial and
 * the Play Games platform at that point. Acceptance and the sign-in outcome are kept in
 * PlayerPrefs, while login state goes into GameVars.isLoggedIn. The start button hands over to the
 * tractor picker by hiding this object and the main camera and clearing GameVars.tractorColor, so
 * the picker accepts a fresh choice.
 */
using UnityEngine;
using System;
using ChartboostSDK;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.Advertisements;

[System.Serializable]
public class MainMenuTouch : MonoBehaviour
{
	public Texture2D startGameBtn ;
	public Texture2D rateGameBtn ;
	public Texture2D signInBtn ;
	public Transform tractorSelect ;
	public Camera mainCam ;
	public Texture2D leaderBoardBtn ;
	public Texture2D sfbIcon ;
	public GUIStyle gui ;
	public GameObject textHolder ;
	private System.Boolean showInterface ;
	public float originalWidth = 1280f ;
	public float originalHeight = 800f ;
	private Vector3 scale ;
	
	public virtual void Start()
	{
		// GetInt returns 0 for a missing key, so on first run the policy text stays shown and the
		// buttons stay hidden until acceptPolicy runs.
		if (PlayerPrefs.GetInt("acceptPolicy") == 1)
		{
			this.textHolder.SetActive(false);
			this.showInterface = true;
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
			Chartboost.showInterstitial(CBLocation.MainMenu);
			PlayGamesPlatform.Activate();
		}
	}
	
	public virtual void acceptPolicy()
	{
		PlayerPrefs.SetInt("acceptPolicy",1);
		this.textHolder.SetActive(false);
		this.showInterface = true;
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		Chartboost.showInterstitial(CBLocation.MainMenu);
		PlayGamesPlatform.Activate();
		// A missing socialSignIn key also reads 0, so a first acceptance tries to sign in; a
		// failed attempt stores 1 and stops later tries here.
		if (PlayerPrefs.GetInt("socialSignIn") == 0)
		{
			Social.localUser.Authenticate(this.OnAutoFirstTime);
		}
	}
	
	public virtual void leanMorePolicy()
	{
		Application.OpenURL("http://www.example-games.example/privacy-policy.html");
	}
	
	public virtual void OnGUI()
	{
		this.scale.x = Screen.width / this.originalWidth;
		this.scale.y = Screen.height / this.originalHeight;
		this.scale.z = 1;
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, this.scale);
		if (this.showInterface)
		{
			// The start button's right edge sits 20 units left of the 640 centre line and the rate
			// button starts 20 units right of it; a 200-wide start button lands at x 420.
			if (GUI.Button(new Rect(640 - startGameBtn.width - 20, 635, startGameBtn.width, startGameBtn.height), this.startGameBtn, this.gui))
			{
				this.gameObject.SetActive(false);
				this.mainCam.gameObject.SetActive(false);
				this.tractorSelect.gameObject.SetActive(true);
				GameVars.tractorColor = null;
			}
			if (GUI.Button(new Rect(660, 635, rateGameBtn.width, rateGameBtn.height), this.rateGameBtn, this.gui))
			{
				Application.OpenURL("market://details?id=com.example.classictractor3dsilage");
			}
			if (GUI.Button(new Rect(10, 10, leaderBoardBtn.width, leaderBoardBtn.height), this.leaderBoardBtn, this.gui))
			{
				if (!GameVars.isLoggedIn)
				{
					Social.localUser.Authenticate(this.OnAuthCB);
				}
				else
				{
					Social.ShowLeaderboardUI();
				}
			}
			if (GUI.Button(new Rect(1206, 10, sfbIcon.width, sfbIcon.height), this.sfbIcon, this.gui))
			{
				Application.OpenURL("https://www.facebook.com/ExampleGameStudio");
			}
		}
		// Restoring the matrix keeps other GUI drawing this frame unscaled.
		GUI.matrix = oldMatrix;
	}
	
	public virtual void OnAuthCB(System.Boolean result)
	{
		if (result)
		{
			GameVars.isLoggedIn = true;
			PlayerPrefs.SetInt("socialSignIn",0);
		}
		else
		{
			GameVars.isLoggedIn = false;
			PlayerPrefs.SetInt("socialSignIn",1);
		}
	}
	
	public virtual void OnAutoFirstTime(System.Boolean result)
	{
		if (result)
		{
			GameVars.isLoggedIn = true;
			PlayerPrefs.SetInt("socialSignIn",0);
		}
		else PlayerPrefs.SetInt("socialSignIn",1);
	}
}
