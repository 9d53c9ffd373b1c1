// Stand-in for Unity: not the engine, only what the game's scripts call of it. Objects, components,
// scripts and transforms, kept as plain state that the frame loop in Engine.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Copies a prefab (or a scene object) with its children and components into the scene, named as
		/// the original with "(Clone)". A field of a copied component that refers to a part of the
		/// original points at that part of the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = copyTree(source, copies);
			copy.name = source.name + "(Clone)";
			foreach (object c in copies.Values)
				if (c is Component component && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (f.GetValue(component) is object value && copies.TryGetValue(value, out object mapped))
								f.SetValue(component, mapped);
			copy.transform.position = position;
			register(copy);
			return (Object)copies[original];
		}

		static GameObject copyTree(GameObject source, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(source.name, false) { tag = source.tag };
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
					copies[c] = c.copyFor(copy);
			foreach (Transform child in source.transform)
				copyTree(child.gameObject, copies).transform.setParent(copy.transform);
			return copy;
		}

		static void register(GameObject g)
		{
			Engine.added(g);
			foreach (Component c in g.components)
				Engine.added(c);
			foreach (Transform child in g.transform)
				register(child.gameObject);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			if (type == typeof(GameObject))
				return Engine.objects.ToArray();
			return Engine.components.Where(c => type.IsInstanceOfType(c)).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool isPrefab;

		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			isPrefab = Engine.isPrefab;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (register)
				Engine.added(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			Engine.added(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.FirstOrDefault(c => c is T);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Collider2D collider2D => GetComponent<Collider2D>();

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider2D collider2D => GetComponent<Collider2D>();

		internal virtual Component copyFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			owner.components.Add(c);
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// A script. Engine calls its Awake, Start, Update and collision messages by name, as Unity does.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.startCoroutine(routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.startCoroutine(Engine.invokeRoutine(this, methodName));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public sealed class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>Setting the parent keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				setParent(value);
				position = world;
			}
		}

		internal void setParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Transform Find(string childName)
		{
			return children.FirstOrDefault(c => c.name == childName);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}

		/// <summary>Turns the position round the axis through point by angle degrees.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Vector3 k = axis * (1f / (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
			Vector3 v = position - point;
			double a = angle * Math.PI / 180.0;
			float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
			float dot = k.x * v.x + k.y * v.y + k.z * v.z;
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			position = point + v * cos + cross * sin + k * (dot * (1 - cos));
		}
	}
}
