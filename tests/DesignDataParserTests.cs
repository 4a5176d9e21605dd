/*
 * Covers the level-range syntax and the XML parsers for each game mode's design data and for the
 * instructions. Levels.Parse turns a bracketed pair into start and end levels. Each mode parser is
 * fetched through Singleton and fed a TextAsset built from an inline string. The tests check the
 * parsed fields, that a value of the wrong number kind raises LevelsParseException, and that
 * decimals read the same under a comma-decimal culture.
 */
using Base;
using UnityEngine;
using Xunit;

public class LevelsTests
{
	[Fact]
	public void SquareBracketsIncludeAndRoundBracketsExcludeTheBounds()
	{
		// Square brackets keep both bounds: "[1, 5]" gives levels 1 to 5, and the space after the
		// comma is accepted.
		Levels closed = Levels.Parse("[1, 5]");
		Assert.Equal(1, closed.StartLevel);
		Assert.Equal(5, closed.EndLevel);

		// Round brackets move each bound inward by one: "(1,5)" gives 2 to 4, so 4 is inside and 5
		// is outside.
		Levels open = Levels.Parse("(1,5)");
		Assert.Equal(2, open.StartLevel);
		Assert.Equal(4, open.EndLevel);
		Assert.True(open.IsInLevel(4));
		Assert.False(open.IsInLevel(5));
	}

	/// <summary>
	/// Each case breaks one part: the opening bracket, the closing bracket, the comma separator,
	/// the start number and the end number.
	/// </summary>
	[Theory]
	[InlineData("1,5]")]
	[InlineData("[1,5")]
	[InlineData("[1;5]")]
	[InlineData("[a,5]")]
	[InlineData("[1,b]")]
	public void MalformedLevelsThrow(string levels)
	{
		Assert.Throws<LevelsParseException>(() => Levels.Parse(levels));
	}
}

public class DesignDataParserTests
{
	/// <summary>
	/// Wraps inline XML text in the asset type the parsers take.
	/// </summary>
	static TextAsset Xml(string text)
	{
		return new TextAsset(text);
	}

	[Fact]
	public void TargetModeReadsRulesPatrolsAndFades()
	{
		// Patrol speeds and fade intervals are stored by targetId, so patrolMap[1] is 2.5 and
		// fadeMap[1] is 3.
		var data = Singleton<GameModeXMLDataParser>.Instance.Parse(Xml(
			"<TargetMode minRange='20'><Rule levels='[0,3]' distanceIncrement='1.5' distanceRandomization='2'>" +
			"<Patrol targetId='0' speed='0'/><Patrol targetId='1' speed='2.5'/><Fade targetId='1' interval='3'/></Rule></TargetMode>"));

		Assert.Equal(20f, data.minRange);
		var rule = data.targetModeRuleList[0];
		Assert.Equal(3, rule.levels.EndLevel);
		Assert.Equal(1.5f, rule.distanceIncrement);
		Assert.Equal(2.5f, rule.patrolMap[1]);
		Assert.Equal(3f, rule.fadeMap[1]);

		// A non-numeric speed raises LevelsParseException, the same exception type the level
		// syntax uses.
		Assert.Throws<LevelsParseException>(() => Singleton<GameModeXMLDataParser>.Instance.Parse(Xml(
			"<TargetMode><Rule levels='[0,3]' distanceIncrement='1' distanceRandomization='1'><Patrol targetId='0' speed='fast'/></Rule></TargetMode>")));

		// Each of the two distance attributes may be left out without the other.
		data = Singleton<GameModeXMLDataParser>.Instance.Parse(Xml(
			"<TargetMode><Rule levels='[0,1]' distanceIncrement='1'/><Rule levels='[2,3]' distanceRandomization='3'/></TargetMode>"));
		Assert.Equal(3f, data.targetModeRuleList[1].distanceRandomization);
	}

	[Fact]
	public void BeatTheKeeperRulesKeepEarlierValuesWhereAttributesAreLeftOut()
	{
		// The second rule gives only levels and AngleLimit, and the test expects its defenses and
		// ball counts to carry over from the first rule rather than reset.
		var data = Singleton<BeatTheKeeperModeXMLDataParser>.Instance.Parse(Xml(
			"<BeatTheKeeperMode minRange='18'>" +
			"<Rule levels='[0,2]' distanceIncrement='1' distanceRandomization='2' AngleLimit='10' NumberOfDefenses='3' CountOfActiveExtraBalls='2' CountOfActiveExtraGoldBalls='1'/>" +
			"<Rule levels='[3,9]' AngleLimit='20'/></BeatTheKeeperMode>"));

		Assert.Equal(18f, data.minRange);
		var second = data.beatTheKeeperModeRuleList[1];
		Assert.Equal(20f, second.angleLimit);
		Assert.Equal(3, second.numberOfDefenses);
		Assert.Equal(2, second.countOfExtraBalls);
		Assert.Equal(1, second.countOfGoldBalls);

		// NumberOfDefenses takes whole numbers, so 2.5 is rejected.
		Assert.Throws<LevelsParseException>(() => Singleton<BeatTheKeeperModeXMLDataParser>.Instance.Parse(Xml(
			"<BeatTheKeeperMode><Rule levels='[0,2]' NumberOfDefenses='2.5'/></BeatTheKeeperMode>")));
	}

	[Fact]
	public void DesignDataDecimalsAreReadTheSameWhereTheLocaleWritesThemWithAComma()
	{
		// These are declared outside the lambda so the results parsed under the comma culture can
		// be checked after the culture is restored.
		BeatTheKeeperModeDesignData beatTheKeeper = null;
		TargetModeDesignData target = null;
		Play.WithCommaDecimals(() => {
			beatTheKeeper = Singleton<BeatTheKeeperModeXMLDataParser>.Instance.Parse(Xml(
				"<BeatTheKeeperMode minRange='18.5'><Rule levels='[0,2]' distanceRandomization='1.5'/></BeatTheKeeperMode>"));
			target = Singleton<GameModeXMLDataParser>.Instance.Parse(Xml(
				"<TargetMode><Rule levels='[0,3]' distanceIncrement='1.5' distanceRandomization='2'><Patrol targetId='1' speed='2.5'/></Rule></TargetMode>"));
		});

		// That culture uses '.' as its group separator, so a culture-sensitive read of 18.5 would
		// give 185; the test expects 18.5.
		Assert.Equal(18.5f, beatTheKeeper.minRange);
		Assert.Equal(1.5f, beatTheKeeper.beatTheKeeperModeRuleList[0].distanceRandomization);
		Assert.Equal(1.5f, target.targetModeRuleList[0].distanceIncrement);
		Assert.Equal(2.5f, target.targetModeRuleList[0].patrolMap[1]);
	}

	[Fact]
	public void BendItLikeReadsItsRules()
	{
		// Bend-it-like rules read AngleLimit and NumberOfDefenses beside the distance fields.
		var data = Singleton<BendItLikeModeXMLDataParser>.Instance.Parse(Xml(
			"<BendItLikeMode minRange='22'><Rule levels='[0,4]' distanceIncrement='1' distanceRandomization='1' AngleLimit='15' NumberOfDefenses='4'/></BendItLikeMode>"));

		Assert.Equal(22f, data.minRange);
		Assert.Equal(15f, data.bendItLikeModeRuleList[0].angleLimit);
		Assert.Equal(4, data.bendItLikeModeRuleList[0].numberOfDefenses);

		// An unreadable minRange on the root element is rejected, not only bad attributes on
		// rules.
		Assert.Throws<LevelsParseException>(() => Singleton<BendItLikeModeXMLDataParser>.Instance.Parse(Xml(
			"<BendItLikeMode minRange='far'/>")));
	}

	[Fact]
	public void SuddenDeathReadsItsRules()
	{
		var data = Singleton<SuddenDeathModeXMLDataParser>.Instance.Parse(Xml(
			"<SuddenDeathMode minRange='16'><Rule levels='[0,1]' distanceIncrement='2' distanceRandomization='1' AngleLimit='25' NumberOfDefenses='2'/></SuddenDeathMode>"));

		Assert.Equal(16f, data.minRange);
		Assert.Equal(2f, data.suddenDeathModeRuleList[0].distanceIncrement);
		Assert.Equal(25f, data.suddenDeathModeRuleList[0].angleLimit);

		// A word given for AngleLimit fails the parse.
		Assert.Throws<LevelsParseException>(() => Singleton<SuddenDeathModeXMLDataParser>.Instance.Parse(Xml(
			"<SuddenDeathMode><Rule levels='[0,1]' AngleLimit='wide'/></SuddenDeathMode>")));
	}

	[Fact]
	public void MemoryBlocksReadsTimesPointsAndColumns()
	{
		// Mode-wide times and scores sit on the root element and the column count sits on each
		// rule; time is read into initialTime.
		var data = Singleton<MemoryBlocksModeXMLDataParser>.Instance.Parse(Xml(
			"<MemoryBlocksMode minRange='20' time='60' extraTimeForEachMatch='5' pointForEachMatch='100' pointOfThreeComplete='300' " +
			"pointOfFourComplete='400' pointOfFiveComplete='500' extraTimeOfThreeComplete='20' extraTimeOfFourComplete='25' extraTimeOfFiveComplete='30'>" +
			"<Rule levels='[0,1]' distanceIncrement='0' distanceRandomization='1' AngleLimit='10' ColumnCount='4'/></MemoryBlocksMode>"));

		Assert.Equal(60, data.initialTime);
		Assert.Equal(5, data.extraTimeForEachMatch);
		Assert.Equal(30, data.extraTimeOfFiveComplete);
		Assert.Equal(4, data.memoryBlocksModeRuleList[0].columnCount);

		// time takes whole numbers, so 1.5 is rejected.
		Assert.Throws<LevelsParseException>(() => Singleton<MemoryBlocksModeXMLDataParser>.Instance.Parse(Xml(
			"<MemoryBlocksMode time='1.5'/>")));
	}

	[Fact]
	public void InstructionsMapEachModeToItsHeaderAndText()
	{
		// Builds one element per game type, named after it, whose header attribute and text both
		// carry that name, so each lookup shows which element it came from.
		string modes = "";
		foreach (string mode in new[] { "HOW_TO_PLAY", "FREEKICK", "THE_TARGET_MODE", "BEND_IT_LIKE", "BEAT_THE_KEEPER", "SUDDEN_DEATH", "MATCH_THE_CARDS" }) {
			modes += "<" + mode + " header='" + mode + " header'>" + mode + " text</" + mode + ">";
		}
		var data = Singleton<InstructionsXMLDataParser>.Instance.Parse(Xml("<root><INSTRUCTIONS>" + modes + "</INSTRUCTIONS></root>"));

		// Both maps are keyed by the element name.
		Assert.Equal("SUDDEN_DEATH text", data.gameTypeIntructionsMap["SUDDEN_DEATH"]);
		Assert.Equal("FREEKICK header", data.gameTypeIntructionHeadingsMap["FREEKICK"]);
	}
}
