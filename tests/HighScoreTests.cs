/*
 * Checks the high-score lists: a target game's score outlasts a restart on the same prefs folder,
 * each mode keeps its ten best scores highest first, and modes keep separate lists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HighScoreTests
{
	[Fact]
	public void ATargetGameScoreIsOnHighScoresAfterARestart()
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Target");
		// The last moments of a game that has made 40 points.
		GameManager.Instance.TotalPoints = 40;
		// With 0.1 s left, waiting 2.5 s runs the clock out and brings up the target game-over
		// menu.
		GameManager.Instance.TimeLeft = 0.1f;
		driver.Wait(2.5f);
		Assert.Equal(GameMenuPanels.MenuMode.GameOverForTarget, GameMenuPanels.Instance.CurrentMenu);

		// The restart reuses the same prefs folder, so a score shown afterwards must have come
		// from the stored prefs.
		driver = Play.NewScene(PlayerPrefs.Folder);
		driver.Click("High Scores");
		driver.Click("Target");

		string[] scores = GUI.DrawnElements.Where(e => e.StyleName == "ScoreLabel").Select(e => e.Text).ToArray();
		// The first two labels are expected to be the 40 and an empty slot drawn as a dash.
		Assert.Equal(new[] { "40", "-" }, scores.Take(2));
	}

	[Fact]
	public void AModeKeepsItsTenBestScoresHighestFirst()
	{
		Play.NewScene();
		int[] scores = { 5, 40, 12, 7, 33, 1, 18, 25, 9, 60, 2, 14 };
		foreach (int score in scores)
		{
			HighScoreData.UpdateHighScoreList(GameManager.GameType.SUDDEN_DEATH, score);
		}

		HighScoreData.UpdateHighScores(GameManager.GameType.SUDDEN_DEATH);

		// Of the twelve scores, the two lowest, 1 and 2, drop out; the other ten are expected as
		// strings with 60 first.
		string[] tenBest = scores.OrderByDescending(s => s).Take(10).Select(s => s.ToString()).ToArray();
		Assert.Equal(tenBest, HighScoreData.UpdatedHighScores);
	}

	[Fact]
	public void EachModeHasAListOfItsOwn()
	{
		Play.NewScene();
		HighScoreData.UpdateHighScoreList(GameManager.GameType.BEND_IT_LIKE, 30);
		HighScoreData.UpdateHighScoreList(GameManager.GameType.MATCH_THE_CARDS, 7);

		HighScoreData.UpdateHighScores(GameManager.GameType.BEND_IT_LIKE);
		Assert.Equal(new[] { "30" }, HighScoreData.UpdatedHighScores);

		HighScoreData.UpdateHighScores(GameManager.GameType.MATCH_THE_CARDS);
		Assert.Equal(new[] { "7" }, HighScoreData.UpdatedHighScores);
		Assert.Equal(GameManager.GameType.MATCH_THE_CARDS, HighScoreData.CurrentHighScoreGameMode);
	}
}
