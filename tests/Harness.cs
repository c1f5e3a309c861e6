using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh: the game's statics as at start, the example's scene, and a
/// console of the test's own (its output read back, its input the answers to dialogs and sign-in).
/// The finger touches world points through the camera, as a user's finger on the screen.
/// </summary>
public abstract class Harness {
	static readonly Dictionary<FieldInfo, object> start = typeof(Data).GetFields(BindingFlags.Static | BindingFlags.Public)
		.Where(f => !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));
	protected readonly StringWriter console = new StringWriter();
	Vector2 finger;

	protected Harness() {
		foreach (KeyValuePair<FieldInfo, object> field in start) field.Key.SetValue(null, field.Value);
		Console.SetOut(console);
		Answer();
		Scene.Build();
	}

	protected static void Answer(params string[] _lines) => Console.SetIn(new StringReader(string.Join("\n", _lines)));

	protected static void Wait(float _seconds) {
		for (int i = (int)MathF.Round(_seconds * 30); i > 0; i--) PlayerLoop.Frame();
	}

	protected static Vector2 ScreenOf(Vector3 _world) {
		Vector3 point = Camera.main.WorldToScreenPoint(_world);
		return new Vector2(point.x, point.y);
	}

	protected void Touch(Vector3 _world) {
		finger = ScreenOf(_world);
		PlayerLoop.Frame(TouchPhase.Began, finger);
	}

	protected void Move(Vector3 _world) {
		finger = ScreenOf(_world);
		PlayerLoop.Frame(TouchPhase.Moved, finger);
	}

	protected void Release() => PlayerLoop.Frame(TouchPhase.Ended, finger);

	protected void Press(GameObject _button) {
		Touch(_button.transform.position);
		Release();
	}

	/// <summary>Start, and wait until the round is dealt.</summary>
	protected void StartRound() {
		Wait(1);
		Press(Data.menu.startButton.gameObject);
		Wait(6);
	}

	protected static GameObject Button(string _name) => Data.menu.transform.FindChild(_name).gameObject;

	protected static void Key(KeyCode _key) => PlayerLoop.Frame(null, default, _key);

	protected string Said() {
		string text = console.ToString();
		console.GetStringBuilder().Clear();
		return text;
	}
}
