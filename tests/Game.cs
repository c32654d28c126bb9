using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example with the given stored progress and plays typed commands.</summary>
static class Game {
	public static void Start(string prefs = "") {
		File.WriteAllText("PlayerPrefs.txt", prefs);
		Global.isPause = Global.isSucess = Global.attack = false;
		Program.Start();
	}

	public static void Do(params string[] commands) {
		foreach (string command in commands) Program.Command(command);
	}

	/// <summary>Play on the menu, Play on level 1: the Demo level, started.</summary>
	public static void ToDemo() => Do("tap 200 280", "wait 0.04", "tap 400 370", "wait 0.04");

	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static int Count(string linePrefix) => Engine.lines.Count(l => l.StartsWith(linePrefix));
}
