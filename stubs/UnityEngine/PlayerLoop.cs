// Stand-in for UnityEngine (the engine): the player loop that runs the frames, one finger's input with
// the simulated mouse, and the screen dump. The host (example/) calls Reset, Frame and Look.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>One finger: a touch, and the mouse that Unity simulates from it.</summary>
	public static class Input {
		public static bool simulateMouseWithTouches = true;
		public static Vector3 mousePosition;
		static Touch? touch;
		static KeyCode? key;

		public static int touchCount => touch.HasValue ? 1 : 0;
		public static Touch GetTouch(int _index) => touch.Value;
		public static bool GetKeyDown(KeyCode _key) => key == _key;

		internal static void Next(TouchPhase? _phase, Vector2 _position, KeyCode? _key) {
			key = _key;
			if (_phase.HasValue) touch = new Touch { phase = _phase.Value, position = _position };
			else if (touch?.phase == TouchPhase.Ended) touch = null;
			else if (touch.HasValue) touch = new Touch { phase = TouchPhase.Stationary, position = touch.Value.position };
			if (touch.HasValue) mousePosition = touch.Value.position;
		}

		internal static void Reset() {
			simulateMouseWithTouches = true;
			touch = null;
			key = null;
		}
	}

	public static class PlayerLoop {
		public static bool quit;
		internal static float time;
		static readonly List<GameObject> objects = new List<GameObject>(), joining = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject pressed;

		/// <summary>Forgets the scene, for a new one.</summary>
		public static void Reset() {
			objects.Clear();
			joining.Clear();
			Input.Reset();
			time = 0;
			quit = false;
			pressed = null;
		}

		internal static void Join(GameObject _object) => joining.Add(_object);

		internal static IEnumerable<GameObject> Objects() => objects.Where(o => o.activeInHierarchy);

		internal static void Awake(Component _component) {
			if (_component is MonoBehaviour b && !b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		internal static void Call(MonoBehaviour _behaviour, string _method) {
			Type type = _behaviour.GetType();
			if (!methods.TryGetValue((type, _method), out MethodInfo m)) {
				methods[(type, _method)] = m = type.GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			}
			try {
				m?.Invoke(_behaviour, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours() {
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component c in o.components.ToArray()) {
					if (c is MonoBehaviour b && b.enabled && o.activeInHierarchy) yield return b;
				}
			}
		}

		static void Begin(MonoBehaviour _behaviour) {
			if (_behaviour.started) return;
			_behaviour.started = true;
			Call(_behaviour, "Start");
		}

		/// <summary>One frame of 1/30 s: objects made in the last frame join, Start, the mouse
		/// messages, Update, then OnGUI. A phase is this frame's touch; with none, a held finger is
		/// Stationary.</summary>
		public static void Frame(TouchPhase? _phase = null, Vector2 _position = default, KeyCode? _key = null) {
			objects.AddRange(joining);
			joining.Clear();
			Input.Next(_phase, _position, _key);
			foreach (MonoBehaviour b in Behaviours()) Begin(b);
			if (Input.touchCount == 1 && Input.simulateMouseWithTouches) Mouse(Input.GetTouch(0).phase);
			foreach (MonoBehaviour b in Behaviours()) {
				Begin(b);
				Call(b, "Update");
			}
			GUILayout.labels.Clear();
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");
			time += Time.deltaTime;
		}

		static GameObject UnderMouse() => Physics.Hit(Camera.main.ScreenPointToRay(Input.mousePosition), true)?.gameObject;

		static void Mouse(TouchPhase _phase) {
			switch (_phase) {
			case TouchPhase.Began:
				pressed = UnderMouse();
				pressed?.SendMessage("OnMouseDown");
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				GameObject released = pressed;
				pressed = null;
				released?.SendMessage("OnMouseUp");
				if (released != null && UnderMouse() == released) released.SendMessage("OnMouseUpAsButton");
				break;
			default:
				pressed?.SendMessage("OnMouseDrag");
				break;
			}
		}

		/// <summary>The screen: every shown sprite or visible text, front-most first, as name, sprite name or
		/// "text", and screen x y; then the GUI labels of the last OnGUI pass.</summary>
		public static string Look() {
			var shown = new List<(float depth, string line)>();
			foreach (GameObject o in Objects()) {
				if (!Camera.main.Shows(o)) continue;
				string what = o.GetComponent<SpriteRenderer>()?.sprite?.name;
				TextMesh text = o.GetComponent<TextMesh>();
				if (!string.IsNullOrEmpty(text?.text) && text.color.a > 0) what = "\"" + text.text + "\"";
				if (what == null) continue;
				Vector3 s = Camera.main.WorldToScreenPoint(o.transform.position);
				shown.Add((s.z, string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0} {3:0}", o.name, what, s.x, s.y)));
			}
			return string.Concat(shown.OrderBy(s => s.depth).Select(s => s.line + "\n").Concat(GUILayout.labels.Select(l => "GUI " + l + "\n")));
		}
	}
}
