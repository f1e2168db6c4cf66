// Stand-in of the Unity engine (UnityEngine): Animator keeping the state it was told and its normalized time; clips and controllers as data.
using System;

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
		public float normalizedTime { get; internal set; }
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	// The state graph of the controller is not here. SetTrigger(name) switches to the state of that name
	// (its clip is the controller's clip of that name, if any) and restart it. The first clip is the entry state.
	// The normalized time grows with game time (Time.time) times speed over the clip length.
	public class Animator : Behaviour
	{
		[SerializeField] RuntimeAnimatorController m_Controller;
		[SerializeField] float m_Speed = 1f;
		AnimationClip clip;
		bool started;
		float stateTime, stateTimeAt; // time in the state, as of Time.time == stateTimeAt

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

		void Fold()
		{
			float now = Time.time;
			if (started) stateTime += (now - stateTimeAt) * m_Speed;
			stateTimeAt = now;
		}

		void Enter(string name)
		{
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

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			EnsureStarted();
			Fold();
			float len = clip != null ? clip.length : 0f;
			float nt = len > 0f ? stateTime / len : (stateTime > 0f ? 1f : 0f);
			return new AnimatorStateInfo { normalizedTime = nt };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			EnsureStarted();
			return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip } };
		}

		// A trigger switches at once, so there is never a transition and no next state.
		public bool IsInTransition(int layerIndex) => false;
		public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];
	}
}
