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

	/// <summary>A point on the ring at that angle.</summary>
	protected static Vector3 Ring(float _angle) => new Vector3(Data.cardRadius * Mathf.Cos(_angle * Mathf.Deg2Rad), Data.cardRadius * Mathf.Sin(_angle * Mathf.Deg2Rad), -100);

	/// <summary>Takes the card with a finger (a line's end card on its outer side, clear of its
	/// neighbour), moves the card's centre through the points, lets go, and waits for the deal.</summary>
	protected void Drag(CardObject _card, params Vector3[] _points) {
		Card card = _card.GetCard();
		Vector3 centre = _card.card.transform.position;
		Vector3 grab = card.line >= 0 ? Ring(card.targetAngle - card.edge * 8) : centre;
		Touch(grab);
		foreach (Vector3 point in _points) Move(point + grab - centre);
		Release();
		Wait(2);
	}

	protected static int OtherColour(int _suit) => (_suit >> 1) == 0 ? 2 : 0;

	protected static float FirstAngle(int _line) => Data.lines[_line].getFirst().GetCard().targetAngle;

	/// <summary>Slot 0's card, arranged to join the line's first end (rank one below, other colour).</summary>
	protected static CardObject BeforeFirst(int _line) {
		CardObject first = Data.lines[_line].getFirst();
		return Arrange(Data.game.slots[0], OtherColour(first.suit), (first.rank + 12) % 13);
	}

	/// <summary>Arranges the cards: gives one another suit and rank wherever the game keeps it.</summary>
	protected static CardObject Arrange(CardObject _card, int _suit, int _rank) {
		CardObject arranged = new CardObject(_card.card, _suit, _rank);
		List<CardObject>[] lists = { Data.game.items, Data.game.flop, Data.game.flip, Data.game.slots };
		foreach (List<CardObject> list in lists.Concat(Data.lines.Select(l => l.slots))) {
			for (int i = 0; i < list.Count; i++) if (list[i].card == _card.card) list[i] = arranged;
		}
		return arranged;
	}

	/// <summary>Arranges the end of a deal: the deck, the slots but slot 0 and the lines but _keep go
	/// to the end of line _into.</summary>
	protected static void Gather(int _into, int _keep = -1) {
		List<CardObject> rest = Data.game.flop.Concat(Data.game.slots.Skip(1)).ToList();
		Data.game.flop.Clear();
		Data.game.slots.RemoveRange(1, Data.game.slots.Count - 1);
		foreach (Line line in Data.lines.Where(l => l.id != _into && l.id != _keep)) {
			rest.AddRange(line.slots);
			line.slots.Clear();
		}
		rest.ForEach(Data.lines[_into].addLast);
		Wait(1);
	}

	protected static bool Shown(Button _button) => _button.gameObject.activeInHierarchy;

	protected static TextMesh ScoreLabel => Data.score.GetComponent<TextMesh>();

	protected static GameObject Child(string _name) => Data.menu.transform.FindChild(_name).gameObject;

	protected static void Key(KeyCode _key) => PlayerLoop.Frame(null, default, _key);

	protected string Said() {
		string text = console.ToString();
		console.GetStringBuilder().Clear();
		return text;
	}
}
