// The host's part: builds the scene, then runs frames while it reads one command a line (see README).
using System;
using System.Globalization;
using UnityEngine;

// Commands become frames: touch, move and release send the finger's phase, key sends one key
// press, and look prints the screen dump without running a frame.
Scene.Build();
Vector2 finger = default;
string line;
while (!PlayerLoop.quit && (line = Console.ReadLine()) != null) {
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float Number(int _i) => float.Parse(word[_i], CultureInfo.InvariantCulture);
	switch (word.Length > 0 ? word[0] : "") {
	case "wait":
		// Seconds become frames at 30 a second: wait 0.5 runs 15 frames, and quitting mid-wait
		// stops early.
		for (int frames = (int)MathF.Round(Number(1) * 30); frames > 0 && !PlayerLoop.quit; frames--) PlayerLoop.Frame();
		break;
	case "touch":
	case "move":
		finger = new Vector2(Number(1), Number(2));
		PlayerLoop.Frame(word[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved, finger);
		break;
	case "release":
		// Reuses the last touch or move position as the place where the finger lifts.
		PlayerLoop.Frame(TouchPhase.Ended, finger);
		break;
	case "key":
		PlayerLoop.Frame(null, finger, Enum.Parse<KeyCode>(word[1]));
		break;
	case "look":
		Console.Write(PlayerLoop.Look());
		break;
	default:
		Console.WriteLine("commands: wait S, touch X Y, move X Y, release, key Escape|Menu, look");
		break;
	}
}
