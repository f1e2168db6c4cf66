// Stand-in of the Unity engine (UnityEngine): plain working GameObject hierarchy, components and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool m_Active = true;
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			// Every object gets a RectTransform in this stub. In Unity a plain new GameObject has
			// a Transform, and it has a RectTransform only when one is added.
			m_Transform = new RectTransform();
			Attach(m_Transform);
			if (!asset) EngineLoop.objects.Add(this);
		}

		// Not in the scene: no lifecycle calls, not found by Find; children parented under it are assets too.
		internal static GameObject CreateAsset(string name) => new GameObject(name, true);

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any value is stored in this stub. Unity accepts only layers 0 to 31 and logs an error
		/// for other values.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => m_Active && (m_Transform.parentT == null || m_Transform.parentT.gameObject.activeInHierarchy);

		// Active in a scene and not destroyed: its components get lifecycle calls.
		internal bool Live => !isAsset && !destroyed && activeInHierarchy;

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = Live;
			m_Active = value;
			bool now = Live;
			if (was && !now) EngineLoop.Deactivate(this);
			else if (!was && now) EngineLoop.Activate(this);
		}

		internal void SetAsset(bool asset)
		{
			if (isAsset != asset)
			{
				isAsset = asset;
				if (asset) EngineLoop.objects.Remove(this); else EngineLoop.objects.Add(this);
			}
			foreach (Transform child in m_Transform.children) child.gameObject.SetAsset(asset);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in r.types)
					if (t != null && GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (c is MonoBehaviour mb && Live) EngineLoop.Awaken(mb);
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) EngineLoop.Bind(mb);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, activeInHierarchy, list, true);
			return list.Count > 0 ? list[0] : default;
		}

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, activeInHierarchy, list, false);
			return list.ToArray();
		}

		// Depth first, self included; inactive objects only when asked for.
		static bool Collect<T>(GameObject go, bool includeInactive, bool active, List<T> list, bool firstOnly)
		{
			if (!active && !includeInactive) return false;
			foreach (Component c in go.components)
				if (c is T t) { list.Add(t); if (firstOnly) return true; }
			foreach (Transform child in go.m_Transform.children)
				if (Collect(child.gameObject, includeInactive, active && child.gameObject.m_Active, list, firstOnly)) return true;
			return false;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.parentT)
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components) if (c is T found) return found;
			return default;
		}

		// An active scene object by name, or by path from a root ("a/b").
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in EngineLoop.objects.ToArray())
			{
				if (go.destroyed || go.name != first) continue;
				if (slash < 0 && !name.StartsWith("/")) { if (go.activeInHierarchy) return go; continue; }
				if (go.m_Transform.parentT != null) continue;
				Transform t = slash < 0 ? go.m_Transform : go.m_Transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb) EngineLoop.EnabledChanged(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledCalled, started;
		internal Action[] life;   // Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy (null where the class has none)

		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this) routine.done = true;
		}

		public void StopAllCoroutines() => EngineLoop.StopAll(this);
	}
}
