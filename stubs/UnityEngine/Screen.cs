// Stand-in for Unity's Screen (not the real engine): the host sets the size.
namespace UnityEngine {
	public static class Screen {
		public static int width { get; set; }
		public static int height { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
