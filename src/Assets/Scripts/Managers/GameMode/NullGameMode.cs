/*
 * Game mode with no overrides; everything comes from GameMode.
 */
using UnityEngine;

public class NullGameMode : GameMode
{
	public NullGameMode()
	{
	}
}
