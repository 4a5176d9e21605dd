/*
 * Checks how the beat-the-keeper extra-ball generator places normal and golden circles, and that
 * its map string rebuilds the same circles. Generate clears the old circles, sets the zone and
 * counts, then generates. A circle whose ExtraLifeCount is 2 counts as golden.
 */
using System.Linq;
using Xunit;
using Zone = ExtraBallCircleGeneratorForBeatTheKeeper.ExtraBallCircleSelectionZone;

public class ExtraBallCircleTests
{
	static ExtraBallCircleGeneratorForBeatTheKeeper Generate(Zone zone, int extraBalls, int goldBalls)
	{
		ExtraBallCircleGeneratorForBeatTheKeeper generator = ExtraBallCircleGeneratorForBeatTheKeeper.Instance;
		generator.RemoveOldExtraBallCircles();
		generator.CircleSelectionZone = zone;
		generator.CountOfActiveExtraBalls = extraBalls;
		generator.CountOfActiveExtraGoldBalls = goldBalls;
		generator.GenerateExtaBallCirclesForBeatTheKeeper();
		return generator;
	}

	static int Golden(ExtraBallCircleGeneratorForBeatTheKeeper generator)
	{
		return generator.GeneratedExtraBallCircles.Count(circle => circle.ExtraLifeCount == 2);
	}

	static string Circles(ExtraBallCircleGeneratorForBeatTheKeeper generator)
	{
		// Lists the name, position and life count of each circle in order, so two layouts can be
		// compared as one string.
		return string.Join(" ", generator.GeneratedExtraBallCircles.Select(circle => circle.name + circle.transform.position + circle.ExtraLifeCount));
	}

	[Fact]
	public void CirclesAndGoldenOnesFollowTheCountsCutToTheFreeSpots()
	{
		Play.NewScene();
		GameManager.Instance.StartNewMultiplayerGame(GameManager.GameType.PASS_AND_PLAY_BEAT_THE_KEEPER);

		ExtraBallCircleGeneratorForBeatTheKeeper generator = Generate(Zone.ALL, 2, 1);
		// Two extra balls plus one golden ball over the whole area give three circles, one of them
		// golden.
		Assert.Equal((3, 1), (generator.GeneratedExtraBallCircles.Count, Golden(generator)));

		// 9 asked on the 6 spots of one side: the extra balls give up 2, the golden ones 1.
		generator = Generate(Zone.LEFT, 5, 4);
		Assert.Equal((6, 3), (generator.GeneratedExtraBallCircles.Count, Golden(generator)));

		// 8 golden ones alone on the 6 spots: all 6 are golden.
		generator = Generate(Zone.LEFT, 0, 8);
		Assert.Equal((6, 6), (generator.GeneratedExtraBallCircles.Count, Golden(generator)));
	}

	[Fact]
	public void TheMapStringReadBackGivesTheSameCircles()
	{
		Play.NewScene();
		GameManager.Instance.StartNewMultiplayerGame(GameManager.GameType.PASS_AND_PLAY_BEAT_THE_KEEPER);
		ExtraBallCircleGeneratorForBeatTheKeeper generator = Generate(Zone.ALL, 2, 2);
		string sent = generator.ResultRandomizationMapString;
		string circles = Circles(generator);

		// After the map is parsed, a generate call with zero counts is expected to rebuild the
		// sent circles instead of following the counts.
		generator.ParseStringDataToPopulateResultRandomizationMap(sent);
		Generate(Zone.ALL, 0, 0);

		Assert.Equal(circles, Circles(generator));
		Assert.Equal(sent, generator.ResultRandomizationMapString);

		// A map with no circles is sent as an empty string.
		generator.ParseStringDataToPopulateResultRandomizationMap(string.Empty);
		// Two extra balls are asked for, but the parsed empty map leaves no circles.
		Generate(Zone.ALL, 2, 0);
		Assert.Empty(generator.GeneratedExtraBallCircles);
	}
}
