// Stand-in for Unity's MonoBehaviour, not the real engine: its messages are sent by Engine.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
