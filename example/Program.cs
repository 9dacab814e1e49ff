// The start: does the host's part for one scene, `garage` or `menu`. It builds the scene's objects in
// code, attaches the script, then runs frames at a fixed step on the lines typed on standard input.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The && binds tighter than ||, so this rejects any argument count other than one and any single
// argument that is neither garage nor menu, exiting with code 2.
if (args.Length != 1 || args[0] != "garage" && args[0] != "menu") {
	Console.WriteLine("usage: dotnet run --project example -- garage|menu");
	return 2;
}
Host.Build(args[0], "playerprefs.txt");
string line;
// Stops at the end of input, or once a script has set Engine.ended, as LoadLevel and Quit do in
// the engine here.
while (!Engine.ended && (line = Console.ReadLine()) != null) {
	// Only malformed lines are caught: a missing word gives IndexOutOfRangeException, a bad number
	// FormatException, and a touch on an unknown name or a move or release before any touch
	// NullReferenceException.
	try {
		Host.Do(line);
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException) {
		Console.WriteLine("cannot do: " + line + " (click X Y, touch X Y, touch NAME, move DX DY, release, key escape, wait SECONDS, show)");
	}
}
return 0;

public static class Host {
	/// <summary>
	/// Kept from Build so Show can print the same file that PlayerPrefs writes to.
	/// </summary>
	static string prefsFile;

	/// <summary>Builds the scene, as a Unity scene file would, and runs its first frame.</summary>
	public static void Build(string scene, string prefs) {
		Engine.Reset();
		// Opened before the script is made and Awake runs, so the script reads the values already
		// saved in this file.
		PlayerPrefs.Open(prefsFile = prefs);
		Screen.width = 1280;
		Screen.height = 720;
		// With orthographicSize 22 the 720-pixel height spans 44 units, so one pixel is 44 / 720 ≈
		// 0.061 units and the screen centre (640, 360) looks at world point (0, 4).
		Camera.main = new Camera { position = new Vector3(0, 4, -10), orthographicSize = 22 };
		MonoBehaviour script = scene == "garage" ? new CarSelectionGUI { colors = Swatches() } : new itweeManu();
		// Each still-null public field declared on the script's own class gets a placeholder named
		// after it; the garage's colors is set first, so its nine swatches stay.
		foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			if (f.GetValue(script) == null)
				f.SetValue(script, Make(f.FieldType, f.Name));
		if (script is CarSelectionGUI garage)
			foreach (var car in garage.cars)
				car.active = false;
		// Add sets the owner and calls Awake; the frame that follows runs Start, Update and the
		// GUI passes.
		Engine.Add(script, new GameObject { name = scene, audio = scene == "menu" ? new AudioSource() : null });
		Engine.Frame();
	}

	static Material[] Swatches() {
		string[] names = { "blue", "choclate", "cyan", "green", "magenda", "orange", "pink", "red", "yellow" };
		// Three floats per name, in order: green, the fourth name, takes rgb[9..11] = (0, 1, 0).
		float[] rgb = { 0, 0, 1, .48f, .25f, 0, 0, 1, 1, 0, 1, 0, 1, 0, 1, 1, .5f, 0, 1, .75f, .8f, 1, 0, 0, 1, 1, 0 };
		return names.Select((n, i) => new Material { name = n, color = new Color(rgb[3 * i], rgb[3 * i + 1], rgb[3 * i + 2]) }).ToArray();
	}

	/// <summary>A named placeholder for a field the inspector would fill; arrays get four.</summary>
	static object Make(Type type, string name) {
		// An array field becomes four elements named field plus index, so cars gives cars0 to
		// cars3, which the tests find by name.
		if (type.IsArray) {
			var items = Array.CreateInstance(type.GetElementType(), 4);
			for (int i = 0; i < 4; i++)
				items.SetValue(Make(type.GetElementType(), name + i), i);
			return items;
		}
		if (type == typeof(AudioSource))
			return new GameObject { name = name, audio = new AudioSource() }.audio;
		if (type == typeof(GameObject)) {
			// The material bears the field's name, which Show prints, and the 4 by 2 box collider
			// lets Physics.Raycast hit the object.
			var o = new GameObject { name = name, renderer = new Renderer { material = new Material { name = name } } };
			o.collider = new Collider { gameObject = o, size = new Vector3(4, 2, 1) };
			return o;
		}
		// Any other field type must be a UnityEngine.Object with a public parameterless
		// constructor, or the creation or cast throws.
		var placeholder = (UnityEngine.Object)Activator.CreateInstance(type);
		placeholder.name = name;
		return placeholder;
	}

	public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	/// <summary>Takes one typed line and runs its frames.</summary>
	public static void Do(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		int frames = 1;
		switch (w[0]) {
			case "click":
				GUI.click = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
				break;
			case "touch":
				// Projects the object's position to pixels: at (-28, 7), with the camera at (0,
				// 4), that is (-28 / 0.061 + 640, 3 / 0.061 + 360) ≈ (181.8, 409.1).
				Vector3 at = w.Length == 2 ? Camera.main.WorldToScreenPoint(Find(w[1]).transform.position) : new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				Input.touch = new Touch { phase = TouchPhase.Began, position = new Vector2(at.x, at.y) };
				break;
			case "move":
				var by = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
				// Changes the touch already down, which stays down across frames as Stationary
				// until a release's frame clears it.
				Input.touch.phase = TouchPhase.Moved;
				Input.touch.position += by;
				Input.touch.deltaPosition = by;
				break;
			case "release":
				Input.touch.phase = TouchPhase.Ended;
				break;
			case "key" when w[1] == "escape":
				Input.key = KeyCode.Escape;
				break;
			case "wait":
				// Whole frames of 0.02 s, at least one: wait 4 runs 200 frames, and wait 0.01
				// rounds 0.5 to the even 0 and is raised to 1.
				frames = Math.Max(1, (int)Math.Round(float.Parse(w[1]) / Engine.step));
				break;
			case "show":
				break;
			default:
				throw new FormatException();
		}
		for (int i = 0; i < frames && !Engine.ended; i++)
			Engine.Frame();
		if (w[0] == "show")
			Console.Write(Show());
	}

	public static string Show() {
		var s = new System.Text.StringBuilder("drawn:\n");
		foreach (var d in GUI.drawn)
			s.Append($"  {d.name} {d.rect}\n");
		s.Append("objects:\n");
		foreach (var o in Engine.objects)
			s.Append($"  {o.name} {(o.active ? "active" : "inactive")} {o.transform.position}"
				+ (o.renderer == null ? "" : $" {o.renderer.material.name} {o.renderer.material.color}")
				+ (o.audio == null ? "" : o.audio.mute ? " muted" : " unmuted") + "\n");
		// Prints the file's lines as saved, or nothing when the file does not exist.
		return s + "saved: " + (File.Exists(prefsFile) ? string.Join(" ", File.ReadAllLines(prefsFile)) : "nothing") + "\n";
	}
}
