/*
 * Bend It Like settings read from XML: minRange, -1 when absent, plus one distance, angle and
 * defense rule per level range.
 */
using UnityEngine;
using System.Collections.Generic;

public class BendItLikeModeDesignData 
{
	public float minRange = -1.0f;
	
	public List<RulesForBendItLikeMode> bendItLikeModeRuleList;
}


public class RulesForBendItLikeMode
{
	public Levels levels ;
	public float distanceRandomization;
	public float distanceIncrement = -1.0f;
	public float angleLimit;
	public int numberOfDefenses;
}
