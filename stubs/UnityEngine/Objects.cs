// Stand-in for UnityEngine (the engine): game objects, components and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Activating an object calls only Awake, not OnEnable or OnDisable as Unity does, and a world
	/// position ignores the parents' rotation and scale, which Unity applies.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool activeSelf = true;
		public int layer;
		public Transform transform { get; }

		public GameObject(string _name) {
			name = _name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			PlayerLoop.Join(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy) PlayerLoop.Awake(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T found) return found;
			return default;
		}

		public Component GetComponent(Type _type) => components.Find(_type.IsInstanceOfType);

		public void SetActive(bool _active) {
			activeSelf = _active;
			AwakeTree();
		}

		void AwakeTree() {
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) PlayerLoop.Awake(c);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.AwakeTree();
		}

		/// <summary>Calls the method, public or not, on every MonoBehaviour of an active object.</summary>
		public void SendMessage(string _method) {
			if (!activeInHierarchy) return;
			// A method that the behaviour lacks is skipped silently, whereas Unity's SendMessage
			// logs an error when no component receives it.
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour b) PlayerLoop.Call(b, _method);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type _type) => gameObject.GetComponent(_type);
		public void SendMessage(string _method) => gameObject.SendMessage(_method);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	/// <summary>Position is the parent's position plus the local offset; angles are kept as three
	/// numbers, and Rotate about an axis adds to that axis's angle.</summary>
	public class Transform : Component {
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 angles;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 eulerAngles {
			get => new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
			set => angles = value;
		}

		static float Wrap(float _angle) => (_angle % 360 + 360) % 360;

		public void Rotate(Vector3 _axis, float _angle, Space _space) => angles += _axis * _angle;

		public void SetParent(Transform _parent) {
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = _parent;
			parent?.children.Add(this);
			position = world;
		}

		public Transform FindChild(string _name) => children.Find(c => c.name == _name);
	}
}
