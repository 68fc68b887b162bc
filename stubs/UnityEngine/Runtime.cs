// Stand-in for the game engine's services: Time, Screen, Application, Debug, Resources, PlayerPrefs,
// Input, Camera, GUI and the value-holding components. Nothing is rendered: GUI calls are recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum KeyCode { Space, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum ForceMode { Force, VelocityChange }
	public enum RigidbodyConstraints { None, FreezeRotation }
	public enum TextAnchor { UpperLeft, MiddleCenter }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Each frame advances by a fixed 0.02 seconds times timeScale, unlike the engine, where
		/// deltaTime is the measured frame time.
		/// </summary>
		internal static void BeginFrame() { deltaTime = 0.02f * timeScale; time += deltaTime; }
		internal static void Reset() { timeScale = 1f; deltaTime = 0f; time = 0f; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Only prints the address here; the engine opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("open url: " + url); }
		public static void LoadLevel(int index) { Scene.sceneToLoad = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("log: " + message); }
		/// <summary>
		/// Draws nothing here; the engine shows such lines in the editor's scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Only text files with a .txt ending are found here, and each comes back as a TextAsset;
		/// the engine loads assets of any type.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, int>();
			if (File.Exists(FileName))
				foreach (var line in File.ReadAllLines(FileName))
				{
					int i = line.LastIndexOf('=');
					if (i > 0) values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
				}
			return values;
		}

		static void Save() { File.WriteAllLines(FileName, Values().Select(kv => kv.Key + "=" + kv.Value)); }

		public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int v) ? v : defaultValue;
		/// <summary>
		/// Every change is written to disk at once here, whereas the engine writes stored values on
		/// quit or on PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
		public static void DeleteAll() { Values().Clear(); Save(); }
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { name = other.name; fontSize = other.fontSize; alignment = other.alignment; }
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out var s)) styles[styleName] = s = new GUIStyle { name = styleName };
			return s;
		}
	}

	public static class GUI
	{
		public struct Drawn
		{
			public string Texture, Text;
			public Rect Rect;
			public override string ToString() => Texture != null ? Texture + " " + Rect : "label \"" + Text + "\" " + Rect;
		}

		internal static readonly List<Drawn> drawn = new List<Drawn>();

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image is null) throw new ArgumentNullException(nameof(image));
			drawn.Add(new Drawn { Texture = image.name, Rect = position });
		}

		/// <summary>
		/// The texture coordinates are ignored, so the whole image is recorded; the engine draws
		/// only that part.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) => DrawTexture(position, image);

		/// <summary>
		/// The style is ignored here; the engine uses it for the label's font and alignment.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(new Drawn { Text = text, Rect = position }); }
	}

	public class Animation : Behaviour
	{
		public string playing;
		/// <summary>
		/// Returns true for any name here; the engine returns false when no such clip can be
		/// played.
		/// </summary>
		public bool Play(string clip) { playing = clip; return true; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool isPlaying;
		public void Play(bool withChildren) { isPlaying = true; }
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class NavMeshPath
	{
		public Vector3[] corners { get; } = new Vector3[0];
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => Scene.objects
			.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		Vector3 Through(Vector3 screen)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((2f * screen.x / Screen.width - 1f) * tan * aspect, (2f * screen.y / Screen.height - 1f) * tan, 1f);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * (Through(p) * p.z);
		public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * Through(p));
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
	}

	public static class Input
	{
		internal static Vector3 hostMouse;
		internal static readonly bool[] hostButtons = new bool[3];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly SortedDictionary<int, Vector2> fingers = new SortedDictionary<int, Vector2>();
		static Vector3 mouse, lastMouse;
		static bool[] held = new bool[3], wasHeld = new bool[3];
		static Touch[] frameTouches = new Touch[0];

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButton(int b) => held[b];
		public static bool GetMouseButtonDown(int b) => held[b] && !wasHeld[b];
		public static bool GetMouseButtonUp(int b) => !held[b] && wasHeld[b];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static Touch[] touches => frameTouches;
		public static int touchCount => frameTouches.Length;
		public static Touch GetTouch(int index) => frameTouches[index];

		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Mouse X": return (mouse.x - lastMouse.x) * 0.1f;
				case "Mouse Y": return (mouse.y - lastMouse.y) * 0.1f;
				// Keys give -1, 0 or 1 at once here; the engine eases keyboard axes toward those
				// values.
				case "Horizontal": return (keys.Contains(KeyCode.RightArrow) ? 1 : 0) - (keys.Contains(KeyCode.LeftArrow) ? 1 : 0);
				case "Vertical": return (keys.Contains(KeyCode.UpArrow) ? 1 : 0) - (keys.Contains(KeyCode.DownArrow) ? 1 : 0);
			}
			return 0f;
		}

		internal static void BeginFrame()
		{
			lastMouse = mouse;
			mouse = hostMouse;
			wasHeld = held;
			held = (bool[])hostButtons.Clone();
			var list = new List<Touch>();
			foreach (var kv in fingers)
			{
				var old = frameTouches.Where(t => t.fingerId == kv.Key && t.phase != TouchPhase.Ended).ToList();
				if (old.Count == 0) { list.Add(new Touch { fingerId = kv.Key, phase = TouchPhase.Began, position = kv.Value }); continue; }
				var d = new Vector2(kv.Value.x - old[0].position.x, kv.Value.y - old[0].position.y);
				bool moved = d.x != 0 || d.y != 0;
				list.Add(new Touch { fingerId = kv.Key, phase = moved ? TouchPhase.Moved : TouchPhase.Stationary, position = kv.Value, deltaPosition = d });
			}
			foreach (var t in frameTouches)
				if (t.phase != TouchPhase.Ended && !fingers.ContainsKey(t.fingerId))
					list.Add(new Touch { fingerId = t.fingerId, phase = TouchPhase.Ended, position = t.position });
			frameTouches = list.OrderBy(t => t.fingerId).ToArray();
			// As the engine does by default, the first finger moves the mouse and holds button 0.
			if (frameTouches.Length == 0) return;
			mouse = new Vector3(frameTouches[0].position.x, frameTouches[0].position.y, 0);
			held[0] |= frameTouches[0].phase != TouchPhase.Ended;
		}

		internal static void Reset()
		{
			hostMouse = mouse = lastMouse = Vector3.zero;
			Array.Clear(hostButtons, 0, 3);
			held = new bool[3]; wasHeld = new bool[3];
			keys.Clear(); fingers.Clear();
			frameTouches = new Touch[0];
		}
	}

	/// <summary>
	/// What the host program (the example player) calls: scene builders, input between frames,
	/// frames, and what was drawn and printed.
	/// </summary>
	public static class Host
	{
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static readonly List<string> Lines = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static bool Echo = true;

		public static void Print(string line) { Lines.Add(line); if (Echo) Console.WriteLine(line); }

		public static void Load(int scene) { Scene.Load(scene); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Scene.Frame(); }
		public static void Mouse(float x, float y) { Input.hostMouse = new Vector3(x, y, 0); }
		public static void Button(int button, bool down) { Input.hostButtons[button] = down; }
		public static void Key(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void Touch(int id, float x, float y) { Input.fingers[id] = new Vector2(x, y); }
		public static void Lift(int id) { Input.fingers.Remove(id); }

		public static IReadOnlyList<GUI.Drawn> Drawn => GUI.drawn;
		public static IEnumerable<GameObject> Objects => Scene.objects.Where(o => o.activeInHierarchy);

		/// <summary>Starts afresh: no objects, time at zero, no input, the same random sequence.</summary>
		public static void Reset()
		{
			Scene.sceneToLoad = null;
			Time.Reset();
			Input.Reset();
			Random.InitState(1);
			Application.platform = RuntimePlatform.LinuxPlayer;
			Lines.Clear();
			Errors.Clear();
		}
	}
}
