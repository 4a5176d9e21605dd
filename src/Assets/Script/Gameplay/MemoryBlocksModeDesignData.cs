using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Memory Blocks mode design data.
/// </summary>
public class MemoryBlocksModeDesignData
{
	public float minRange = -1.0f;
	
	/// <summary>
	/// Each -1 remains when the matching MemoryBlocksMode root attribute is missing. initialTime is
	/// read from the "time" attribute.
	/// </summary>
	public int initialTime = -1;
	
	public int extraTimeForEachMatch = -1;
	
	public int pointForEachMatch = -1;
	
	public int pointOfThreeComplete = -1;
	
	public int pointOfFourComplete = -1;
	
	public int pointOfFiveComplete = -1;
	
	public int extraTimeOfThreeComplete = -1;
	
	public int extraTimeOfFourComplete = -1;
	
	public int extraTimeOfFiveComplete = -1;
	
	public List<RulesForMemoryBlocks> memoryBlocksModeRuleList;
}

/// <summary>
/// Memory Blocks mode rule for a range of levels.
/// </summary>
public class RulesForMemoryBlocks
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
	
	public float angleLimit;
	
	/// <summary>
	/// 3 for the first rule without ColumnCount; later rules inherit the previous value.
	/// </summary>
	public int columnCount;
	
	public float distanceIncrement  = -1.0f;
}
