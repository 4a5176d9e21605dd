// Stand-in for Unity's HideFlags, not the real engine.
namespace UnityEngine
{
	public enum HideFlags
	{
		HideAndDontSave = 13
	}
}
