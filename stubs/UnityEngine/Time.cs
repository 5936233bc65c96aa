// Stand-in for the Unity engine (nothing is drawn): game time advances by a fixed step each frame, so runs repeat.
namespace UnityEngine
{
	public sealed class Time
	{
		internal static int s_FrameCount;
		internal static double s_Time;

		public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
		public static float time { get { return (float)s_Time; } }
		public static int frameCount { get { return s_FrameCount; } }
	}

	public sealed class Random
	{
		static System.Random s_Random = new System.Random(0);

		public static int seed { set { s_Random = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
	}
}
