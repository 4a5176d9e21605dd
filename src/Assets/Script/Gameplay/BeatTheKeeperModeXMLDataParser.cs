/*
 * Turns a Beat the Keeper XML asset into BeatTheKeeperModeDesignData, and supplies the static
 * attribute helpers that the other mode parsers reuse. Parse reads minRange from the root element,
 * then builds one RulesForBeatTheKeeperMode per Rule element, in document order. Each numeric
 * attribute goes through TryParseInt or TryParseFloat, which call TryParse<T> to validate the text
 * first. An empty string leaves the target variable unchanged, and malformed text raises
 * LevelsParseException with the given message.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using Base;

public class BeatTheKeeperModeXMLDataParser : Singleton<BeatTheKeeperModeXMLDataParser>
{
	public BeatTheKeeperModeDesignData Parse(TextAsset gameModeXMLData)
	{
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(gameModeXMLData.text);
		
		BeatTheKeeperModeDesignData beatTheKeeperModeData = new BeatTheKeeperModeDesignData();
		
		// When the root element has no minRange attribute, the field keeps its default of -1.
		BeatTheKeeperModeXMLDataParser.TryParseFloatRootElementsAttribute(xmlDoc,ref beatTheKeeperModeData.minRange , "BeatTheKeeperMode" , "minRange", "The minRange \"{0}\" is an invalid format");
		
		beatTheKeeperModeData.beatTheKeeperModeRuleList = new List<RulesForBeatTheKeeperMode>();
		XmlNodeList ruleList = xmlDoc.SelectNodes(".//Rule");
		
		// These locals live outside the loop, so a Rule that omits an attribute inherits the
		// previous Rule's value. Before any Rule sets them, distanceIncrement is -1 and the rest
		// are 0.
		float distance = -1.0f;
		float distanceRandomization = 0.0f;
		float angle = 0.0f;
		int defenseNo = 0;
		int ballNo = 0;
		int goldBallNo = 0;
		
		foreach(XmlElement ruleElement in ruleList)
		{
			RulesForBeatTheKeeperMode beatTheKeeperMode = new RulesForBeatTheKeeperMode();
			
			// GetAttribute gives an empty string for a missing attribute, and Levels.Parse rejects
			// that with LevelsParseException because the text must start with a bracket.
			string levelsStr = ruleElement.GetAttribute("levels"); 
			beatTheKeeperMode.levels = Levels.Parse(levelsStr);
			
			string distancePerLevelStr = ruleElement.GetAttribute("distanceIncrement");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref distance , distancePerLevelStr , "The distance \"" + distancePerLevelStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			beatTheKeeperMode.distanceIncrement = distance;
			
			string distanceRandomizationDesignValueStr = ruleElement.GetAttribute("distanceRandomization");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref distanceRandomization , distanceRandomizationDesignValueStr , "The distance randomization \"" + distanceRandomizationDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			beatTheKeeperMode.distanceRandomization = distanceRandomization;
			
			string angleLimitDesignValueStr = ruleElement.GetAttribute("AngleLimit");
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref angle , angleLimitDesignValueStr , "The count of gold balls \"" + angleLimitDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			beatTheKeeperMode.angleLimit = angle;
			
			string defenseNoDesignValueStr = ruleElement.GetAttribute("NumberOfDefenses");
			BeatTheKeeperModeXMLDataParser.TryParseInt(ref defenseNo , defenseNoDesignValueStr , "The defense number \"" + defenseNoDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			beatTheKeeperMode.numberOfDefenses = defenseNo;
			
			string ballNoDesignValueStr = ruleElement.GetAttribute("CountOfActiveExtraBalls");
			BeatTheKeeperModeXMLDataParser.TryParseInt(ref ballNo , ballNoDesignValueStr , "The count of extra balls \"" + ballNoDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			beatTheKeeperMode.countOfExtraBalls = ballNo;
			
			string goldBallNoDesignValueStr = ruleElement.GetAttribute("CountOfActiveExtraGoldBalls");
			BeatTheKeeperModeXMLDataParser.TryParseInt(ref goldBallNo , goldBallNoDesignValueStr , "The count of gold balls \"" + goldBallNoDesignValueStr + "\" of levels \"" + levelsStr + "\" is an invalid format");
			beatTheKeeperMode.countOfGoldBalls = goldBallNo;
			
			beatTheKeeperModeData.beatTheKeeperModeRuleList.Add(beatTheKeeperMode);
		}
		
		return beatTheKeeperModeData;
	}
	
	/// <summary>
	/// Reads an attribute from the document element named rootName and leaves value as the caller
	/// set it when the attribute is absent. The {0} in the message is filled with the raw text, so
	/// time="x" gives: The time "x" is an invalid format.
	/// </summary>
	public static void TryParseIntRootElementsAttribute(XmlDocument doc , ref int value , string rootName , string attributeName ,string exceptionMessage)
	{	
		XmlAttribute attribute = doc.SelectSingleNode(rootName).Attributes[attributeName];
		if(attribute != null)
		{
			string strValue = attribute.Value;
			exceptionMessage = string.Format(exceptionMessage , strValue);
			BeatTheKeeperModeXMLDataParser.TryParseInt(ref value , strValue , exceptionMessage);
		}
	}
	
	public static void TryParseFloatRootElementsAttribute(XmlDocument doc , ref float value , string rootName , string attributeName ,string exceptionMessage)
	{	
		XmlAttribute attribute = doc.SelectSingleNode(rootName).Attributes[attributeName];
		if(attribute != null)
		{
			string strValue = attribute.Value;
			exceptionMessage = string.Format(exceptionMessage , strValue);
			BeatTheKeeperModeXMLDataParser.TryParseFloat(ref value , strValue , exceptionMessage);
		}
	}
	
	
	/// <summary>
	/// Assigns only after TryParse has validated the text, so an empty string leaves value
	/// untouched and bad text throws before value changes.
	/// </summary>
	public static void TryParseInt(ref int value , string strValue , string exceptionMessage)
	{
		if(BeatTheKeeperModeXMLDataParser.TryParse<int>(strValue , exceptionMessage))
		{
			value = int.Parse(strValue);
		}
	}
	
	public static void TryParseFloat(ref float value , string strValue , string exceptionMessage)
	{
		if(BeatTheKeeperModeXMLDataParser.TryParse<float>(strValue , exceptionMessage))
		{
			// The invariant culture makes "2.5" parse as 2.5 whatever the device locale is.
			value = float.Parse(strValue, CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Returns false for an empty string and true when the text parses as T, and turns any parse
	/// failure into LevelsParseException. The parsed value is discarded, so callers parse the text
	/// a second time.
	/// </summary>
	public static bool TryParse<T>(string strValue ,string exceptionMessage)
	{
		if(!strValue.Equals(string.Empty))
		{
			try
			{
				if (typeof(T) == typeof(float))
				{
		        	float.Parse(strValue, CultureInfo.InvariantCulture);
				}
				else if(typeof(T) == typeof(int))
				{
					int.Parse(strValue);
				}
				return true;
			}
			catch(Exception)
			{
				throw new LevelsParseException(exceptionMessage);
			}
		}
		return false;
	}
}
