/*
 * Beat the Keeper settings read from XML: a mode-wide minRange, kept at -1 when absent, plus one
 * rule per level range.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeatTheKeeperModeDesignData 
{
	public float minRange = -1.0f;
	
	public List<RulesForBeatTheKeeperMode> beatTheKeeperModeRuleList;
}


public class RulesForBeatTheKeeperMode
{
	public Levels levels ;
	public float distanceRandomization;
	public float distanceIncrement = -1.0f;
	public float angleLimit;
	public int numberOfDefenses;
	public int countOfExtraBalls;
	public int countOfGoldBalls;
}
