/*
 * A MonoBehaviour whose Start is empty, so it adds no behaviour itself.
 */
using UnityEngine;

public class EarlyInitialization : MonoBehaviour
{
	private void Start ()
	{
	}
}
