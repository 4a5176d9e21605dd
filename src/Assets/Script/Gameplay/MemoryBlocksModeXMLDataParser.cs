using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using Base;

/// <summary>
/// This script parses the memory blocks mode xml and gets the data
/// </summary>
public class MemoryBlocksModeXMLDataParser : Singleton<MemoryBlocksModeXMLDataParser>
{
	/// <summary>
	/// Parse the xml and returns memory blocks mode design data.
	/// </summary>
	/// <returns>
	/// A MemoryBlocksModeDesignData
	/// </returns>
	/// <param name='gameModeXMLData'>
	/// Game mode xml data.
	/// </param>
	public MemoryBlocksModeDesignData Parse(TextAsset gameModeXMLData)
	{
		//Initiating and loading parsing engine
		XmlDocument xmlDoc = new XmlDocument();
		// Malformed XML throws XmlException here.
		xmlDoc.LoadXml(gameModeXMLData.text);
		
		//Inititating the memory blocks mode design data which will store
		//the extracted data.
		MemoryBlocksModeDesignData memoryBlocksModeData = new MemoryBlocksModeDesignData();
		
		//Parse the initial dependent mode related contain
		BeatTheKeeperModeXMLDataParser.TryParseFloatRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.minRange , "MemoryBlocksMode" , "minRange", "The minRange \"{0}\" is an invalid format");
		// The MemoryBlocksMode root must exist, or each of these calls throws
		// NullReferenceException. Missing attributes leave the -1 defaults, and "time" feeds
		// initialTime.
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.initialTime , "MemoryBlocksMode" , "time", "The time \"{0}\" is an invalid format");
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.extraTimeForEachMatch , "MemoryBlocksMode" , "extraTimeForEachMatch", "The extraTimeForEachMatch \"{0}\" is an invalid format");
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.pointForEachMatch , "MemoryBlocksMode" , "pointForEachMatch", "The pointForEachMatch \"{0}\" is an invalid format");
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.pointOfThreeComplete , "MemoryBlocksMode" , "pointOfThreeComplete", "The pointOfThreeComplete \"{0}\" is an invalid format");
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.pointOfFourComplete , "MemoryBlocksMode" , "pointOfFourComplete", "The pointOfFourComplete \"{0}\" is an invalid format");
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.pointOfFiveComplete , "MemoryBlocksMode" , "pointOfFiveComplete", "The pointOfFiveComplete \"{0}\" is an invalid format");
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.extraTimeOfThreeComplete , "MemoryBlocksMode" , "extraTimeOfThreeComplete", "The extraTimeOfThreeComplete \"{0}\" is an invalid format");
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.extraTimeOfFourComplete , "MemoryBlocksMode" , "extraTimeOfFourComplete", "The extraTimeOfFourComplete \"{0}\" is an invalid format");
		BeatTheKeeperModeXMLDataParser.TryParseIntRootElementsAttribute(xmlDoc,ref memoryBlocksModeData.extraTimeOfFiveComplete , "MemoryBlocksMode" , "extraTimeOfFiveComplete", "The extraTimeOfFiveComplete \"{0}\" is an invalid format");
		
		//All range of levels are stored in list<RulesForMemoryBlocks>
		//Name "rule" is keyWord used in xml.
		memoryBlocksModeData.memoryBlocksModeRuleList = new List<RulesForMemoryBlocks>();
		
		// Rule elements are matched at any depth and kept in document order.
		XmlNodeList ruleList = xmlDoc.SelectNodes(".//Rule");
		
		//Define and initiate variables for xml attribute data
		float distance = -1.0f;
		// These carry over between rules: an empty or missing attribute keeps the previous rule's
		// value. First-rule defaults are distance -1, randomization 0, angle 0 and three columns.
		float distanceRandomization = 0.0f;
		float angle = 0.0f;
		int columnCount = 3;
		
		//We traverse through the rules
		foreach(XmlElement ruleElement in ruleList)
		{
			RulesForMemoryBlocks memoryBlocksMode = new RulesForMemoryBlocks(); 
			
			//Get first the levels from xml the inside rule element
			string levelsStr = ruleElement.GetAttribute("levels"); 
			// A missing or malformed levels attribute throws LevelsParseException; levels has no
			// default.
			memoryBlocksMode.levels = Levels.Parse(levelsStr);
			
			//Get the distance per levels from xml inside rule element
			string distancePerLevelStr = ruleElement.GetAttribute("distanceIncrement");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref distance , distancePerLevelStr, "The distance \"" + distancePerLevelStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			memoryBlocksMode.distanceIncrement = distance;
			
			string distanceRandomizationDesignValueStr = ruleElement.GetAttribute("distanceRandomization");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref distanceRandomization , distanceRandomizationDesignValueStr, "The distance randomization \"" + distanceRandomizationDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			memoryBlocksMode.distanceRandomization = distanceRandomization;
			
			string angleLimitDesignValueStr = ruleElement.GetAttribute("AngleLimit");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref angle , angleLimitDesignValueStr, "The count of gold balls \"" + angleLimitDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			memoryBlocksMode.angleLimit = angle;
			
			// An empty ColumnCount inherits the previous value. A non-integer throws
			// LevelsParseException.
			string columnCountDesignValueStr = ruleElement.GetAttribute("ColumnCount");
			BeatTheKeeperModeXMLDataParser.TryParseInt(ref columnCount , columnCountDesignValueStr, "The defense number \"" + columnCountDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			memoryBlocksMode.columnCount = columnCount;
			
			memoryBlocksModeData.memoryBlocksModeRuleList.Add(memoryBlocksMode);
		}
		
		return memoryBlocksModeData;
	}
}
