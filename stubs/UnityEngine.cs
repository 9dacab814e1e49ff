// Stand-in for the Unity engine, which is not here: only the members src/ calls, doing their work on
// plain objects, plus Engine, the least that lets a host build a scene, feed input and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public bool active = true;
		public Transform transform = new Transform();
		public Renderer renderer;
		public Collider collider;
		public AudioSource audio;
		public GameObject gameObject => this;

		public GameObject() {
			Engine.objects.Add(this);
		}
	}

	public class Transform {
		public Vector3 position;
	}

	public class Renderer {
		public Material material;
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1);
	}

	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	public class GUIStyle : Object {
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider {
		public GameObject gameObject;
		public Vector3 size;
		public string name => gameObject.name;
	}

	public class MonoBehaviour {
		public GameObject gameObject;
		internal bool started;
		public AudioSource audio => gameObject.audio;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(routine);
		}

		public static void print(object message) {
			Engine.Log("" + message);
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) {
			this.r = r; this.g = g; this.b = b; a = 1;
		}
		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) {
			this.x = x; this.y = y;
		}
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin; this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>The nearest collider of an active object that the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (var o in Engine.objects) {
				Vector3 p = o.transform.position;
				// Only the plane through each object's z is tested, against the box's x and y
				// half-sizes; Unity tests the collider's whole volume.
				float t = (p.z - ray.origin.z) / ray.direction.z;
				Vector3 at = ray.origin + ray.direction * t;
				if (o.active && o.collider != null && t >= 0 && t < nearest
					&& Math.Abs(at.x - p.x) <= o.collider.size.x / 2 && Math.Abs(at.y - p.y) <= o.collider.size.y / 2) {
					nearest = t;
					hit.collider = o.collider;
				}
			}
			return hit.collider != null;
		}
	}

	/// <summary>An orthographic camera looking along +z; orthographicSize is half the view's height.</summary>
	public class Camera {
		/// <summary>
		/// A settable field here, set by the host; Unity's Camera.main is a read-only property
		/// giving the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main;
		public static Camera mainCamera => main;
		public Vector3 position;
		public float orthographicSize = 5;
		/// <summary>
		/// Each read gives a new Transform holding a copy of position, so writing through it leaves
		/// the camera in place; Unity's transform is one lasting component.
		/// </summary>
		public Transform transform => new Transform { position = position };

		float UnitsPerPixel => 2 * orthographicSize / Screen.height;

		/// <summary>
		/// Unlike Unity, rotation and perspective play no part: every ray starts under the pixel
		/// and points along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 point) =>
			new Ray(position + new Vector3(point.x - Screen.width / 2f, point.y - Screen.height / 2f, 0) * UnitsPerPixel, new Vector3(0, 0, 1));

		public Vector3 WorldToScreenPoint(Vector3 point) =>
			new Vector3((point.x - position.x) / UnitsPerPixel + Screen.width / 2f, (point.y - position.y) / UnitsPerPixel + Screen.height / 2f, point.z - position.z);
	}

	public class AudioSource {
		public bool mute;
		/// <summary>Plays on a source of its own, which no other source's mute touches.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			new AudioSource().PlayOneShot(clip);
		}
		public void PlayOneShot(AudioClip clip) {
			if (!mute && !AudioListener.pause)
				Engine.Log("sound played: " + clip.name);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	/// <summary>Values live in a file that the host names, rewritten on every change.</summary>
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static void Open(string path) {
			file = path;
			values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) {
			values[key] = value;
			// Each change rewrites the whole file at once, where Unity keeps changes in memory
			// until PlayerPrefs.Save or a normal quit.
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Log("" + message);
		}
	}

	public static class Application {
		public static void LoadLevel(int index) {
			Engine.Log("level requested: " + index);
			// Unlike Unity, no scene loads: the request is only logged and the host's loop stops.
			Engine.ended = true;
		}
		public static void LoadLevelAsync(int index) {
			LoadLevel(index);
		}
		public static void OpenURL(string url) {
			Engine.Log("url opened: " + url);
		}
		public static void Quit() {
			Engine.Log("quit");
			Engine.ended = true;
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public class Touch {
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	/// <summary>The host sets key and touch; they last one frame, a finger staying down as Stationary.</summary>
	public static class Input {
		public static KeyCode? key;
		public static Touch touch;
		public static Vector3 mousePosition;
		public static int touchCount => touch == null ? 0 : 1;

		public static bool GetKeyDown(KeyCode code) => key == code;

		/// <summary>
		/// The index is ignored; Unity throws for an index outside touchCount.
		/// </summary>
		public static Touch GetTouch(int index) => touch;
	}

	/// <summary>Immediate-mode GUI: OnGUI runs once for a pending click, whose point the first button
	/// under it takes, then once more to draw.</summary>
	public static class GUI {
		public static Vector2? click;
		public static List<(string name, Rect rect)> drawn = new List<(string, Rect)>();
		static bool repaint;
		static Vector2 offset;
		static Stack<Vector2> groups = new Stack<Vector2>();

		static Rect Place(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);

		public static void DrawTexture(Rect position, Texture image) {
			if (repaint)
				drawn.Add((image.name, Place(position)));
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			position = Place(position);
			if (repaint && style.name != null)
				drawn.Add((style.name, position));
			if (repaint || click == null || !position.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static void BeginGroup(Rect position) {
			groups.Push(offset);
			offset += new Vector2(position.x, position.y);
		}

		public static void EndGroup() {
			offset = groups.Pop();
		}

		internal static void Pass(bool draw, IEnumerable<MonoBehaviour> scripts) {
			repaint = draw;
			if (draw)
				drawn.Clear();
			foreach (var s in scripts)
				Engine.Call(s, "OnGUI");
			repaint = false;
			click = null;
		}
	}

	/// <summary>The host's side: the scene's objects and scripts, the log of what happened, and the frame loop.</summary>
	public static class Engine {
		public static float step = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		public static List<string> log = new List<string>();
		public static bool ended;
		static List<(IEnumerator routine, float wake)> waiting = new List<(IEnumerator, float)>();

		public static void Reset() {
			objects.Clear();
			behaviours.Clear();
			waiting.Clear();
			log.Clear();
			GUI.drawn.Clear();
			ended = false;
			Time.time = 0;
			Time.timeScale = 1;
			Input.key = null;
			Input.touch = null;
		}

		public static void Add(MonoBehaviour script, GameObject owner) {
			script.gameObject = owner;
			behaviours.Add(script);
			Call(script, "Awake");
		}

		public static void Log(string line) {
			Console.WriteLine(line);
			log.Add(line);
		}

		internal static void Call(MonoBehaviour script, string message) {
			script.GetType().GetMethod(message)?.Invoke(script, null);
		}

		/// <summary>Runs a coroutine to its next yield; a WaitForSeconds holds it for that much game time.</summary>
		internal static void Run(IEnumerator routine) {
			if (routine.MoveNext())
				waiting.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		public static void Frame() {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = behaviours.ToArray();
			foreach (var s in scripts)
				if (!s.started) {
					s.started = true;
					Call(s, "Start");
				}
			foreach (var s in scripts)
				Call(s, "Update");
			var due = waiting.FindAll(w => w.wake <= Time.time);
			waiting.RemoveAll(w => w.wake <= Time.time);
			foreach (var w in due)
				Run(w.routine);
			if (GUI.click != null)
				GUI.Pass(false, scripts);
			GUI.Pass(true, scripts);
			Input.key = null;
			if (Input.touch?.phase == TouchPhase.Ended)
				Input.touch = null;
			else if (Input.touch != null) {
				Input.touch.phase = TouchPhase.Stationary;
				Input.touch.deltaPosition = new Vector2();
			}
		}
	}
}
