// Stand-in for UnityEngine.Screen, SleepTimeout and QualitySettings: a phone screen of fixed size (a host may set it); the rest is kept only.
namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>Pixels; a portrait phone by default, settable by the host.</summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		/// <summary>Kept only: SleepTimeout.NeverSleep or SystemSetting, or seconds.</summary>
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class QualitySettings
	{
		/// <summary>Kept only: the simulated clock does not wait for the display.</summary>
		public static int vSyncCount { get; set; } = 1;
	}
}
