// Stand-in of the Unity engine (UnityEngine): Object with Unity's null rules, Instantiate, Destroy; Time; yield instructions; attributes.
using System;
using System.Collections;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_Id = ++s_NextId;
		string m_Name = "";
		internal bool destroyed;

		// A component's name is its GameObject's name.
		public string name
		{
			get => this is Component c && c.gameObject != null ? c.gameObject.name : m_Name;
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else m_Name = value; }
		}

		public int GetInstanceID() => m_Id;
		public override int GetHashCode() => m_Id;
		public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);

		// Deferred to the end of the frame (or t seconds of game time later).
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null && go.isAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name); return; }
			EngineLoop.ScheduleDestroy(obj, t);
		}

		// There is only one scene and nothing unloads it (EngineLoop.Reset clears everything), so there is nothing to keep.
		public static void DontDestroyOnLoad(Object target) { }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine; EngineLoop steps it.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, endOfFrame;
		internal int resumeFrame;
		internal double resumeTime;
		internal object waitFor;      // Coroutine or AsyncOperation
		internal Coroutine waiter;    // the coroutine waiting for this one
		internal Coroutine() { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
