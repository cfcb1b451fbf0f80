// A plain stand-in for the Unity engine, not Unity: the scene objects that the scripts call, with
// Unity's scene semantics (creation order, prefabs outside the scene, destroyed objects equal to null).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
	public class Object
	{
		public virtual string name { get; set; }

		internal virtual bool destroyed => false;

		internal Object clone() => (Object)MemberwiseClone();

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Copies a prefab (components with their field values, children) into the scene and wakes it.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = original.copy(null);
			copy.name = original.name + "(Clone)";
			Player.awake(copy.hierarchy());
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(GameObject obj) => Player.destroying.Add(obj);

		/// <summary>
		/// A component keeps its whole root object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Transform root = target is Component component ? component.transform : ((GameObject)target).transform;
			while (root.parent != null)
			{
				root = root.parent;
			}
			root.gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// The objects in the scene, in creation order, so that Find gives the oldest first.
		/// </summary>
		internal static readonly List<GameObject> loaded = new List<GameObject>();
		internal readonly List<object> components = new List<object>();
		internal bool kept;
		bool isDestroyed;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			loaded.Add(this);
		}

		internal override bool destroyed => isDestroyed;

		/// <summary>
		/// As in Unity, only a component can be attached.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => hierarchy().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

		public static GameObject Find(string name) => loaded.FirstOrDefault(g => g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => loaded.FirstOrDefault(g => g.tag == tag);

		/// <summary>
		/// Not Unity's: takes this object and its children out of the scene, as a prefab asset is.
		/// </summary>
		public Transform ToPrefab()
		{
			foreach (GameObject g in hierarchy())
			{
				loaded.Remove(g);
			}
			return transform;
		}

		/// <summary>
		/// This object, then its children depth first.
		/// </summary>
		internal IEnumerable<GameObject> hierarchy() => transform.children.ToList().SelectMany(c => c.gameObject.hierarchy()).Prepend(this);

		internal GameObject root() => transform.parent is null ? this : transform.parent.gameObject.root();

		internal void destroy()
		{
			foreach (GameObject g in hierarchy())
			{
				g.isDestroyed = true;
				loaded.Remove(g);
			}
			transform.parent = null;
		}

		internal GameObject copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components)
			{
				Component copied = (Component)component.clone();
				copied.gameObject = copy;
				copy.components.Add(copied);
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool destroyed => gameObject.destroyed;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Console.WriteLine(message);
	}
}
