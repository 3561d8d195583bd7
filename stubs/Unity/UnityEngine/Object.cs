// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour). Unity is the host program and can't be had here: this keeps the hierarchy,
// the components and their life cycle, and Engine (Engine.cs) runs the frame loop over them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn)
				return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return destroyed;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		// Copies the whole hierarchy of a GameObject (or of a component's GameObject) with its components and
		// their serialized field values; references that point inside the original point into the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original);
		}

		// Destruction takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				Engine.QueueDestroy(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.FindObjectOfType(type);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		readonly Transform _transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.owner = this;
			components.Add(_transform);
			Engine.AddRoot(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; t != null; t = t.parent)
				{
					if (!t.owner.activeSelf)
						return false;
				}
				return true;
			}
		}

		// Unity 3's flag; setting it sets the object active or inactive.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value)
				Engine.AwakeTree(this);
			else
				Engine.StopCoroutinesIn(this);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Engine.AwakeIfLive(c);
			return c;
		}

		// Calls the named method on every component that has it (NGUI's OnClick, OnPress, OnDrag arrive this way).
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				if (!c.destroyed)
					Engine.Call(c, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public Transform transform
		{
			get { return owner.transform; }
		}

		public GameObject gameObject
		{
			get { return owner; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeAt;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null)
			{
				Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return StartCoroutine((IEnumerator)m.Invoke(this, args));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!owner.activeInHierarchy || destroyed)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent == value)
					return;
				Vector3 world = position;
				if (_parent != null)
					_parent.children.Remove(this);
				else
					Engine.RemoveRoot(owner);
				_parent = value;
				if (value != null)
				{
					value.children.Add(this);
					if (value.owner.isPrefab)
						owner.isPrefab = true;
				}
				else
					Engine.AddRoot(owner);
				// Unity keeps the world position when the parent changes.
				position = world;
				Engine.AwakeTree(owner);
			}
		}

		internal void SetParentRaw(Transform p)
		{
			_parent = p;
			p.children.Add(this);
			owner.isPrefab = p.owner.isPrefab;
		}

		// World position: the sum of the local positions scaled by the parents' scales (rotation is left out,
		// since nothing of the game's layout rests on it).
		public Vector3 position
		{
			get
			{
				if (_parent == null)
					return localPosition;
				Vector3 p = _parent.position;
				Vector3 s = _parent.lossyScale;
				return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
			}
			set
			{
				if (_parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 p = _parent.position;
				Vector3 s = _parent.lossyScale;
				localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
			}
		}

		static float Div(float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}

		public Vector3 lossyScale
		{
			get
			{
				if (_parent == null)
					return localScale;
				Vector3 s = _parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 eulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Finds a direct child by name, or a path of names separated by '/'.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
				{
					if (c.owner.name == part && !c.owner.destroyed)
					{
						found = c;
						break;
					}
				}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray())
				c.parent = null;
		}

		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + translation;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Vector3 e = eulerAngles;
			eulerAngles = new Vector3(e.x + axis.x * angle, e.y + axis.y * angle, e.z + axis.z * angle);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			// Only rotation about the z axis occurs in a 2D UI.
			float rad = angle * axis.z * Mathf.Deg2Rad;
			Vector3 d = position - point;
			float c = (float)Math.Cos(rad), s = (float)Math.Sin(rad);
			position = new Vector3(point.x + d.x * c - d.y * s, point.y + d.x * s + d.y * c, position.z);
			Rotate(axis, angle);
		}
	}
}
