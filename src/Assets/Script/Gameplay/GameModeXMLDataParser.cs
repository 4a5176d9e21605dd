using UnityEngine;
using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using Base;

/// <summary>
/// This script parses the game mode xml and gets the data
/// </summary>
public class GameModeXMLDataParser : Singleton<GameModeXMLDataParser>
{
	/// <summary>
	/// Parse the xml and returns target mode design data.
	/// </summary>
	/// <returns>
	/// A Target ModeDesignData
	/// </returns>
	/// <param name='gameModeXMLData'>
	/// Game mode xml data.
	/// </param>
	public TargetModeDesignData Parse(TextAsset gameModeXMLData)
	{
		//Initiating and loading parsing engine
		XmlDocument xmlDoc = new XmlDocument();
		// Malformed XML throws XmlException here, before any LevelsParseException check.
		xmlDoc.LoadXml(gameModeXMLData.text);
		
		//Inititating the target mode design data parser which will store
		//the extracted data.
		TargetModeDesignData targetModeData = new TargetModeDesignData();
		// Requires a TargetMode root element. minRange stays -1 when the attribute is absent.
		BeatTheKeeperModeXMLDataParser.TryParseFloatRootElementsAttribute(xmlDoc,ref targetModeData.minRange , "TargetMode" , "minRange", "The minRange \"{0}\" is an invalid format");
		
		//All range of levels are stored in list<RulesForTargetMode>
		//Name "rule" is keyWord used in xml.
		targetModeData.targetModeRuleList = new List<RulesForTargetMode>();
		XmlNodeList ruleList = xmlDoc.SelectNodes(".//Rule");
		
		//Define and initiate variables for xml attribute data
		float distance = -1.0f;
		//no need to parse while corresponding level distane is invalid
		float distanceRandomization = 0.0f;
		
		//We traverse through the rules
		foreach(XmlElement ruleElement in ruleList)
		{
			RulesForTargetMode targetMode = new RulesForTargetMode(); 
			
			//Get first the levels from xml the inside rule element
			string levelsStr = ruleElement.GetAttribute("levels"); 
			targetMode.levels = Levels.Parse(levelsStr);
			
			//Get the distance per levels from xml inside rule element
			string distancePerLevelStr = ruleElement.GetAttribute("distanceIncrement");
			// An empty or missing distanceIncrement keeps the previous rule's distance, so later
			// rules inherit it. The first rule falls back to -1.
			if(!distancePerLevelStr.Equals(string.Empty))
			{
				try
				{
					distance = float.Parse(distancePerLevelStr, CultureInfo.InvariantCulture);
				}
				catch(Exception)
				{
					throw new LevelsParseException("The distance \"" + distancePerLevelStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
				}
			}
			targetMode.distanceIncrement = distance;
			
			string distanceRandomizationDesignValueStr = ruleElement.GetAttribute("distanceRandomization");
			// Same carry-over as distanceIncrement, with 0 for the first rule.
			if(!distanceRandomizationDesignValueStr.Equals(string.Empty))
			{
				try
				{
					distanceRandomization = float.Parse(distanceRandomizationDesignValueStr, CultureInfo.InvariantCulture);
				}
				catch(Exception)
				{
					throw new LevelsParseException("The distance randomization \"" + distanceRandomizationDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
				}
			}
			targetMode.distanceRandomization = distanceRandomization;
			
			// Unlike distance, the patrol and fade maps are built fresh for each rule. They are
			// empty when the rule has no Patrol or Fade elements.
			targetMode.patrolMap = ParsePatrolMap(levelsStr,ruleElement); 			
			targetMode.fadeMap = ParseFadeMap(levelsStr,ruleElement); 
			
			targetModeData.targetModeRuleList.Add(targetMode);
		}
		
		return targetModeData;
	}

	/// <summary>
	/// Parses the Patrol Maps.
	/// </summary>
	/// <returns>
	/// The patrol map.
	/// targetid and speed mapping
	/// </returns>
	/// <param name='levels'>
	/// Levels.
	/// </param>
	/// <param name='ruleElement'>
	/// Rule element.
	/// </param>
	public static Dictionary<int,float> ParsePatrolMap(string levels , XmlElement ruleElement)
	{
		// Both targetId and speed are required on every Patrol element. An empty one fails to
		// parse and throws LevelsParseException.
		Dictionary<int,float> patrolMap = new Dictionary<int, float>();
		
		// Matches Patrol elements at any depth below this rule.
		XmlNodeList patrols = ruleElement.SelectNodes(".//Patrol"); 			
		foreach(XmlElement patrolRule in patrols)
		{
			string targetId = patrolRule.GetAttribute("targetId");
			int targetInt = -1;
			float speedValue = -1.0f;
			try
			{
				targetInt = int.Parse(targetId);
			}
			catch(Exception)
			{
				throw new LevelsParseException("The target id \"" + targetId + "\" of levels \"" + levels + "\" patrol list is an invalid format");	
			}
			
			string speed = patrolRule.GetAttribute("speed");
			try
			{
				speedValue = float.Parse(speed, CultureInfo.InvariantCulture);
			}
			catch(Exception)
			{
				throw new LevelsParseException("The speed \"" + speed + "\" of levels \"" + levels + "\" patrol list is an invalid format");
			}
			// A repeated targetId within one rule throws ArgumentException from Dictionary.Add,
			// not LevelsParseException.
			patrolMap.Add(targetInt,speedValue);
		}
		
		return patrolMap;
	}
	
	/// <summary>
	/// Parses the Fade Maps.
	/// </summary>
	/// <returns>
	/// The fade map.
	/// targetid and interval mapping
	/// </returns>
	/// <param name='levels'>
	/// Levels.
	/// </param>
	/// <param name='ruleElement'>
	/// Rule element.
	/// </param>
	public static Dictionary<int,float> ParseFadeMap(string levels , XmlElement ruleElement)
	{
		// Both targetId and interval are required on every Fade element. A repeated targetId in
		// one rule throws ArgumentException.
		Dictionary<int,float> fadeMap = new Dictionary<int, float>();
		
		XmlNodeList fades = ruleElement.SelectNodes(".//Fade"); 			
		foreach(XmlElement fadeRule in fades)
		{
			string targetId = fadeRule.GetAttribute("targetId");
			int targetInt = -1;
			float intervalValue = -1.0f;
			try
			{
				targetInt = int.Parse(targetId);
			}
			catch(Exception)
			{
				throw new LevelsParseException("The target id \"" + targetId + "\" of levels \"" + levels + "\" patrol list is an invalid format");	
			}
			
			string interval = fadeRule.GetAttribute("interval");
			try
			{
				intervalValue = float.Parse(interval, CultureInfo.InvariantCulture);
			}
			catch(Exception)
			{
				throw new LevelsParseException("The interval \"" + interval + "\" of levels \"" + levels + "\" patrol list is an invalid format");
			}
			fadeMap.Add(targetInt,intervalValue);
		}
		
		return fadeMap;
	}
}
