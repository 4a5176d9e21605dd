using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Both maps are keyed by GameManager.GameType member names, such as "FREEKICK".
/// </summary>
public class InstructionsDataForAllModes 
{
	public float minRange = -1.0f;
	
	//GameTypeIntructionsMap for storing different modes with different instruction data
	//GameType name is mapped to its instruction text
	public Dictionary<string,string> gameTypeIntructionsMap;
	
	// contains headers for instruction message box
	public Dictionary<string,string> gameTypeIntructionHeadingsMap;	
}
