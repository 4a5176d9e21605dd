using UnityEngine;
using Base;

/// <summary>
/// This script takes care of:
/// Making the goalkeeper take part in the game or not.
/// </summary>
public class GoalKeeperActivater : SingletonBehaviour<GoalKeeperActivater>
{
	/// <summary>
	/// Enables or disables the keeper's scripts and renderers together.
	/// </summary>
	public void ActivateScriptsAndVisibility(bool isActive)
	{
		GoalKeeperBehaviour goalKeeper = GoalKeeperBehaviour.Instance;
		goalKeeper.enabled = isActive;
		goalKeeper.goalKeeperCollide.enabled = isActive;

		foreach (Renderer keeperRenderer in goalKeeper.GetComponentsInChildren<Renderer>())
		{
			keeperRenderer.enabled = isActive;
		}
	}
}
