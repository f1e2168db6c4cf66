// Stand-in of the Unity engine (UnityEngine): Random over System.Random, seedable with InitState.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }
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
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), a = value * 2f * Mathf.PI, r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z);
			}
		}
		public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
		public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
	}
}
