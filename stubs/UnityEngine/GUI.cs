// Stand-in for UnityEngine (the engine): immediate-mode GUI. Nothing is drawn; the labels of the last
// OnGUI pass are kept for the screen dump (PlayerLoop.Look).
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyle { }

	public class GUISkin {
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string _name) {
			if (!styles.ContainsKey(_name)) styles[_name] = new GUIStyle();
			return styles[_name];
		}
	}

	public static class GUI {
		public static GUISkin skin;
	}

	public static class GUILayout {
		internal static readonly List<string> labels = new List<string>();
		public static void BeginArea(Rect _area) { }
		public static void EndArea() { }
		public static void BeginVertical(GUIStyle _style) { }
		public static void EndVertical() { }
		public static void Label(string _text, GUIStyle _style) => labels.Add(_text);
	}
}
