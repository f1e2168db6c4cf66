// Replacement of DOTween (DG.Tweening): the static entry points, settings/control extensions and the shortcuts src calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent manager;

		public static Sequence Sequence() { return new Sequence(); }

		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return new Tweener(duration, null, null, f => setter(startValue + (endValue - startValue) * f));
		}

		internal static void Add(Tween t)
		{
			if (manager == null)
			{
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				manager = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
		}

		// Called by the manager once a frame: advances every live top-level tween.
		internal static void Update(float dt)
		{
			foreach (var t in tweens.ToArray()) t.Tick(dt);
			tweens.RemoveAll(t => !t.active || t.nested);
		}

		internal static void ManagerDestroyed(DOTweenComponent c)
		{
			if (!ReferenceEquals(manager, c)) return;
			manager = null;
			tweens.Clear();
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null) t.ease = ease;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
		{
			if (t != null) { t.ease = ease; t.overshoot = overshoot; }
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
		{
			if (t != null) t.autoKill = autoKillOnCompletion;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t != null && !t.started) { t.delay = delay; t.delayLeft = delay; }
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onStart = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
		public static Sequence Join(this Sequence s, Tween t) { s.Add(s.lastStart, t); return s; }
		public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.lastStart = s.duration;
			s.duration += interval;
			return s;
		}
	}

	public static class TweenExtensions
	{
		// complete: jump to the end first (OnComplete fires), then kill.
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active || t.nested) return;
			if (complete) t.DoComplete(false);
			t.MarkKilled();
		}

		// Jumps to the end and fires OnComplete; withCallbacks also fires the nested tweens' callbacks.
		public static void Complete(this Tween t, bool withCallbacks = false)
		{
			if (t != null) t.DoComplete(withCallbacks);
		}

		// Back to the start values, paused.
		public static void Rewind(this Tween t, bool includeDelay = true)
		{
			if (t != null && t.active && !t.nested) t.DoRewind(includeDelay);
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null && t.active && !t.nested && !t.complete) t.playing = true;
			return t;
		}

		public static bool IsPlaying(this Tween t) { return t != null && t.active && t.playing; }
		public static bool IsComplete(this Tween t) { return t != null && t.active && t.complete; }
	}

	public static class ShortcutExtensions
	{
		internal static Tweener Make<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
		{
			T from = default(T);
			return new Tweener(duration, target, () => from = get(), f => set(lerp(from, end, f)));
		}

		internal static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
		}

		// Each axis turns the shorter way round.
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			return Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
				(a, b, f) => new Vector3(a.x + Delta(a.x, b.x) * f, a.y + Delta(a.y, b.y) * f, a.z + Delta(a.z, b.z) * f));
		}

		static float Delta(float a, float b)
		{
			float d = (b - a) % 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			return d;
		}

		public static Tweener DOColor(this Material target, Color endValue, float duration)
		{
			return Make(target, () => target.color, c => target.color = c, endValue, duration,
				(a, b, f) => new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f));
		}
	}

	public static class DOTweenModuleUI
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return ShortcutExtensions.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return ShortcutExtensions.Make(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; },
				endValue, duration, (a, b, f) => a + (b - a) * f);
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate void DOSetter<in T>(T pNewValue);

	// Hidden manager on a DontDestroyOnLoad object, made on first use: advances the tweens by Time.deltaTime every frame.
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime); }
		void OnDestroy() { DOTween.ManagerDestroyed(this); }
	}
}
