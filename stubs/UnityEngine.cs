// Stand-in for the Unity engine (UnityEngine), which can't be had here and is not rebuilt. It holds
// the values the scripts set and read and does the engine's plain part: the loaded scene's objects
// and components, GUI calls recorded frame by frame, the touches a host feeds in, time, PlayerPrefs
// kept in a text file, raycasts against box colliders and a plain camera projection. There is no
// vehicle or physics simulation and nothing is rendered; a host (example/) runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this * (1 / magnitude);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Rotates around z, then x, then y, in degrees, as the engine does.
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			float s = MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}

		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
	}

	// Only the translation and scale of a TRS are kept: the GUI is never rotated here.
	public struct Matrix4x4
	{
		public Vector3 position, scale;
		public static Matrix4x4 identity => TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { position = pos, scale = s };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}x{height:0.#})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color white => new Color(1, 1, 1);
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class Texture
	{
		public string name = "";
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset
	{
		public string text;
	}

	public static class Resources
	{
		// Reads a text resource from the Resources folder copied beside the build output.
		public static object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
		}
	}

	public static class Mathf
	{
		public static float Round(float f) => (float)Math.Round(f);
	}

	// The host advances these each frame.
	public static class Time
	{
		public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		// The touches of this frame in screen pixels, origin at the bottom left; the host feeds them.
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition => touchCount > 0 ? touches[0].position : Vector3.zero;
	}

	public class AsyncOperation
	{
		public string sceneName;
		public float progress;
		public bool isDone => progress >= 1;
	}

	public static class Application
	{
		// The scenes of the build in order, which the host fills; it loads levelToLoad at the end of a frame.
		public static string[] scenes = new string[0];
		public static string loadedLevelName = "";
		public static string levelToLoad;
		public static AsyncOperation loading;
		public static int loadedLevel => Array.IndexOf(scenes, loadedLevelName);
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void LoadLevel(int index) { levelToLoad = scenes[index]; }
		public static AsyncOperation LoadLevelAsync(string name) => loading = new AsyncOperation { sceneName = name };
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		// The text file that keeps the values from one run of the program to the next, a line a key.
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

		// Writes the file only when a value changes: some scripts set the same value every frame.
		public static void SetInt(string key, int value)
		{
			if (Values.TryGetValue(key, out int old) && old == value)
				return;
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public class GameObject
	{
		// The objects of the loaded scene; the host starts a new list when it loads another.
		public static List<GameObject> sceneObjects = new List<GameObject>();
		public string name;
		public string tag = "Untagged";
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			sceneObjects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public static GameObject Find(string name) => sceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		public Vector3 up => rotation * Vector3.up;
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, velocity;
		public float drag;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class HingeJoint : Joint { }

	public class Collider : Component
	{
		public bool isTrigger;

		// The body the collider moves with: its own object's, or the nearest parent's.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null)
						return t.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
	}

	public class WheelCollider : Collider
	{
		public float rpm, motorTorque, brakeTorque, steerAngle, suspensionDistance, radius;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class AudioSource : Component
	{
		public bool mute;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

		// Finds the nearest active box collider (unrotated) that the ray enters within maxDistance;
		// a box that the ray starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = maxDistance };
			Vector3 dir = direction.normalized;
			foreach (BoxCollider box in GameObject.sceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()))
			{
				Vector3 min = box.transform.position + box.center - box.size * 0.5f;
				Vector3 max = min + box.size;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (dir[i] == 0)
					{
						if (origin[i] < min[i] || origin[i] > max[i])
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && near <= hit.distance)
					hit = new RaycastHit { point = origin + dir * near, distance = near, collider = box };
			}
			return hit.collider != null;
		}
	}

	// A camera at its transform's place with a plain perspective projection.
	public class Camera : Component
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.sceneObjects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = MathF.Tan(fieldOfView * MathF.PI / 360);
			Vector3 view = new Vector3((p.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * view);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
	}

	// An image placed by its transform in viewport space (0 to 1) and moved and sized by pixelInset.
	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
	}

	public static class GUI
	{
		public class Drawn
		{
			public string kind, content;
			public Rect rect;
			public override string ToString() => $"{kind} \"{content}\" {rect}";
		}

		public static Matrix4x4 matrix = Matrix4x4.identity;
		// The tap of this frame in screen pixels, origin at the top left; the first button it falls in takes it.
		public static Vector2? click;
		// What was drawn this frame, in screen pixels; the host clears it each frame.
		public static List<Drawn> drawn = new List<Drawn>();

		static Rect Draw(string kind, string content, Rect r)
		{
			Rect screen = new Rect(r.x * matrix.scale.x + matrix.position.x, r.y * matrix.scale.y + matrix.position.y, r.width * matrix.scale.x, r.height * matrix.scale.y);
			drawn.Add(new Drawn { kind = kind, content = content, rect = screen });
			return screen;
		}

		static bool Clicked(Rect screen)
		{
			if (click == null || !screen.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, Texture image, GUIStyle style) => Clicked(Draw("Button", image?.name, position));
		public static bool Button(Rect position, string text) => Clicked(Draw("Button", text, position));
		public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", text, position);
		public static void Box(Rect position, Texture image, GUIStyle style) => Draw("Box", image?.name, position);
		public static void DrawTexture(Rect position, Texture image) => Draw("Texture", image?.name, position);
	}

	public static class Social
	{
		// A device without a social platform: sign-in fails until a platform such as Google Play Games
		// is activated and puts its own user in place.
		public static ILocalUser localUser = new SocialPlatforms.Impl.LocalUser();

		public static void ShowLeaderboardUI() { Console.WriteLine("Social: show leaderboards"); }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine($"Social: score {score} to {board}");
			callback(localUser.authenticated);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			Console.WriteLine($"Social: achievement {achievement} at {progress}");
			callback(localUser.authenticated);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated => false;
		public void Authenticate(Action<bool> callback) { callback(false); }
	}
}
