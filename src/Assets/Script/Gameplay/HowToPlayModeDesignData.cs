/*
 * Tutorial rules read from XML, one per level range: message, keeper visibility, fixed distance
 * and angle, and defense count.
 */
using UnityEngine;
using System.Collections.Generic;

public class HowToPlayModeDesignData 
{
	public List<RulesForHowToPlayMode> howToPlayModeRuleList;
}


public class RulesForHowToPlayMode
{
	public Levels levels ;
	public string stageTutorialMessage ;
	public bool showGoalKeeper ;
	public float distance;
	public float angle;
	public int numberOfDefenses;
}
