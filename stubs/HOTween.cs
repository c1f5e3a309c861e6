// Stand-in for the HOTween tween library: tweens float, Vector3 and Color fields and properties along
// an ease curve, by Time.deltaTime, on an updater MonoBehaviour of its own GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	/// <summary>
	/// This stub has only five ease types, while HOTween's EaseType offers many more curves.
	/// </summary>
	public enum EaseType { Linear, EaseInCubic, EaseOutCubic, EaseInOutExpo, EaseOutBack }

	public class TweenParms {
		internal readonly List<(string name, object end, bool relative)> props = new List<(string, object, bool)>();
		internal EaseType ease;
		internal float delay;
		internal int id = -1;
		internal Action complete;

		public TweenParms Prop(string _name, object _end, bool _relative = false) {
			props.Add((_name, _end, _relative));
			return this;
		}

		public TweenParms Ease(EaseType _ease) { ease = _ease; return this; }
		public TweenParms Delay(float _delay) { delay = _delay; return this; }
		public TweenParms IntId(int _id) { id = _id; return this; }
		public TweenParms OnComplete(Action _complete) { complete = _complete; return this; }
	}

	public class Tweener {
		internal readonly object target;
		internal readonly TweenParms parms;
		internal readonly List<(string name, float[] from, float[] to)> running = new List<(string, float[], float[])>();
		readonly float duration;
		float elapsed;
		internal bool started;

		internal Tweener(object _target, float _duration, TweenParms _parms) {
			target = _target;
			duration = _duration;
			parms = _parms;
		}

		// Floats, Vector3s and Colors are handled as arrays of their numbers.
		static float[] Numbers(object _value) {
			switch (_value) {
			case Vector3 v: return new[] { v.x, v.y, v.z };
			case Color c: return new[] { c.r, c.g, c.b, c.a };
			default: return new[] { Convert.ToSingle(_value) };
			}
		}

		static object Value(Type _type, float[] _n) {
			if (_type == typeof(Vector3)) return new Vector3(_n[0], _n[1], _n[2]);
			if (_type == typeof(Color)) return new Color(_n[0], _n[1], _n[2], _n[3]);
			return _n[0];
		}

		object Get(string _name) {
			Type type = target.GetType();
			return type.GetField(_name)?.GetValue(target) ?? type.GetProperty(_name).GetValue(target);
		}

		void Set(string _name, float[] _numbers) {
			Type type = target.GetType();
			FieldInfo field = type.GetField(_name);
			if (field != null) field.SetValue(target, Value(field.FieldType, _numbers));
			else {
				PropertyInfo property = type.GetProperty(_name);
				property.SetValue(target, Value(property.PropertyType, _numbers));
			}
		}

		static float Ease(EaseType _ease, float _t) {
			switch (_ease) {
			case EaseType.EaseInCubic: return _t * _t * _t;
			case EaseType.EaseOutCubic: return (_t - 1) * (_t - 1) * (_t - 1) + 1;
			case EaseType.EaseInOutExpo:
				if (_t <= 0 || _t >= 1) return _t;
				return _t < .5f ? MathF.Pow(2, 20 * _t - 10) / 2 : 1 - MathF.Pow(2, 10 - 20 * _t) / 2;
			case EaseType.EaseOutBack: return (_t - 1) * (_t - 1) * (2.70158f * (_t - 1) + 1.70158f) + 1;
			default: return _t;
			}
		}

		/// <summary>Advances the tween; true when it has written its end and called OnComplete.</summary>
		internal bool Step(float _dt) {
			elapsed += _dt;
			if (elapsed < parms.delay) return false;
			if (!started) {
				started = true;
				foreach ((string name, object end, bool relative) in parms.props) {
					float[] from = Numbers(Get(name)), to = Numbers(end);
					if (relative) to = to.Select((n, i) => from[i] + n).ToArray();
					running.Add((name, from, to));
				}
				HOTween.Overwrite(this);
			}
			float t = duration > 0 ? Math.Min(1, (elapsed - parms.delay) / duration) : 1;
			float e = Ease(parms.ease, t);
			foreach ((string name, float[] from, float[] to) in running) {
				Set(name, t >= 1 ? to : from.Select((n, i) => n + (to[i] - n) * e).ToArray());
			}
			if (t < 1) return false;
			parms.complete?.Invoke();
			return true;
		}
	}

	public static class HOTween {
		static readonly List<Tweener> tweens = new List<Tweener>();
		static bool overwrite;
		static GameObject updater;

		class Updater : MonoBehaviour {
			void Update() {
				foreach (Tweener t in tweens.ToArray()) {
					if (tweens.Contains(t) && t.Step(Time.deltaTime)) tweens.Remove(t);
				}
			}
		}

		/// <summary>
		/// All three arguments are ignored in this stub, unlike HOTween, where they keep the
		/// instance across scene loads, rename its object to show the tween count and allow the
		/// overwrite manager to be created.
		/// </summary>
		public static void Init(bool _permanentInstance, bool _renameInstance, bool _allowOverwriteManager) {
			tweens.Clear();
			updater = new GameObject("HOTween");
			updater.AddComponent<Updater>();
		}

		public static void EnableOverwriteManager(bool _enable) => overwrite = _enable;

		public static Tweener To(object _target, float _duration, string _prop, object _end, bool _relative, EaseType _ease, float _delay) =>
			To(_target, _duration, new TweenParms().Prop(_prop, _end, _relative).Ease(_ease).Delay(_delay));

		public static Tweener To(object _target, float _duration, TweenParms _parms) {
			if (updater == null) Init(false, false, false);
			Tweener tween = new Tweener(_target, _duration, _parms);
			tweens.Add(tween);
			return tween;
		}

		/// <summary>Drops the target's tweens without calling their OnComplete.</summary>
		public static void Kill(object _target) => tweens.RemoveAll(t => t.target == _target);

		public static bool IsTweening(int _id) => tweens.Exists(t => t.parms.id == _id);

		/// <summary>With the overwrite manager on, a starting tween takes its properties over from the
		/// older running tweens on the same target.</summary>
		internal static void Overwrite(Tweener _tween) {
			if (!overwrite) return;
			foreach (Tweener old in tweens.TakeWhile(t => t != _tween).Where(t => t.started && t.target == _tween.target).ToList()) {
				old.running.RemoveAll(p => _tween.running.Exists(q => q.name == p.name));
				if (old.running.Count == 0) tweens.Remove(old);
			}
		}
	}
}
