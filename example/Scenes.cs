/*
 * Builds a scene from nothing whenever the engine loads it: each GameObject made here adds itself
 * to GameObject.sceneObjects, and the scripts' public fields are wired to each other and to named
 * blank textures. The main menu has an active menu script, the privacy notice, and a tractor
 * picker and a level grid that start inactive. Every level holds the same ground, tractor, trailer
 * and unloading place; the level number only chooses which scene the parking space leads to.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scenes in code, as the editor would have saved them: objects, their components and
/// inspector values. Textures are blank placeholders with a name and a size.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// mainMenu takes index 0, so each level's index equals its number: Build passes 7 to Level for
	/// Level 7.
	/// </summary>
	public static readonly string[] names = new[] { "mainMenu" }.Concat(Enumerable.Range(1, 15).Select(n => "Level " + n)).ToArray();

	public static void Build(string scene)
	{
		if (scene == "mainMenu")
			MainMenu();
		else
			Level(Array.IndexOf(names, scene));
	}

	/// <summary>
	/// GUI calls record this name for a button or box, so Print shows which texture was drawn.
	/// </summary>
	static Texture2D Tex(string name, int width, int height) => new Texture2D(width, height) { name = name };

	/// <summary>
	/// Positions are world coordinates; the parent only links activity and the attachedRigidbody
	/// lookup.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	static void Box(GameObject o, float x, float y, float z, bool trigger = false)
	{
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
	}

	static GUITexture Control(string name, Rect pixelInset)
	{
		// At viewport (0, 0), the inset is the screen rect in pixels from the bottom left.
		GUITexture texture = Obj(name).AddComponent<GUITexture>();
		texture.pixelInset = pixelInset;
		return texture;
	}

	static void MainMenu()
	{
		GameObject notice = Obj("PrivacyNotice");
		notice.AddComponent<NoticeCanvas>();
		Camera mainCam = Obj("MainCamera", tag: "MainCamera").AddComponent<Camera>();
		// While inactive, the picker and grid get no messages, and the picker's boxes block no
		// raycasts.
		GameObject menuObject = Obj("MainMenu"), picker = Obj("TractorSelect", active: false), grid = Obj("LevelSelect", active: false);

		MainMenuTouch menu = menuObject.AddComponent<MainMenuTouch>();
		menu.startGameBtn = Tex("startGameBtn", 250, 100);
		menu.rateGameBtn = Tex("rateGameBtn", 250, 100);
		menu.leaderBoardBtn = Tex("leaderBoardBtn", 64, 64);
		menu.sfbIcon = Tex("sfbIcon", 64, 64);
		menu.gui = new GUIStyle();
		menu.textHolder = notice;
		menu.tractorSelect = picker.transform;
		menu.mainCam = mainCam;

		tractorSelect select = picker.AddComponent<tractorSelect>();
		// With no rotation the picker camera looks along +z, with TractorR to its left and
		// TractorB to its right.
		select.tractorCam = Obj("TractorCamera", 0, 0, -10, picker).AddComponent<Camera>();
		Box(Obj("TractorR", -3, 1.5f, 0, picker), 4, 2, 4);
		Box(Obj("TractorB", 3, 1.5f, 0, picker), 4, 2, 4);
		select.mainMenuHandler = menuObject.transform;
		select.levelButtons = grid.transform;
		select.styleS = new GUIStyle();
		select.backBtn = Tex("backBtn", 250, 100);
		select.mainCam = mainCam;

		levelSelectScriptTouch levels = grid.AddComponent<levelSelectScriptTouch>();
		for (int n = 1; n <= 15; n++)
			typeof(levelSelectScriptTouch).GetField("level" + n + "Btn").SetValue(levels, Tex("level" + n + "Btn", 138, 126));
		levels.levelLockedBtn = Tex("levelLockedBtn", 138, 126);
		levels.backBtn = Tex("backBtn", 250, 100);
		levels.nextPageBtn = Tex("nextPageBtn", 100, 100);
		levels.mainButtons = menuObject.transform;
		levels.progressBar = Tex("progressBar", 16, 50);
		levels.gui = new GUIStyle();
	}

	static WheelCollider Wheel(string name, float x, float z, GameObject tractor)
	{
		// As a child of the tractor, the collider finds the tractor's body as its
		// attachedRigidbody.
		WheelCollider collider = Obj(name + "Collider", x, 0.6f, z, tractor).AddComponent<WheelCollider>();
		collider.radius = 0.5f;
		collider.suspensionDistance = 0.3f;
		Obj(name + "Wheel", x, 0.6f, z, tractor).AddComponent<WheelAlignment_Script>().CorrespondingCollider = collider;
		return collider;
	}

	static void Level(int n)
	{
		Box(Obj("Ground", 0, -0.5f, 0), 200, 1, 200);
		Obj("midPoint").AddComponent<AudioSource>();
		GameObject guiObject = Obj("GUI");
		ingameGUI ingame = guiObject.AddComponent<ingameGUI>();
		positioningGUI pedals = guiObject.AddComponent<positioningGUI>();

		GameObject tractor = Obj("Tractor", 0, 1.5f, 0);
		tractor.AddComponent<Rigidbody>();
		Box(tractor, 2.5f, 1.5f, 4);
		// The hitch has no body of its own, so enter Trailer Hitch makes attachTrailer connect the
		// trailer to the tractor's body.
		Box(Obj("Hitch", 0, 1, -2.3f, tractor, "TractorHitch"), 0.4f, 0.4f, 0.4f, true);
		DriveScript drive = tractor.AddComponent<DriveScript>();
		drive.FrontLeftWheel = Wheel("FrontLeft", -1.2f, 1.5f, tractor);
		drive.FrontRightWheel = Wheel("FrontRight", 1.2f, 1.5f, tractor);
		drive.BackLeftWheel = Wheel("BackLeft", -1.2f, -1.5f, tractor);
		drive.BackRightWheel = Wheel("BackRight", 1.2f, -1.5f, tractor);
		drive.GearRatio = new float[] { 4, 3, 2, 1.5f, 1 };
		drive.exhaustParticle = Obj("Exhaust", 0.8f, 2.5f, 1.5f, tractor).AddComponent<ParticleSystem>();
		drive.steeringInput = Obj("SteeringControl").AddComponent<TouchSteering>();
		drive.steeringInput.steeringControl = drive.steeringInput.gameObject.AddComponent<GUITexture>();
		// hold 100 620 touches (100, 100) from the bottom left, inside this rect, and steers (100
		// - 20) / 320 * 2 - 1 = -0.5.
		drive.steeringInput.steeringControl.pixelInset = new Rect(20, 20, 320, 160);
		drive.ingame = ingame;

		GameObject trailer = Obj("Trailer", 0, 1.5f, -6);
		trailer.AddComponent<Rigidbody>();
		Box(trailer, 2.5f, 2, 5, true);
		attachTrailer hitch = trailer.AddComponent<attachTrailer>();
		hitch.trailerJoint = trailer.AddComponent<HingeJoint>();
		wagonEmptyScript wagon = trailer.AddComponent<wagonEmptyScript>();
		wagon.ingame = ingame;
		for (int i = 1; i <= 4; i++)
			Box(Obj("Corner" + i, i % 2 == 0 ? 1.2f : -1.2f, 0.5f, i <= 2 ? -3.6f : -8.4f, trailer, "ParkingTrigger"), 0.2f, 0.2f, 0.2f, true);

		GameObject place = Obj("UnloadingPlace", 0, 1.5f, 25);
		Box(place, 4, 3, 7, true);
		Parkingspace parking = place.AddComponent<Parkingspace>();
		// Level 3 leads to Level 4; Level 15 returns to mainMenu.
		parking.nextLevelName = n < 15 ? "Level " + (n + 1) : "mainMenu";
		parking.ingame = ingame;
		parking.wagonScript = wagon;

		ingame.popupBox = Tex("popupBox", 500, 350);
		ingame.overviewBtn = Tex("overviewBtn", 88, 84);
		ingame.refreshBtn = Tex("refreshBtn", 88, 84);
		ingame.nextLvlBtn = Tex("nextLvlBtn", 88, 84);
		ingame.skipLvlBtn = Tex("skipLvlBtn", 88, 84);
		ingame.style = new GUIStyle();
		ingame.timerStyle = new GUIStyle();
		ingame.countStyle = new GUIStyle();
		ingame.parkingLot = parking;
		ingame.trailer = hitch;
		ingame.wagonScript = wagon;
		ingame.mainCamera = Obj("MainCamera", 0, 6, -16, tag: "MainCamera").AddComponent<Camera>();
		// Camera.main is the active camera tagged MainCamera; the head camera and mirrors start
		// off.
		ingame.headCamera = Obj("HeadCamera", 0, 2.8f, 0.5f, active: false).AddComponent<Camera>();
		ingame.mirrors = Obj("Mirrors", active: false).transform;
		ingame.mirrorsT = Obj("MirrorsT", active: false).transform;

		// An empty inset is a zero-size rect, which no touch can hit until the inset changes.
		pedals.gasPedal = Control("GasPedal", new Rect());
		pedals.brakePedal = Control("BrakePedal", new Rect());
		pedals.transmissionControl = Control("TransmissionControl", new Rect());
		pedals.guiSkin = new GUIStyle();
		pedals.pauseBtn = pedals.pauseTex = Tex("pauseBtn", 61, 60);
		pedals.conBtn = Tex("continueBtn", 61, 60);
		pedals.ingame = ingame;
		pedals.driveScript = drive;
	}
}

/// <summary>
/// The privacy notice's canvas, which the engine draws: its text, and its Accept and Learn more
/// buttons, which `press` calls.
/// </summary>
public class NoticeCanvas : MonoBehaviour
{
	public void OnGUI()
	{
		// Recorded in GUI.drawn each frame the notice is active, so Print lists it.
		GUI.Label(new Rect(240, 250, 800, 200), "Privacy notice. Accept: press MainMenu acceptPolicy. Learn more: press MainMenu leanMorePolicy.", null);
	}
}
