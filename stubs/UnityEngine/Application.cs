// Stand-in for Unity's Application (not the real engine): a URL to open is written to standard output.
using System;

namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url) {
			Console.WriteLine("Application.OpenURL: " + url);
		}
	}
}
