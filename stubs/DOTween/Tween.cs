// Replacement of DOTween (DG.Tweening): tweens and sequences that really run on the engine stand-in's frame loop.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// There are only six eases here, and their numeric values differ from DOTween's Ease, which
	/// begins with Unset and has many more; Eases.Evaluate treats any value outside these six as
	/// OutQuad.
	/// </summary>
	public enum Ease { Linear, OutQuad, OutSine, OutExpo, InBack, OutBack }

	public abstract class Tween
	{
		internal float duration, delay, delayLeft, position;
		internal Ease ease;
		internal float overshoot = 1.70158f;
		internal bool active = true, playing = true, complete, started, nested, autoKill = true;
		internal TweenCallback onStart, onComplete;

		protected Tween(Ease defaultEase)
		{
			ease = defaultEase;
			DOTween.Add(this);
		}

		internal virtual bool TargetGone { get { return false; } }
		internal virtual void Startup() { }
		// f is the eased fraction 0..1 (can leave that range with Back eases)
		internal abstract void Apply(float f, bool callbacks);
		internal abstract void RewindValues();

		// Moves this tween to time t (0..duration): OnStart on first arrival, OnComplete on reaching the end.
		internal void Goto(float t, bool callbacks)
		{
			if (TargetGone) { MarkKilled(); return; }
			if (!started)
			{
				started = true;
				Startup();
				if (callbacks && onStart != null) onStart();
				if (!active) return;
			}
			position = Math.Max(0f, Math.Min(t, duration));
			float f = duration > 0f ? position / duration : 1f;
			Apply(Eases.Evaluate(ease, f, overshoot), callbacks);
			if (!active) return;
			if (position >= duration && !complete)
			{
				complete = true;
				playing = false;
				if (callbacks && onComplete != null) onComplete();
			}
		}

		// One frame of a top-level tween.
		internal void Tick(float dt)
		{
			if (!active || !playing || complete || nested) return;
			if (delayLeft > 0f)
			{
				delayLeft -= dt;
				if (delayLeft > 0f) return;
				dt = -delayLeft;
				delayLeft = 0f;
			}
			Goto(position + dt, true);
			if (active && complete && autoKill) MarkKilled();
		}

		internal void DoComplete(bool withCallbacks)
		{
			if (!active || complete || nested) return;
			delayLeft = 0f;
			Goto(duration, withCallbacks);
			if (active && complete && !withCallbacks && onComplete != null) onComplete();
			if (active && autoKill) MarkKilled();
		}

		internal void DoRewind(bool includeDelay)
		{
			if (started && active) RewindValues();
			position = 0f;
			complete = false;
			playing = false;
			if (includeDelay) delayLeft = delay;
		}

		internal virtual void MarkKilled()
		{
			active = false;
			playing = false;
		}
	}

	public class Tweener : Tween
	{
		readonly UnityEngine.Object target;
		readonly bool hasTarget;
		readonly Action startup;
		readonly Action<float> apply;

		internal Tweener(float duration, UnityEngine.Object target, Action startup, Action<float> apply) : base(Ease.OutQuad)
		{
			this.duration = duration;
			this.target = target;
			hasTarget = !ReferenceEquals(target, null);
			this.startup = startup;
			this.apply = apply;
		}

		internal override bool TargetGone { get { return hasTarget && target == null; } }
		internal override void Startup() { if (startup != null) startup(); }
		internal override void Apply(float f, bool callbacks) { apply(f); }
		internal override void RewindValues() { if (!TargetGone) apply(0f); }
	}

	public sealed class Sequence : Tween
	{
		class Item { public float at; public Tween tween; }
		readonly List<Item> items = new List<Item>();
		internal float lastStart;

		internal Sequence() : base(Ease.Linear) { }

		internal void Add(float at, Tween t)
		{
			if (t == null || !t.active || t.nested || t == this) return;
			t.nested = true;
			t.playing = false;
			at += t.delay;
			items.Add(new Item { at = at, tween = t });
			lastStart = at;
			duration = Math.Max(duration, at + t.duration);
		}

		internal override void Apply(float f, bool callbacks)
		{
			float t = f * duration;
			foreach (var it in items.ToArray())
			{
				if (!it.tween.active) continue;
				float local = t - it.at;
				if (local >= 0f && !it.tween.complete) it.tween.Goto(local, callbacks);
				if (!active) return;
			}
		}

		internal override void RewindValues()
		{
			for (int i = items.Count - 1; i >= 0; i--)
				if (items[i].tween.active) items[i].tween.DoRewind(true);
		}

		internal override void MarkKilled()
		{
			base.MarkKilled();
			foreach (var it in items) it.tween.MarkKilled();
		}
	}

	static class Eases
	{
		public static float Evaluate(Ease e, float t, float s)
		{
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
				case Ease.InBack: return t * t * ((s + 1) * t - s);
				case Ease.OutBack: t -= 1f; return t * t * ((s + 1) * t + s) + 1f;
				default: return -t * (t - 2f);
			}
		}
	}
}
