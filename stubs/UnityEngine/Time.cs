// Stand-in for UnityEngine.Time: a simulated clock advanced by EngineLoop one fixed frame at a time.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The fixed length of one simulated frame.</summary>
		public const float FrameLength = 1f / 30f;
		public static float deltaTime { get { return FrameLength * timeScale; } }
		public static float unscaledDeltaTime { get { return FrameLength; } }
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
