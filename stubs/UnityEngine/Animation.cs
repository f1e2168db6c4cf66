// Stand-in of the Unity engine (UnityEngine): Animator keeping the state it was told and its normalized time; clips and controllers as data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		[SerializeField] float m_Length = 1f;
		[SerializeField] bool m_Loop;
		public float length { get => m_Length; set => m_Length = value; }
		public bool isLooping { get => m_Loop; set => m_Loop = value; }
	}

	public class RuntimeAnimatorController : Object
	{
		[SerializeField] AnimationClip[] m_Clips = new AnimationClip[0];
		public virtual AnimationClip[] animationClips { get => m_Clips; set => m_Clips = value ?? new AnimationClip[0]; }
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		public AnimatorOverrideController() { }
		public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public override AnimationClip[] animationClips
		{
			get => runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : base.animationClips;
			set => base.animationClips = value;
		}
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public float speed { get; internal set; }
		public bool loop { get; internal set; }
		public int shortNameHash => name == null ? 0 : Animator.StringToHash(name);
		public bool IsName(string n) => n == name;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	// The state graph of the controller is not here. SetTrigger(name) / Play(name) switch to the state of that name
	// (its clip is the controller's clip of that name, if any) and restart it. The first clip is the entry state.
	// The normalized time grows with game time (Time.time) times speed over the clip length.
	public class Animator : Behaviour
	{
		[SerializeField] RuntimeAnimatorController m_Controller;
		[SerializeField] float m_Speed = 1f;
		string state;
		AnimationClip clip;
		bool started;
		float stateTime, stateTimeAt; // time in the state, as of Time.time == stateTimeAt
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get => m_Controller;
			set { m_Controller = value; started = false; }
		}
		public float speed
		{
			get => m_Speed;
			set { Fold(); m_Speed = value; }
		}

		public static int StringToHash(string name)
		{
			unchecked { int h = 0; foreach (char ch in name) h = h * 31 + ch; return h; }
		}

		void Fold()
		{
			float now = Time.time;
			if (started) stateTime += (now - stateTimeAt) * m_Speed;
			stateTimeAt = now;
		}

		void Enter(string name)
		{
			state = name;
			clip = null;
			if (m_Controller != null && name != null)
				foreach (var c in m_Controller.animationClips)
					if (c != null && c.name == name) { clip = c; break; }
			started = true;
			stateTime = 0f;
			stateTimeAt = Time.time;
		}

		void EnsureStarted()
		{
			if (started) return;
			var clips = m_Controller != null ? m_Controller.animationClips : null;
			Enter(clips != null && clips.Length > 0 && clips[0] != null ? clips[0].name : null);
		}

		public void SetTrigger(string name) { EnsureStarted(); Enter(name); }
		public void Play(string stateName) { EnsureStarted(); Enter(stateName); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			EnsureStarted();
			Fold();
			float len = clip != null ? clip.length : 0f;
			float nt = len > 0f ? stateTime / len : (stateTime > 0f ? 1f : 0f);
			return new AnimatorStateInfo { name = state, normalizedTime = nt, length = len, speed = m_Speed, loop = clip != null && clip.isLooping };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			EnsureStarted();
			return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
		}
	}
}
