// Stand-in for Unity's Time, not the real engine: the host's frame loop (Engine.RunFrame) moves it.
namespace UnityEngine
{
	public sealed class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
	}
}
