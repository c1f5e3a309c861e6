// Stand-in for UnityEngine (the engine): sprites, text, camera, layers, colliders and resources.
// Nothing is drawn: PlayerLoop.Look lists what the camera would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Texture2D : Object {
		public Texture2D(int _width, int _height) { }
	}

	/// <summary>A sprite's size in pixels; one pixel is one world unit.</summary>
	public class Sprite : Object {
		internal float width, height;
		public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot) => new Sprite { width = _rect.width, height = _rect.height };
	}

	public class Material : Object {
		public Shader shader;
	}

	public class Shader : Object { }

	public class Renderer : Component {
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public struct LayerMask {
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

		/// <summary>A name that is not one of Unity's built-in layers takes the next free user layer.</summary>
		public static int NameToLayer(string _name) {
			if (!names.Contains(_name)) names.Add(_name);
			return names.IndexOf(_name);
		}
	}

	/// <summary>A perspective camera looking along +z.</summary>
	public class Camera : Behaviour {
		public static Camera main;
		public float fieldOfView = 60;
		public int cullingMask = -1;

		public Camera() { main = this; }

		internal bool Shows(GameObject _object) => (cullingMask >> _object.layer & 1) != 0;

		// Screen pixels per world unit at depth _z.
		float Scale(float _z) => Screen.height / 2f / ((_z - transform.position.z) * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2));

		public Vector3 WorldToScreenPoint(Vector3 _point) {
			Vector3 eye = transform.position;
			float scale = Scale(_point.z);
			return new Vector3(Screen.width / 2f + (_point.x - eye.x) * scale, Screen.height / 2f + (_point.y - eye.y) * scale, _point.z - eye.z);
		}

		public Ray ScreenPointToRay(Vector3 _point) {
			float scale = Scale(transform.position.z + 1);
			return new Ray(transform.position, new Vector3((_point.x - Screen.width / 2f) / scale, (_point.y - Screen.height / 2f) / scale, 1));
		}
	}

	/// <summary>Its box is its object's sprite, else 1 x 1, scaled and turned by the object's z angle.</summary>
	public class BoxCollider2D : Behaviour {
		internal bool Holds(Vector3 _point) {
			Sprite sprite = GetComponent<SpriteRenderer>()?.sprite;
			Vector3 d = _point - transform.position, scale = transform.localScale;
			float a = -transform.eulerAngles.z * Mathf.Deg2Rad;
			float x = (d.x * MathF.Cos(a) - d.y * MathF.Sin(a)) / MathF.Abs(scale.x);
			float y = (d.x * MathF.Sin(a) + d.y * MathF.Cos(a)) / MathF.Abs(scale.y);
			return MathF.Abs(x) <= (sprite?.width ?? 1) / 2 && MathF.Abs(y) <= (sprite?.height ?? 1) / 2;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 _origin, Vector3 _direction) { origin = _origin; direction = _direction; }
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		public static bool Raycast(Ray _ray, out RaycastHit _hit) {
			_hit = new RaycastHit { transform = Hit(_ray, false) };
			return _hit.transform != null;
		}

		/// <summary>The nearest enabled collider of an active object whose box holds the point where
		/// the ray meets its plane.</summary>
		internal static Transform Hit(Ray _ray, bool _shownOnly) {
			Transform nearest = null;
			float distance = float.MaxValue;
			foreach (GameObject o in PlayerLoop.Objects()) {
				BoxCollider2D box = o.GetComponent<BoxCollider2D>();
				if (box == null || !box.enabled || _shownOnly && !Camera.main.Shows(o)) continue;
				float d = (o.transform.position.z - _ray.origin.z) / _ray.direction.z;
				if (d > 0 && d < distance && box.Holds(_ray.origin + _ray.direction * d)) {
					nearest = o.transform;
					distance = d;
				}
			}
			return nearest;
		}
	}

	/// <summary>Reads Resources/ beside the built program; a missing resource gives null or empty.</summary>
	public static class Resources {
		static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T[] LoadAll<T>(string _path) where T : Object {
			string folder = Path.Combine(Folder, _path);
			if (!Directory.Exists(folder)) return new T[0];
			return Directory.GetFiles(folder).OrderBy(f => f).Select(f => Read(f, typeof(T))).OfType<T>().ToArray();
		}

		public static Object Load(string _path, Type _type) {
			string folder = Path.GetDirectoryName(Path.Combine(Folder, _path));
			if (!Directory.Exists(folder)) return null;
			return Directory.GetFiles(folder, Path.GetFileName(_path) + ".*").Select(f => Read(f, _type)).FirstOrDefault(r => r != null);
		}

		static Object Read(string _file, Type _type) {
			string name = Path.GetFileNameWithoutExtension(_file), kind = Path.GetExtension(_file);
			if (_type == typeof(Sprite) && kind == ".png") {
				// A PNG's width and height are the big-endian numbers at bytes 16 and 20 of its header.
				byte[] header = new byte[24];
				using (FileStream f = File.OpenRead(_file)) f.ReadExactly(header);
				return new Sprite { name = name, width = BigEndian(header, 16), height = BigEndian(header, 20) };
			}
			if (_type == typeof(Material) && kind == ".mat") return new Material { name = name };
			if (_type == typeof(Shader) && kind == ".shader") return new Shader { name = name };
			return null;
		}

		static int BigEndian(byte[] _b, int _at) => _b[_at] << 24 | _b[_at + 1] << 16 | _b[_at + 2] << 8 | _b[_at + 3];
	}
}
