// Replacement of EZ GUI's animation classes (EZAnimation, AnimateScale, AnimatePosition): run on the frame loop, then call the completion delegate.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class EZAnimation
{
	public enum ANIM_MODE { To, FromTo }

	// Penner-style: value at time t of a change from start by delta over duration.
	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);

	public static float linear(float time, float start, float delta, float duration)
	{
		return start + delta * (duration > 0f ? time / duration : 1f);
	}

	// Overshoots and settles on the end value.
	public static float spring(float time, float start, float delta, float duration)
	{
		float t = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
		return start + delta * (1f - (float)(Math.Cos(t * Math.PI * 4.5) * Math.Exp(-6.0 * t)));
	}

	protected GameObject subject;
	protected ANIM_MODE mode;
	protected Vector3 start, end;
	protected Interpolator interpolator;
	protected float duration, delay, elapsed;
	protected CompletionDelegate startDel, finishDel;
	bool begun;

	protected void Begin(GameObject sub, ANIM_MODE m, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float del, CompletionDelegate startDelegate, CompletionDelegate finishDelegate)
	{
		subject = sub; mode = m; start = begin; end = dest; interpolator = interp ?? linear;
		duration = dur; delay = del; startDel = startDelegate; finishDel = finishDelegate;
		EZAnimator.Add(this);
	}

	protected abstract Vector3 Get();
	protected abstract void Set(Vector3 v);

	// One frame; false once finished or its object is gone.
	internal bool Step(float dt)
	{
		if (subject == null) return false;
		elapsed += dt;
		if (elapsed < delay) return true;
		if (!begun)
		{
			begun = true;
			if (mode == ANIM_MODE.To) start = Get();
			if (startDel != null) startDel(this);
		}
		float t = Math.Min(elapsed - delay, duration);
		Vector3 d = end - start;
		Set(new Vector3(interpolator(t, start.x, d.x, duration), interpolator(t, start.y, d.y, duration), interpolator(t, start.z, d.z, duration)));
		if (elapsed - delay < duration) return true;
		Set(end);
		if (finishDel != null) finishDel(this);
		return false;
	}
}

public class AnimateScale : EZAnimation
{
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		var a = new AnimateScale();
		a.Begin(sub, mode, begin, dest, interp, dur, delay, startDel, del);
		return a;
	}

	protected override Vector3 Get() { return subject.transform.localScale; }
	protected override void Set(Vector3 v) { subject.transform.localScale = v; }
}

public class AnimatePosition : EZAnimation
{
	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		var a = new AnimatePosition();
		a.Begin(sub, mode, sub.transform.localPosition, dest, interp, dur, delay, startDel, del);
		return a;
	}

	protected override Vector3 Get() { return subject.transform.localPosition; }
	protected override void Set(Vector3 v) { subject.transform.localPosition = v; }
}

// Hidden runner on a DontDestroyOnLoad object, made on first use: steps every running animation by Time.deltaTime.
public class EZAnimator : MonoBehaviour
{
	static EZAnimator instance;
	static readonly List<EZAnimation> anims = new List<EZAnimation>();

	internal static void Add(EZAnimation a)
	{
		if (instance == null)
		{
			var go = new GameObject("EZAnimator");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<EZAnimator>();
		}
		anims.Add(a);
	}

	void Update()
	{
		foreach (var a in anims.ToArray())
			if (!a.Step(Time.deltaTime)) anims.Remove(a);
	}

	void OnDestroy()
	{
		if (!ReferenceEquals(instance, this)) return;
		instance = null;
		anims.Clear();
	}
}
