// Stand-in of the Unity engine (UnityEngine): AnimationCurve (Hermite keys), Keyframe and Gradient.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public int tangentMode;
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0;
		}
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] List<Keyframe> m_Keys = new List<Keyframe>();
		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve() { }

		// a copy, as Unity; setting replaces all keys (sorted by time)
		public Keyframe[] keys
		{
			get => m_Keys.ToArray();
			set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public int length => m_Keys.Count;

		// inserts by time; a key at a time that already has one is refused (-1)
		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
			if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
			m_Keys.Insert(i, key);
			return i;
		}
		public void RemoveKey(int index) { m_Keys.RemoveAt(index); }

		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0) return 0f;
			Keyframe first = m_Keys[0], last = m_Keys[n - 1];
			float span = last.time - first.time;
			if (span > 0f && (time < first.time || time > last.time))
			{
				var mode = time < first.time ? preWrapMode : postWrapMode;
				if (mode == WrapMode.Loop) time = first.time + Mathf.Repeat(time - first.time, span);
				else if (mode == WrapMode.PingPong) time = first.time + Mathf.PingPong(time - first.time, span);
			}
			if (time <= first.time) return first.value;
			if (time >= last.time) return last.value;
			int k = 1;
			while (m_Keys[k].time < time) k++;
			Keyframe a = m_Keys[k - 1], b = m_Keys[k];
			float dt = b.time - a.time, s = (time - a.time) / dt;
			float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
			if (float.IsInfinity(m0) || float.IsInfinity(m1)) return a.value; // stepped
			float s2 = s * s, s3 = s2 * s;
			// Keyframes in this stub carry no weights, so every segment is a plain cubic Hermite.
			// Unity's Keyframe also has inWeight, outWeight and weightedMode, which bend the
			// segment, and they cannot be expressed here.
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * m0 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * m1;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float t = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			var c = new AnimationCurve();
			c.AddKey(new Keyframe(timeStart, valueStart, 0f, t));
			c.AddKey(new Keyframe(timeEnd, valueEnd, t, 0f));
			return c;
		}
	}

	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	public enum GradientMode { Blend = 0, Fixed = 1 }

	// default: white, opaque, from 0 to 1
	[Serializable]
	public class Gradient
	{
		/// <summary>
		/// These are public arrays in this stub, so editing one element changes the gradient at
		/// once. Unity's colorKeys and alphaKeys hand out copies, so there a change only takes
		/// effect after the array is assigned back.
		/// </summary>
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
		public GradientMode mode = GradientMode.Blend;

		public Color Evaluate(float time)
		{
			var c = new Color(1f, 1f, 1f, 1f);
			int n = colorKeys == null ? 0 : colorKeys.Length;
			if (n > 0)
			{
				var v = Pick(n, i => colorKeys[i].time, i => (Vector4)colorKeys[i].color, time);
				c.r = v.x; c.g = v.y; c.b = v.z;
			}
			int m = alphaKeys == null ? 0 : alphaKeys.Length;
			if (m > 0) c.a = Pick(m, i => alphaKeys[i].time, i => new Vector4(alphaKeys[i].alpha, 0, 0, 0), time).x;
			return c;
		}

		Vector4 Pick(int n, Func<int, float> t, Func<int, Vector4> v, float time)
		{
			if (time <= t(0)) return v(0);
			for (int i = 1; i < n; i++)
			{
				if (time > t(i)) continue;
				if (mode == GradientMode.Fixed) return v(i);
				float d = t(i) - t(i - 1);
				return Vector4.Lerp(v(i - 1), v(i), d > 0f ? (time - t(i - 1)) / d : 1f);
			}
			return v(n - 1);
		}
	}
}
