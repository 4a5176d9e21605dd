/*
 * Reads a sudden-death mode XML asset into SuddenDeathModeDesignData. minRange comes from the
 * SuddenDeathMode root attribute, and then one RulesForSuddenDeath is built per Rule element found
 * at any depth, in document order. Number parsing and its error messages are handed to the helpers
 * of BeatTheKeeperModeXMLDataParser.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SuddenDeathModeXMLDataParser : Base.Singleton<SuddenDeathModeXMLDataParser> {
	public SuddenDeathModeDesignData Parse(TextAsset gameModeXMLData){
		XmlDocument gameModeXMLDataDoc = new XmlDocument();
		gameModeXMLDataDoc.LoadXml(gameModeXMLData.text);

		SuddenDeathModeDesignData sdmDesignData = new SuddenDeathModeDesignData();

		BeatTheKeeperModeXMLDataParser.TryParseFloatRootElementsAttribute(gameModeXMLDataDoc, ref sdmDesignData.minRange, "SuddenDeathMode", "minRange", "The minRange \"{0}\" is an invalid format");

		sdmDesignData.suddenDeathModeRuleList = new List<RulesForSuddenDeath>();
		XmlNodeList ruleNodes = gameModeXMLDataDoc.SelectNodes(".//Rule");
		// These locals live outside the loop and are passed by ref, so each Rule's parse starts
		// from the value the previous Rule left behind. distanceIncrement starts at -1 and the
		// rest start at 0.
		float distanceIncrement = -1;
		float distanceRandomization = 0;
		float angleLimit = 0;
		int numOfDefenses = 0;
		foreach(XmlElement ruleNode in ruleNodes){
			RulesForSuddenDeath rule = new RulesForSuddenDeath();

			// XML attribute names are case-sensitive: levels and the distance attributes begin
			// lower case, while AngleLimit and NumberOfDefenses begin upper case. GetAttribute
			// returns an empty string for a missing attribute.
			string levelsStr = ruleNode.GetAttribute("levels");
			rule.levels = Levels.Parse(levelsStr);

			string distanceIncrementAttribute = ruleNode.GetAttribute("distanceIncrement");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref distanceIncrement, distanceIncrementAttribute, "The distance \"" + distanceIncrementAttribute + "\" of levels \"" + levelsStr + "\" is an invalid format");
			rule.distanceIncrement = distanceIncrement;

			string distanceRandomizationAttribute = ruleNode.GetAttribute("distanceRandomization");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref distanceRandomization, distanceRandomizationAttribute, "The distance randomization \"" + distanceRandomizationAttribute + "\" of levels \"" + levelsStr + "\" is an invalid format");
			rule.distanceRandomization = distanceRandomization;

			string angleLimitAttribute = ruleNode.GetAttribute("AngleLimit");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref angleLimit, angleLimitAttribute, "The count of gold balls \"" + angleLimitAttribute + "\" of levels \"" + levelsStr + "\" is an invalid format");
			rule.angleLimit = angleLimit;

			string numberOfDefensesAttribute = ruleNode.GetAttribute("NumberOfDefenses");
			BeatTheKeeperModeXMLDataParser.TryParseInt(ref numOfDefenses, numberOfDefensesAttribute, "The defense number \"" + numberOfDefensesAttribute + "\" of levels \"" + levelsStr + "\" is an invalid format");
			rule.numberOfDefenses = numOfDefenses;

			sdmDesignData.suddenDeathModeRuleList.Add(rule);
		}

		return sdmDesignData;
	}
}
