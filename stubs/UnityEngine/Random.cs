// Stand-in of the Unity engine (UnityEngine): Random over System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		// [0, 1] inclusive, as Unity
		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
		// min inclusive, max inclusive
		public static float Range(float min, float max) => min + (max - min) * value;
		// min inclusive, max exclusive; max <= min gives min
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = value * 2f * Mathf.PI, r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}
	}
}
