// Stand-in host: the console program that starts the game and plays it from typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
	const string Help = "commands: tap NAME, type TEXT, wait SECONDS, key H V, touch NAME, quit";

	public static void Main() {
		// Walks up from the executable's folder until a folder holding Example.csproj is found. If
		// none is found, d ends null and the prefs file goes beside the executable instead.
		var d = new DirectoryInfo(AppContext.BaseDirectory);
		while (d != null && !File.Exists(Path.Combine(d.FullName, "Example.csproj"))) d = d.Parent;
		PlayerPrefs.FilePath = Path.Combine(d?.FullName ?? AppContext.BaseDirectory, "PlayerPrefs.txt");
		// Every later scene load is handed to Scenes.BuildLevel, which builds objects only for
		// names starting with "Level".
		SceneManager.SceneBuilder = Scenes.BuildLevel;
		Scenes.BuildBoot();
		// One second of engine time runs before the first screen is printed.
		EngineLoop.Run(1);
		Console.WriteLine(Scenes.Screen());
		string line;
		// Reading stops at end of input or when Do returns false on quit.
		while ((line = Console.ReadLine()) != null && Do(line)) { }
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static bool Num(string s, out float f) {
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	// runs one typed command; false on quit
	public static bool Do(string line) {
		// A count of 2 keeps the rest of the line whole, so "type hello world" gives ["type",
		// "hello world"].
		var w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1].Trim() : "", err = null;
		// Used only by key: "key 1 -0.5" gives ["1", "-0.5"].
		var k = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float h = 0, v = 0;
		switch (w[0]) {
			case "quit":
				return false;
			case "wait":
				// A negative or unparsable time is rejected. A valid wait still falls through to
				// the extra 0.4 s step and screen print below.
				if (!Num(arg, out h) || h < 0) err = "wait SECONDS";
				else EngineLoop.Run(h);
				break;
			case "tap":
				// Pad names are checked before buttons, so a tap on up, down, left or right holds
				// a touch instead of running a handler.
				if (Scenes.Pads.Contains(arg)) {
					if (!Scenes.HoldPad(arg)) err = "not on screen: " + arg;
				} else if (!Scenes.CanTap(arg)) err = "not on screen: " + arg;
				else {
					Input.SetTouches();
					Scenes.Tap(arg);
				}
				break;
			case "type":
				var input = Scenes.ActiveInput();
				if (input == null) err = "no input on screen";
				else {
					Input.SetTouches();
					input.value = arg;
				}
				break;
			case "key":
				if (k.Length != 2 || !Num(k[0], out h) || !Num(k[1], out v)) err = "key H V (each -1..1)";
				else {
					Input.SetTouches();
					// key sets isEditor to true and HoldPad sets it to false; the flag stays as
					// the last of these commands left it.
					Application.isEditor = true;
					Input.SetAxes(h, v);
				}
				break;
			case "touch":
				if (!Scenes.Touch(arg)) err = "nothing to touch: " + arg;
				else Input.SetTouches();
				break;
			default:
				err = "unknown command: " + w[0] + "; " + Help;
				break;
		}
		// A failed command prints only its message and does not advance engine time.
		if (err != null) {
			Console.WriteLine(err);
			return true;
		}
		// Every successful command advances 0.4 s, so its effects show in the printed screen.
		EngineLoop.Run(0.4f);
		Console.WriteLine(Scenes.Screen());
		return true;
	}
}
