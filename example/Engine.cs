/*
 * Plays the game scripts from typed commands, each running one or more frames of fixed length. A
 * frame feeds in the tap and the held touch, gives each active script Awake and Start once per
 * scene, then calls FixedUpdate, Update and OnGUI by name through reflection. A scene change that
 * a script asks for waits until those messages are done, then goes through Load, which empties the
 * object list for Scenes.Build to refill. After most commands Print reports what the last frame
 * left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the scenes that Scenes builds, calls the scripts' messages by name
/// frame by frame, feeds them typed touches and physics events, and prints what the GUI drew.
/// </summary>
public class Engine
{
	/// <summary>
	/// At time scale 1, thirty frames make one second of game time.
	/// </summary>
	public const float Step = 1 / 30f;
	/// <summary>
	/// Load empties these, so every script of a new scene gets Awake and Start once.
	/// </summary>
	readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
	/// <summary>
	/// Set by hold and cleared by release: Began on its first frame, Stationary after, in
	/// bottom-left screen coordinates.
	/// </summary>
	Touch? held;

	public Engine()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Application.scenes = Scenes.names;
		Load("mainMenu");
		Frame();
	}

	void Load(string scene)
	{
		// Must precede Scenes.Build, since each new GameObject adds itself to this list.
		GameObject.sceneObjects = new List<GameObject>();
		awoken.Clear();
		started.Clear();
		Application.loadedLevelName = scene;
		Application.levelToLoad = null;
		Application.loading = null;
		Time.timeSinceLevelLoad = 0;
		Scenes.Build(scene);
	}

	/// <summary>
	/// A copy, so scripts that add objects or components during a message don't disturb the loop.
	/// </summary>
	static List<T> Active<T>() => GameObject.sceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

	static void Send(MonoBehaviour script, string message, params object[] args)
	{
		MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		// A missing method, or one taking another number of arguments, is skipped without error.
		if (method != null && method.GetParameters().Length == args.Length)
			method.Invoke(script, args);
	}

	static void Send(GameObject target, string message, params object[] args)
	{
		foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
			Send(script, message, args);
	}

	static void SendAll(string message)
	{
		foreach (MonoBehaviour script in Active<MonoBehaviour>())
			if (script.gameObject.activeInHierarchy)
				Send(script, message);
	}

	// One frame; a tap is in screen pixels with the origin at the top left, as typed.
	void Frame(Vector2? tap = null)
	{
		List<Touch> touches = new List<Touch>();
		// Taps are typed from the top left, but touches count from the bottom left: tap 100 620
		// gives a touch at (100, 100).
		if (tap != null)
			touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(tap.Value.x, Screen.height - tap.Value.y) });
		if (held != null)
			touches.Add(held.Value);
		Input.touches = touches.ToArray();
		GUI.click = tap;
		GUI.drawn.Clear();
		GUI.matrix = Matrix4x4.identity;
		// At time scale 0 time stops and FixedUpdate is skipped, but Update and OnGUI still run.
		Time.deltaTime = Step * Time.timeScale;
		Time.timeSinceLevelLoad += Time.deltaTime;

		// Every Awake of a frame comes before any Start, so a Start can rely on another script's
		// Awake.
		foreach (MonoBehaviour script in Active<MonoBehaviour>())
			if (awoken.Add(script))
				Send(script, "Awake");
		foreach (MonoBehaviour script in Active<MonoBehaviour>())
			if (started.Add(script))
				Send(script, "Start");
		if (Time.timeScale > 0)
			SendAll("FixedUpdate");
		SendAll("Update");
		SendAll("OnGUI");

		if (held != null)
			held = new Touch { phase = TouchPhase.Stationary, position = held.Value.position };
		// Adding 0.1 a frame, a LoadLevelAsync scene arrives after about ten frames.
		AsyncOperation loading = Application.loading;
		if (loading != null && (loading.progress = Math.Min(1, loading.progress + 0.1f)) >= 1)
			Application.levelToLoad = loading.sceneName;
		if (Application.levelToLoad != null)
			Load(Application.levelToLoad);
	}

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects; an unknown name throws and Program
	/// prints the message.
	/// </summary>
	static GameObject Find(string name) => GameObject.sceneObjects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	public void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault())
		{
			case "tap":
				Frame(new Vector2(Number(w[1]), Number(w[2])));
				Frame();
				break;
			case "hold":
				held = new Touch { phase = TouchPhase.Began, position = new Vector2(Number(w[1]), Screen.height - Number(w[2])) };
				Frame();
				break;
			case "release":
				held = null;
				Frame();
				break;
			case "wait":
				for (float t = 0; t < Number(w[1]); t += Step)
					Frame();
				break;
			case "press":
				Send(Find(w[1]), w[2]);
				Frame();
				break;
			case "enter":
			case "exit":
				Send(Find(w[1]), w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(w[2]).GetComponent<Collider>());
				Frame();
				break;
			case "hit":
				Send(Find(w[1]), "OnCollisionEnter", new Collision());
				Frame();
				break;
			case "wheels":
				foreach (WheelCollider wheel in Active<WheelCollider>())
					wheel.rpm = Number(w[1]);
				Frame();
				break;
			case "show":
				Show(Find(w[1]));
				return;
			default:
				Console.WriteLine("commands: tap X Y, hold X Y, release, wait S, press OBJECT METHOD, enter OBJECT OTHER, exit OBJECT OTHER, hit OBJECT, wheels RPM, show OBJECT");
				return;
		}
		Print();
	}

	/// <summary>
	/// What the last frame showed: the scene, its time and active cameras, the GUITextures the engine
	/// draws, and what the scripts drew with GUI, all in screen pixels with the origin at the top left.
	/// </summary>
	public void Print()
	{
		Console.WriteLine($"[{Application.loadedLevelName}] {Time.timeSinceLevelLoad:0.0} s, time scale {Time.timeScale}, cameras: {string.Join(", ", Active<Camera>().Select(c => c.name))}");
		foreach (GUITexture texture in Active<GUITexture>())
		{
			Rect r = texture.GetScreenRect();
			// Flips GetScreenRect's bottom-left rect: the steering inset (20, 20, 320x160) prints
			// at y 720 - 20 - 160 = 540.
			Console.WriteLine($"GUITexture \"{texture.name}\" {new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height)}");
		}
		foreach (GUI.Drawn drawn in GUI.drawn)
			Console.WriteLine(drawn);
	}

	/// <summary>
	/// String comes before IEnumerable because a string is itself a sequence; null prints none.
	/// </summary>
	static string Value(object value) => value switch
	{
		Component c => c.name,
		GameObject o => o.name,
		Texture t => t.name,
		string s => s,
		IEnumerable items => "[" + string.Join(", ", items.Cast<object>()) + "]",
		_ => value?.ToString() ?? "none",
	};

	// The public fields of the object's components, as the inspector shows them.
	static void Show(GameObject target)
	{
		Console.WriteLine(target.name + (target.activeInHierarchy ? " (active)" : " (inactive)"));
		foreach (Component component in target.components)
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(Component)))
				Console.WriteLine($"  {component.GetType().Name}.{field.Name} = {Value(field.GetValue(component))}");
	}
}
