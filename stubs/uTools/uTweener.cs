// Replacement of the uTools tween base classes (uTweener, uTween<T>); src/uTools holds the subclasses.
using UnityEngine;

namespace uTools
{
	// After delay, runs factor 0..1 over duration on the frame loop (OnUpdate each frame), then disables itself.
	public abstract class uTweener : MonoBehaviour
	{
		public float delay;
		public float duration = 1f;
		float elapsed;

		public static T Begin<T>(GameObject go, float duration) where T : uTweener
		{
			T comp = go.GetComponent<T>();
			if (comp == null) comp = go.AddComponent<T>();
			comp.duration = duration;
			comp.elapsed = 0f;
			comp.enabled = true;
			return comp;
		}

		protected virtual void Update()
		{
			elapsed += Time.deltaTime;
			if (elapsed < delay) return;
			float f = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
			Sample(f, f >= 1f);
			if (f >= 1f) enabled = false;
		}

		public void Sample(float factor, bool isFinished)
		{
			OnUpdate(Mathf.Clamp01(factor), isFinished);
		}

		protected abstract void OnUpdate(float factor, bool isFinished);
	}

	public abstract class uTween<T> : uTweener
	{
		public T from;
		public T to;
		public virtual T value { get; set; }
	}
}
