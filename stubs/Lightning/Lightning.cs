// Replacement of the lightning sample's helpers: min/max pairs (Assets.Scripts.Lightning.data) and Color extensions (Assets.Scripts.Utility).
using System;
using UnityEngine;

namespace Assets.Scripts.Lightning.data
{
	[Serializable]
	public class MinMaxPairInt
	{
		public int Min;
		public int Max;
	}

	[Serializable]
	public class MinMaxPairFloat
	{
		public float Min;
		public float Max;
	}
}

namespace Assets.Scripts.Utility
{
	public static class ColorExtensions
	{
		public static Color WithA(this Color c, float a) { return new Color(c.r, c.g, c.b, a); }
		public static Vector3 GetVector3(this Color c) { return new Vector3(c.r, c.g, c.b); }
	}
}
