using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Target mode design data.
/// </summary>
public class TargetModeDesignData 
{
	/// <summary>
	/// Stays -1 when the TargetMode root has no minRange attribute.
	/// </summary>
	public float minRange = -1.0f;
	
	public List<RulesForTargetMode> targetModeRuleList;
}

/// <summary>
/// Target mode rule for a range of levels.
/// </summary>
public class RulesForTargetMode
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
	/// The target patrol map, which contains speed of target and target id.
	/// For getting target, this is mapped with targetNo property.
	/// </summary>
	public Dictionary<int,float> patrolMap;
	
	/// <summary>
	/// The target fade map, which contains interval and target id.
	/// For getting target, this is mapped with targetNo property.
	/// </summary>
	public Dictionary<int,float> fadeMap;
	
	/// <summary>
	/// -1 only when no rule up to this one set distanceIncrement, since the parser carries the last
	/// value forward.
	/// </summary>
	public float distanceIncrement = -1.0f;
}
