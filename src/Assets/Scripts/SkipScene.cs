/*
 * Component whose Start and Update hooks are both empty, so it does nothing.
 */
using UnityEngine;

public class SkipScene : MonoBehaviour
{	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
