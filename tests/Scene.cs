using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene {
	/// <summary>Builds the scene as the example does, on a fresh settings file holding these lines.</summary>
	public static string Open(string scene, params string[] saved) {
		string prefs = Path.GetTempFileName();
		File.WriteAllLines(prefs, saved);
		Host.Build(scene, prefs);
		return prefs;
	}

	public static void Tap(string name) {
		Host.Do("touch " + name);
		Host.Do("release");
	}

	public static Rect Drawn(string name) => GUI.drawn.Find(d => d.name == name).rect;

	public static bool Shows(string name) => GUI.drawn.Exists(d => d.name == name);

	public static bool Saved(string prefs, string setting) => File.ReadAllLines(prefs).Contains(setting);
}
