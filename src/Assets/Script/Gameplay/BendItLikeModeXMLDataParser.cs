/*
 * Turns a Bend It Like XML asset into BendItLikeModeDesignData, reusing the static helpers on
 * BeatTheKeeperModeXMLDataParser. minRange comes from the BendItLikeMode root element. Then each
 * Rule element, in document order, yields a rule with its level range, distance increment,
 * distance randomization, angle limit and defense count. Empty attributes keep their prior value,
 * and malformed ones throw LevelsParseException.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using Base;

public class BendItLikeModeXMLDataParser : Singleton<BendItLikeModeXMLDataParser>
{
	public BendItLikeModeDesignData Parse(TextAsset gameModeXMLData)
	{
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(gameModeXMLData.text);
		
		BendItLikeModeDesignData bendItLikeModeData = new BendItLikeModeDesignData();
		
		// minRange stays at -1 unless the BendItLikeMode root element carries the attribute.
		BeatTheKeeperModeXMLDataParser.TryParseFloatRootElementsAttribute(xmlDoc,ref bendItLikeModeData.minRange , "BendItLikeMode" , "minRange", "The minRange \"{0}\" is an invalid format");
		
		bendItLikeModeData.bendItLikeModeRuleList = new List<RulesForBendItLikeMode>();
		XmlNodeList ruleList = xmlDoc.SelectNodes(".//Rule");
		
		// Declared once for all rules, so an attribute omitted from a Rule repeats the previous
		// Rule's value. For the first Rule the defaults here apply, for example a
		// distanceIncrement of -1.
		float distance = -1.0f;
		float distanceRandomization = 0.0f;
		float angle = 0.0f;
		int defenseNo = 0;
		
		foreach(XmlElement ruleElement in ruleList)
		{
			RulesForBendItLikeMode bendItLikeMode = new RulesForBendItLikeMode();
			
			string levelsStr = ruleElement.GetAttribute("levels"); 
			// A missing or malformed levels attribute throws LevelsParseException and stops the
			// whole parse.
			bendItLikeMode.levels = Levels.Parse(levelsStr);
			
			string distancePerLevelStr = ruleElement.GetAttribute("distanceIncrement");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref distance , distancePerLevelStr , "The distance \"" + distancePerLevelStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			bendItLikeMode.distanceIncrement = distance;
			
			string distanceRandomizationDesignValueStr = ruleElement.GetAttribute("distanceRandomization");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref distanceRandomization , distanceRandomizationDesignValueStr , "The distance randomization \"" + distanceRandomizationDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			bendItLikeMode.distanceRandomization = distanceRandomization;
			
			string angleLimitDesignValueStr = ruleElement.GetAttribute("AngleLimit");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref angle , angleLimitDesignValueStr , "The count of gold balls \"" + angleLimitDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			bendItLikeMode.angleLimit = angle;
			
			string defenseNoDesignValueStr = ruleElement.GetAttribute("NumberOfDefenses");
			BeatTheKeeperModeXMLDataParser.TryParseInt(ref defenseNo , defenseNoDesignValueStr , "The defense number \"" + defenseNoDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			bendItLikeMode.numberOfDefenses = defenseNo;
			
			bendItLikeModeData.bendItLikeModeRuleList.Add(bendItLikeMode);
		}
		
		return bendItLikeModeData;
	}
}
