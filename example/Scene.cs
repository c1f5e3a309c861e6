// The host's part: the scene that Unity would load, built in code. Each object's fields are set before
// it becomes active, so that its Awake sees them. Art and sound are blank placeholders.
using System;
using UnityEngine;

/// <summary>
/// Build resets the player loop and then builds each object in turn: Make gives it inactive with
/// its sprite, Add attaches components and fills their fields, and SetActive, where it is called,
/// wakes it. Awake calls therefore run in building order, Main first and HUD last, and an object's
/// own components wake before its children's.
/// </summary>
public static class Scene {
	/// <summary>
	/// Only the size matters to hits: BoxCollider2D takes the sprite's width and height as its box,
	/// so a 36 x 28 button is hit within 18 x 14 of its centre.
	/// </summary>
	static Sprite Blank(string _name, int _width, int _height) {
		Sprite sprite = Sprite.Create(new Texture2D(_width, _height), new Rect(0, 0, _width, _height), new Vector2(.5f, .5f));
		sprite.name = _name;
		return sprite;
	}

	/// <summary>
	/// Silence(n, 2) asks for 88200 mono samples at 44100 Hz, which AudioClip.Create turns back
	/// into a length of 2 seconds.
	/// </summary>
	static AudioClip Silence(string _name, float _seconds) => AudioClip.Create(_name, (int)(_seconds * 44100), 1, 44100, false);

	/// <summary>A new inactive object at a world position, under a parent, with a sprite.</summary>
	static GameObject Make(string _name, Transform _parent, float _x, float _y, float _z, Sprite _sprite = null) {
		GameObject o = new GameObject(_name);
		o.SetActive(false);
		o.transform.SetParent(_parent);
		// Set after SetParent, so this is a world position; the local offset becomes whatever
		// keeps it there under the parent.
		o.transform.position = new Vector3(_x, _y, _z);
		if (_sprite != null) o.AddComponent<SpriteRenderer>().sprite = _sprite;
		return o;
	}

	static T Add<T>(GameObject _object, Action<T> _set = null) where T : Component, new() {
		T component = _object.AddComponent<T>();
		_set?.Invoke(component);
		return component;
	}

	static TextMesh Text(string _name, Transform _parent, float _x, float _y) {
		TextMesh text = Add<TextMesh>(Make(_name, _parent, _x, _y, -130));
		text.gameObject.SetActive(true);
		return text;
	}

	/// <summary>Forgets any earlier scene and builds this one; the first Frame starts it.</summary>
	public static void Build() {
		// Must come first, since each new GameObject's constructor registers it with the loop and
		// the old scene's lists would otherwise stay.
		PlayerLoop.Reset();

		GameObject main = Make("Main", null, 0, 0, -10000);
		Add<Camera>(main);
		Add<Main>(main);
		main.SetActive(true);

		GameObject game = Make("Game", null, 0, 0, 0);
		GameObject deck = Make("Deck", game.transform, 0, 0, 0);
		deck.SetActive(true);
		Add<Game>(game, g => g.deckPivot = deck);
		game.SetActive(true);

		GameObject score = Make("Score", null, 0, 190, -130);
		Add<TextMesh>(score);
		Add<Score>(score, s => {
			s.bonusLabel = Text("Bonus", score.transform, 100, 190);
			s.deckLabel = Text("DeckLabel", score.transform, -120, -135);
		});
		score.SetActive(true);

		GameObject points = Make("Points", null, 0, 160, -130);
		Add<TextMesh>(points);
		Add<Points>(points);
		points.SetActive(true);

		GameObject menu = Make("Menu", null, 0, 0, 0);
		Sprite up = Blank("button", 36, 28), down = Blank("button down", 36, 28), screen = Blank("screen", 256, 512);
		// The button is activated under the still inactive Menu, so adding Button wakes nothing
		// yet; Menu's Awake runs before every button's once menu is activated.
		Button Button(string _name, ButtonType _type, float _x, float _y) {
			GameObject o = Make(_name, menu.transform, _x, _y, -130, up);
			Add<BoxCollider2D>(o);
			o.SetActive(true);
			return Add<Button>(o, b => { b.type = _type; b.down = down; });
		}
		// Popup screens are never activated here, so their PopupScreen stays unawoken until
		// something activates it.
		PopupScreen Popup(string _name) => Add<PopupScreen>(Make(_name, menu.transform, 0, 0, -200, screen));
		Make("Logo", menu.transform, 0, 60, -130, Blank("logo", 80, 24)).SetActive(true);
		GameObject snake = Make("Snake", menu.transform, 0, -100, -150, Blank("snake", 16, 16));
		snake.SetActive(true);
		Add<Menu>(menu, m => {
			m.snake = snake;
			m.helpScreen = Popup("HelpScreen");
			m.creditsScreen = Popup("CreditsScreen");
			m.dealButton = Button("DealButton", ButtonType.GHOST, -120, -125);
			m.undoButton = Button("UndoButton", ButtonType.GHOST, 120, -125);
			m.startButton = Button("StartButton", ButtonType.NORMAL, 0, 15);
			m.leaderboardButton = Button("LeaderboardButton", ButtonType.NORMAL, 0, -25);
			m.exitButton = Button("ExitButton", ButtonType.NORMAL, -135, 220);
		});
		Button("MusicButton", ButtonType.TOGGLE, 15, 220);
		Button("SfxButton", ButtonType.TOGGLE, 55, 220);
		Button("HelpButton", ButtonType.NORMAL, 95, 220);
		Button("CreditsButton", ButtonType.NORMAL, 135, 220);
		menu.SetActive(true);

		GameObject music = Make("Music", null, 0, 0, 0);
		Add<Music>(music, m => m.music = new[] { Silence("Music A", 30), Silence("Music B", 30) });
		music.SetActive(true);

		GameObject sfx = Make("Sfx", null, 0, 0, 0);
		// One two-second silent clip per SfxSample, ordered by enum value as Enum.GetNames returns
		// them, because Sfx.Play picks a clip by the sample's numeric value.
		Add<Sfx>(sfx, s => s.samples = Array.ConvertAll(Enum.GetNames(typeof(SfxSample)), n => Silence(n, 2)));
		sfx.SetActive(true);

		GameObject touch = Make("TouchManager", null, 0, 0, 0);
		Add<TouchManager>(touch);
		touch.SetActive(true);

		GameObject hud = Make("HUD", null, 0, 0, 0);
		Add<HUD>(hud, h => h.skin = new GUISkin());
		hud.SetActive(true);
	}
}
