/*
 * Turns the how-to-play XML asset into HowToPlayModeDesignData, with one RulesForHowToPlayMode per
 * Rule element in document order. As a side effect it registers each Rule's trail points with
 * ManageTutorialTrail. Attributes are read through the BeatTheKeeperModeXMLDataParser helpers, so
 * empty values keep the previous Rule's setting and malformed ones throw LevelsParseException.
 * Each trail dictionary is keyed in TrailPointsForEachStage by that map's current Count plus one,
 * so stage numbers continue after any existing entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Base;

public class HowToPlayModeXMLDataParser : Singleton<HowToPlayModeXMLDataParser> 
{
	public HowToPlayModeDesignData Parse (TextAsset gameModeXMLData)
	{
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml (gameModeXMLData.text);
		
		HowToPlayModeDesignData howToPlayModeData = new HowToPlayModeDesignData ();
		howToPlayModeData.howToPlayModeRuleList = new List<RulesForHowToPlayMode> ();
		XmlNodeList ruleList = xmlDoc.SelectNodes (".//Rule");
		
		// Shared across iterations, so a Rule without an attribute inherits the prior Rule's
		// value. The starting values are a hidden keeper, distance -1, angle 0 and three defenses.
		int showGoalKeeperValue = 0;
		float distance = -1.0f;
		float angle = 0.0f;
		int defenseNo = 3;
		
		foreach (XmlElement ruleElement in ruleList) {
			RulesForHowToPlayMode howToPlayMode = new RulesForHowToPlayMode ();
			
			string levelsStr = ruleElement.GetAttribute ("levels"); 
			howToPlayMode.levels = Levels.Parse (levelsStr);
			howToPlayMode.stageTutorialMessage = ruleElement.GetAttribute ("stageTutorialMessage"); 
			
			string showGoalKeeperDesignValueStr = ruleElement.GetAttribute ("showGoalKeeper");
			BeatTheKeeperModeXMLDataParser.TryParseInt (ref showGoalKeeperValue , showGoalKeeperDesignValueStr , "The show goal keeper \"" + showGoalKeeperDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			// Only the value 1 shows the keeper; 0, 2 or any other integer hides it.
			howToPlayMode.showGoalKeeper = (showGoalKeeperValue == 1) ? true : false;
			
			string distanceDesignValueStr = ruleElement.GetAttribute ("distance");
			BeatTheKeeperModeXMLDataParser.TryParseFloat (ref distance , distanceDesignValueStr , "The distance \"" + distanceDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			howToPlayMode.distance = distance;
			
			string angleLimitDesignValueStr = ruleElement.GetAttribute ("Angle");
			BeatTheKeeperModeXMLDataParser.TryParseFloat (ref angle , angleLimitDesignValueStr , "The angle \"" + angleLimitDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			howToPlayMode.angle = angle;
			
			string defenseNoDesignValueStr = ruleElement.GetAttribute ("NumberOfDefenses");
			BeatTheKeeperModeXMLDataParser.TryParseInt (ref defenseNo , defenseNoDesignValueStr , "The defense number \"" + defenseNoDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			howToPlayMode.numberOfDefenses = defenseNo;
			
			howToPlayModeData.howToPlayModeRuleList.Add (howToPlayMode);
			
			Dictionary<int,Vector3> trailPoints =new Dictionary<int, Vector3> ();
			// Reads only direct point children, whose text is x,y. For example, 12.5,1003 becomes
			// (12.5, 3, 2.24), and the keys run 0, 1, 2 in document order.
			XmlNodeList pointList = ruleElement.SelectNodes ("point");
			foreach (XmlNode pointNode in pointList) {
				string[] value = pointNode.InnerText.Split (new char[] { ',' });
				trailPoints.Add (trailPoints.Count, new Vector3 (float.Parse (value [0], CultureInfo.InvariantCulture), float.Parse (value [1], CultureInfo.InvariantCulture) - 1000f, 2.24f));
			}
			
			SingletonBehaviour<ManageTutorialTrail>.Instance.TrailPointsForEachStage.Add (SingletonBehaviour<ManageTutorialTrail>.Instance.TrailPointsForEachStage.Count + 1, trailPoints);
		}
		
		return howToPlayModeData;
	}
}
