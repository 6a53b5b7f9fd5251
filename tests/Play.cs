using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game through example/'s engine, as a user types it, with PlayerPrefs in a file of its own.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	Engine engine;

	protected Play()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(output);
		Restart();
	}

	// A new run of the program on the same phone: statics start afresh, PlayerPrefs are read again
	// from their file.
	protected void Restart()
	{
		PlayerPrefs.path = PlayerPrefs.path;
		Time.timeScale = 1;
		GameVars.timesFailed = 0;
		GameVars.tractorColor = null;
		GameVars.isLoggedIn = false;
		Social.localUser = new UnityEngine.SocialPlatforms.Impl.LocalUser();
		engine = new Engine();
	}

	protected void RestartAccepted()
	{
		PlayerPrefs.SetInt("acceptPolicy", 1);
		Restart();
	}

	// From the menu: Start, then the red tractor.
	protected void OpenLevelGrid()
	{
		Tap("startGameBtn");
		Run("tap 320 300");
	}

	// Runs the commands and returns what they printed.
	protected string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			engine.Run(command);
		return output.ToString();
	}

	// Taps the middle of what the last frame drew with this content.
	protected string Tap(string content, int index = 0)
	{
		Rect r = GUI.drawn.Where(d => d.content == content).ElementAt(index).rect;
		return Run(FormattableString.Invariant($"tap {r.x + r.width / 2} {r.y + r.height / 2}"));
	}

	protected static bool Drawn(string content) => GUI.drawn.Any(d => d.content == content);

	protected string Load(string scene)
	{
		Application.LoadLevel(scene);
		return Run("wait 0.1");
	}

	protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	public void Dispose() => File.Delete(PlayerPrefs.path);
}
