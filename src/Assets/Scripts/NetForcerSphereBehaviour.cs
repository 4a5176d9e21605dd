using UnityEngine;

/// <summary>
/// A small invisible sphere put where the ball meets the cloth net: its collider pushes the cloth,
/// and it removes itself a moment later.
/// </summary>
public class NetForcerSphereBehaviour : MonoBehaviour
{
	private const float SPHERE_DIAMETER = 0.3f;
	private const float LIFE_TIME = 0.5f;

	public static NetForcerSphereBehaviour CreateInstance (Transform parent, Vector3 position)
	{
		GameObject sphere = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		sphere.name = "NetForcerSphere";
		sphere.renderer.enabled = false;
		sphere.transform.localScale = Vector3.one * SPHERE_DIAMETER;
		sphere.transform.parent = parent;
		sphere.transform.position = position;

		NetForcerSphereBehaviour netForcer = sphere.AddComponent<NetForcerSphereBehaviour> ();
		Destroy (sphere, LIFE_TIME);
		return netForcer;
	}
}
