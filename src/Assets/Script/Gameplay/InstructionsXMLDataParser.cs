/*
 * Builds two maps from the instructions XML, each keyed by the name of a GameManager.GameType
 * mode. One map goes from that name to the instruction text, the other to the message box heading.
 * Under the first INSTRUCTIONS element, it finds for seven modes the first descendant element
 * named exactly like the enum member. It takes that element's InnerText as the body and its header
 * attribute as the heading. minRange is not read here and keeps its default of -1.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using Base;

public class InstructionsXMLDataParser : Singleton<InstructionsXMLDataParser>
{
	public InstructionsDataForAllModes Parse(TextAsset instructionsXMLData)
	{
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(instructionsXMLData.text);
		
		InstructionsDataForAllModes instructionsData = new InstructionsDataForAllModes();
		
		// create dictionary for game type and instructions
		instructionsData.gameTypeIntructionsMap = new Dictionary<string, string>();
		
		// creates a Header text for instruction message box
		instructionsData.gameTypeIntructionHeadingsMap = new Dictionary<string, string>();
		
		XmlNode instructions = xmlDoc.SelectSingleNode(".//INSTRUCTIONS");
		
		// ToString on an enum value gives its member name, such as HOW_TO_PLAY. The XML element
		// names must therefore match the enum spellings exactly, and the same string becomes the
		// dictionary key.
		string gameMode = GameManager.GameType.HOW_TO_PLAY.ToString();
		XmlNode howToPlayNode = instructions.SelectSingleNode(".//" + gameMode);
		// InnerText joins all text inside the element, including the text of any nested elements.
		instructionsData.gameTypeIntructionsMap.Add(gameMode,howToPlayNode.InnerText);
		instructionsData.gameTypeIntructionHeadingsMap.Add(gameMode,howToPlayNode.Attributes["header"].Value);
		
		gameMode = GameManager.GameType.FREEKICK.ToString();
		XmlNode freeKickNode = instructions.SelectSingleNode(".//" + gameMode);
		instructionsData.gameTypeIntructionsMap.Add(gameMode,freeKickNode.InnerText);
		instructionsData.gameTypeIntructionHeadingsMap.Add(gameMode,freeKickNode.Attributes["header"].Value);
		
		gameMode = GameManager.GameType.THE_TARGET_MODE.ToString();
		XmlNode targetModeNode = instructions.SelectSingleNode(".//" + gameMode);
		instructionsData.gameTypeIntructionsMap.Add(gameMode,targetModeNode.InnerText);
		instructionsData.gameTypeIntructionHeadingsMap.Add(gameMode,targetModeNode.Attributes["header"].Value);
		
		gameMode = GameManager.GameType.BEND_IT_LIKE.ToString();
		XmlNode bikeModeNode = instructions.SelectSingleNode(".//" + gameMode);
		instructionsData.gameTypeIntructionsMap.Add(gameMode,bikeModeNode.InnerText);
		instructionsData.gameTypeIntructionHeadingsMap.Add(gameMode,bikeModeNode.Attributes["header"].Value);
		
		gameMode = GameManager.GameType.BEAT_THE_KEEPER.ToString();
		XmlNode beatKeeperModeNode = instructions.SelectSingleNode(".//" + gameMode);
		instructionsData.gameTypeIntructionsMap.Add(gameMode,beatKeeperModeNode.InnerText);
		instructionsData.gameTypeIntructionHeadingsMap.Add(gameMode,beatKeeperModeNode.Attributes["header"].Value);
		
		gameMode = GameManager.GameType.SUDDEN_DEATH.ToString();
		XmlNode suddenDeathModeNode = instructions.SelectSingleNode(".//" + gameMode);
		instructionsData.gameTypeIntructionsMap.Add(gameMode,suddenDeathModeNode.InnerText);
		instructionsData.gameTypeIntructionHeadingsMap.Add(gameMode,suddenDeathModeNode.Attributes["header"].Value);
		
		gameMode = GameManager.GameType.MATCH_THE_CARDS.ToString();
		XmlNode memoryBlocks = instructions.SelectSingleNode(".//" + gameMode);
		instructionsData.gameTypeIntructionsMap.Add(gameMode,memoryBlocks.InnerText);
		instructionsData.gameTypeIntructionHeadingsMap.Add(gameMode,memoryBlocks.Attributes["header"].Value);
		
		// Both maps hold the same seven keys.
		return instructionsData;
	}
}
