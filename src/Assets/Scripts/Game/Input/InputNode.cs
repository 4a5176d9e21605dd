using UnityEngine;

/// <summary>
/// One sampled swipe point. InputTrail copies only its point and time into projected nodes.
/// </summary>
public class InputNode
{
	public Vector2 directionToThePoint							= Vector2.zero;										// Direction of the input at this node
	public Vector2 point										= Vector2.zero;										// Position where the input node happened
	public float lengthToThePoint								= 0.0f;												// Length of the node from the starting point
	public float time											= 0.0f;												// Time when the node has been created
	public float dotWithPrevious								= 0.0f;												// Dot product with the previous input node

}
