// Stand-in for the Unity engine's object model: objects, their components and hierarchy, and the
// magic methods that the player loop (Engine.cs) calls on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		public virtual string name { get { return _name; } set { _name = value; } }
		internal bool destroyed;

		/// <summary>
		/// Only this conversion sees a destroyed object: here == null is a plain reference test and
		/// stays false for it, while Unity's overloaded == treats a destroyed object as null.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// Clones a game object, or the object of a component, with its components and children, as a root.
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<object, object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = source.Clone(null, map);
			// References into the original's hierarchy are pointed into the clone's, as Unity does.
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToArray())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value != null && map.TryGetValue(value, out object copy)) f.SetValue(c, copy);
					}
			clone.Refresh();
			return (Object)map[original];
		}

		public static void DestroyImmediate(Object obj)
		{
			GameObject go = obj as GameObject;
			// A component passed here is left alone, while Unity's DestroyImmediate removes that
			// component.
			if (go == null || go.destroyed) return;
			go.SetActive(false);
			foreach (Transform child in go.transform.children.ToArray()) DestroyImmediate(child.gameObject);
			go.transform.parent = null;
			Engine.objects.Remove(go);
			foreach (Object o in go.components.Append<Object>(go)) o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public GameObject gameObject { get { return this; } }
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Refresh();
		}

		// Runs Awake, OnEnable and OnDisable where the object's state in the hierarchy has changed.
		internal void Refresh()
		{
			foreach (Component c in components.ToArray()) c.Refresh();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Refresh();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			c.Refresh();
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>()
		{
			if (!activeInHierarchy) return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
		public bool CompareTag(string tag) { return this.tag == tag; }

		// Calls the named method on each component that has it; a text value is converted to its parameter.
		public void SendMessage(string method, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.Method(c.GetType(), method, value == null ? 0 : 1);
				if (m == null) continue;
				Type type = value == null ? null : m.GetParameters()[0].ParameterType;
				// Unity's SendMessage does not parse a string into the parameter's type; this stub
				// does, with the invariant culture, enums included.
				if (value is string text && type != typeof(string))
					value = type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
				received = true;
			}
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// A name with slashes is matched whole here, while Unity reads it as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy); }

		internal GameObject Clone(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = parent == null ? transform.position : transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				Component clone = c.CloneTo(copy);
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		private bool _awoken, _enabled, _started;
		internal virtual bool isEnabled { get { return true; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }

		internal void Refresh()
		{
			if (Engine.loading) return;
			if (gameObject.activeInHierarchy && !_awoken)
			{
				_awoken = true;
				Engine.Call(this, "Awake");
			}
			bool on = _awoken && gameObject.activeInHierarchy && isEnabled;
			if (on == _enabled) return;
			_enabled = on;
			Engine.Call(this, on ? "OnEnable" : "OnDisable");
		}

		// Start once, then Update each frame after it, while the component is on.
		internal void Tick(string method)
		{
			bool start = method == "Start";
			if (!_enabled || start == _started) return;
			_started = true;
			Engine.Call(this, method);
		}

		internal Component CloneTo(GameObject go)
		{
			// Every field is copied, private and unserialized ones too, and Instantiate remaps
			// them all; Unity copies only serialized fields.
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			c._awoken = c._enabled = c._started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; if (gameObject != null) Refresh(); } }
		internal override bool isEnabled { get { return _enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(this); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;

		// A new parent keeps the world position, as in Unity.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = world;
				gameObject.Refresh();
			}
		}
		public Vector3 position
		{
			// Parent rotation and scale are ignored: the world position is the plain sum of local
			// positions, unlike Unity.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}
}
