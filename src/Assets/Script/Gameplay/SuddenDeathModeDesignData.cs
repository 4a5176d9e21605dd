using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sudden death mode design data.
/// </summary>
public class SuddenDeathModeDesignData 
{
	/// <summary>
	/// -1 is the same unset marker the other mode data classes keep for a minRange absent from the
	/// XML.
	/// </summary>
	public float minRange = -1.0f;
	
	public List<RulesForSuddenDeath> suddenDeathModeRuleList;
}

/// <summary>
/// Sudden death mode rule for a range of levels.
/// </summary>
public class RulesForSuddenDeath
{
	/// <summary>
	/// The levels.
	/// StartLevel and EndLevel of the level range.
	/// </summary>
	public Levels levels ;
	
	/// <summary>
	/// The randomization value of the distance between target towards goal post.
	/// +/- Value
	/// </summary>
	public float distanceRandomization;
	
	/// <summary>
	/// Starts at -1, like the other modes' distanceIncrement.
	/// </summary>
	public float distanceIncrement = -1.0f;
	
	public float angleLimit;
	
	public int numberOfDefenses;
}
