/*
 * Holds four corner positions, left and right at a top and bottom height, on one shared singleton
 * instance.
 */
using UnityEngine;
using Base;

public class GoalArea : Singleton<GoalArea>
{
	#region Variables
	public Vector3 leftTop 		= new Vector3(-3.684764f, -3.5f, 52.3953f);
	public Vector3 leftBottom 	= new Vector3(-3.684764f, -5.9458556f, 52.3953f);
	public Vector3 rightTop 	= new Vector3(3.684764f, -3.5f, 52.3953f);
	public Vector3 rightBottom 	= new Vector3(3.684764f, -5.945855f, 52.3953f);
	#endregion
}
