// Stand-in of the Unity engine (UnityEngine.PlayerLoop): the frame loop (lifecycle calls, coroutines, Time, deferred Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.PlayerLoop
{
	public static class EngineLoop
	{
		public static float FrameTime = 1f / 30f;   // fixed unscaled delta per frame

		internal static readonly List<GameObject> objects = new List<GameObject>();        // scene objects (destroyed ones until frame end)
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // awoken scene behaviours, in Awake order
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double time)> s_Pending = new List<(Object, double)>();
		static double s_Time;

		const int Awake = 0, OnEnable = 1, Start = 2, Update = 3, LateUpdate = 4, OnDisable = 5, OnDestroy = 6;
		/// <summary>
		/// Only these seven messages are looked up and called. FixedUpdate, OnGUI and the other
		/// messages that Unity sends never run in this loop.
		/// </summary>
		static readonly string[] s_LifeNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> s_LifeCache = new Dictionary<Type, MethodInfo[]>();

		// One frame: Start for new behaviours, Update, coroutines, LateUpdate, end-of-frame coroutines, deferred Destroys.
		public static void Step()
		{
			Input.NextFrame();
			Time.frameCount++;
			// The delta is fixed per frame here rather than measured as in Unity. At the default
			// of 1/30 and a timeScale of 0.5, each Step advances Time.time by 1/60.
			Time.deltaTime = FrameTime * Time.timeScale;
			s_Time += Time.deltaTime;
			Time.time = (float)s_Time;

			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour b in live)
				if (b.enabledCalled && !b.destroyed && !b.started) { b.started = true; Call(b, Start); }
			foreach (MonoBehaviour b in live)
				if (b.enabledCalled && !b.destroyed && b.started) Call(b, Update);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c)) Advance(c);
			foreach (MonoBehaviour b in live)
				if (b.enabledCalled && !b.destroyed && b.started) Call(b, LateUpdate);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.endOfFrame) Advance(c);

			for (int i = 0; i < s_Pending.Count; i++)
			{
				if (s_Pending[i].time > s_Time + 1e-5) continue;
				Object o = s_Pending[i].obj;
				s_Pending.RemoveAt(i--);
				DestroyNow(o);
			}
			coroutines.RemoveAll(c => c.done);
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		// Step() until that much unscaled time has passed.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Step();
		}

		// Destroys every scene object, clears the scene lists, Time back to 0, forgets loaded resources.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			s_Pending.Clear();
			s_Time = 0;
			Time.time = Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Resources.ClearCache();
		}

		// ---- lifecycle ----

		internal static void Bind(MonoBehaviour mb)
		{
			Type type = mb.GetType();
			if (!s_LifeCache.TryGetValue(type, out MethodInfo[] methods))
			{
				methods = new MethodInfo[s_LifeNames.Length];
				for (int i = 0; i < methods.Length; i++) methods[i] = FindLife(type, s_LifeNames[i]);
				s_LifeCache[type] = methods;
			}
			mb.life = new Action[methods.Length];
			for (int i = 0; i < methods.Length; i++)
				if (methods[i] != null) mb.life[i] = (Action)methods[i].CreateDelegate(typeof(Action), mb);
		}

		// The parameterless void method of that name on the most derived class level that declares one, any access level.
		static MethodInfo FindLife(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
				if (m != null && m.ReturnType == typeof(void) && !m.IsAbstract) return m;
			}
			return null;
		}

		// A fault inside game code is logged and the loop goes on, as in Unity.
		static void Call(MonoBehaviour mb, int which)
		{
			Action a = mb.life[which];
			if (a == null) return;
			try { a(); }
			catch (Exception e) { LogException(e); }
		}

		static void LogException(Exception e) => Debug.LogError(e.ToString());

		internal static void Awaken(MonoBehaviour mb)
		{
			mb.awoken = true;
			behaviours.Add(mb);
			Call(mb, Awake);
			Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (mb.m_Enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.Live)
			{
				mb.enabledCalled = true;
				Call(mb, OnEnable);
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enabledCalled) return;
			mb.enabledCalled = false;
			Call(mb, OnDisable);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.m_Enabled) Disable(mb);
			else if (mb.awoken) Enable(mb);
		}

		// The object has just become active in the scene: Awake (first time) and OnEnable, down the active part of the tree.
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.Live) return;
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (!mb.awoken) Awaken(mb); else Enable(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.Live) Activate(child.gameObject);
		}

		// The object has just stopped being active: OnDisable and its coroutines stop, down the tree.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) { StopAll(mb); Disable(mb); }
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float delay) => s_Pending.Add((obj, s_Time + Math.Max(0f, delay)));

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				if (go.Live) Deactivate(go);
				CallOnDestroy(go);
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
				MarkDestroyed(go);
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of " + o.name);
			else if (o is Component comp)
			{
				if (comp is MonoBehaviour mb)
				{
					StopAll(mb);
					Disable(mb);
					if (mb.awoken) Call(mb, OnDestroy);
				}
				comp.gameObject?.components.Remove(comp);
				comp.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) { StopAll(mb); Call(mb, OnDestroy); }
			foreach (Transform child in go.transform.children.ToArray()) CallOnDestroy(child.gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);   // runs up to its first yield now
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner) c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			if (c.endOfFrame || Time.frameCount < c.resumeFrame || s_Time + 1e-5 < c.resumeTime) return false;
			if (c.waitFor is Coroutine k) return k.done;
			if (c.waitFor is AsyncOperation op) return op.isDone;
			return true;
		}

		// Runs the coroutine to its next yield and reads what it waits for.
		static void Advance(Coroutine c)
		{
			while (true)
			{
				c.waitFor = null;
				c.endOfFrame = false;
				c.resumeTime = 0;
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { LogException(e); more = false; }
				if (c.done) return;
				if (!more) { Finish(c); return; }
				object y = c.routine.Current;
				c.resumeFrame = Time.frameCount + 1;   // null, a number or anything else: next frame
				if (y is WaitForSeconds w) c.resumeTime = s_Time + w.seconds;
				else if (y is WaitForEndOfFrame) c.endOfFrame = true;
				else if (y is AsyncOperation) c.waitFor = y;
				else if (y is Coroutine || y is IEnumerator)
				{
					Coroutine k = y as Coroutine ?? StartCoroutine(c.owner, (IEnumerator)y);
					if (k == null || k.done) continue;
					k.waiter = c;
					c.waitFor = k;
				}
				return;
			}
		}

		// A coroutine that ends lets the one waiting for it go on at once.
		static void Finish(Coroutine c)
		{
			c.done = true;
			Coroutine w = c.waiter;
			if (w != null && !w.done && w.waitFor == c) Advance(w);
		}
	}

	// Instantiate's deep copy.
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Any other engine object (Material, Texture ...): a new instance with its state copied.
				object copy = NewInstance(original.GetType());
				map[original] = copy;
				CopyFields(original, copy, map);
				((Object)copy).name = original.name + "(Clone)";
				return (Object)copy;
			}

			var pairs = new List<(Component, Component)>();
			GameObject root = CopyTree(src, null, map, pairs);
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			root.name = src.name + "(Clone)";

			Transform rt = root.transform;
			if (parent == null) { rt.localPosition = src.transform.position; rt.localRotation = src.transform.rotation; }
			if (parent != null) rt.SetParentCore(parent, false);
			if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
			if (parent == null || !parent.gameObject.isAsset)
			{
				root.SetAsset(false);
				EngineLoop.Activate(root);   // Awake/OnEnable once the whole copy is built
			}
			return (Object)map[original];
		}

		// The objects and (blank) components first, so every reference inside the tree can be re-pointed.
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject go = GameObject.CreateAsset(src.name);
			go.layer = src.layer;
			go.m_Active = src.activeSelf;
			go.transform.CopyLocal(src.transform);
			if (parent != null) go.transform.SetParentCore(parent, false);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
				go.Attach(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		// Project classes: public and [SerializeField] fields of serializable types (as Unity does). Engine classes: all fields.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !Copyable(f.FieldType, engine)) continue;
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		// Delegates (listeners) are never copied; project fields also skip System types other than string, List<T> and arrays.
		static bool Copyable(Type t, bool engine)
		{
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsArray) return Copyable(t.GetElementType(), engine);
			if (t.IsGenericType && typeof(IEnumerable).IsAssignableFrom(t) && (engine || t.GetGenericTypeDefinition() == typeof(List<>)))
				return Array.TrueForAll(t.GetGenericArguments(), a => Copyable(a, engine));
			if (engine || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Any class outside the System namespaces is copied in this stub, whether or not it is
			// marked [Serializable]. Unity's serializer copies a field of a custom class only when
			// that class carries the attribute.
			return t.IsClass && !(t.Namespace ?? "").StartsWith("System");
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object inTree) ? inTree : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Type) return v;
			if (map.TryGetValue(v, out object seen)) return seen;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList list && t.IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object e in list) n.Add(CopyValue(e, map));
				return n;
			}
			if (v is IDictionary dict)
			{
				var n = (IDictionary)Activator.CreateInstance(t);
				map[v] = n;
				foreach (DictionaryEntry e in dict) n[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return n;
			}
			if ((t.Namespace ?? "").StartsWith("System")) return v;
			object copy = NewInstance(t);   // a plain data class (serializable data, Behavior Designer task ...)
			// Because of the map, a plain object reached through several fields comes out as one
			// shared copy. Unity serializes such objects inline unless [SerializeReference] is
			// used, so each field gets its own copy there.
			map[v] = copy;
			CopyFields(v, copy, map);
			return copy;
		}

		static object NewInstance(Type t) =>
			t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
	}
}
