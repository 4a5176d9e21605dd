/*
 * Drives the menus by clicking labels. Each play-menu mode opens its instructions and then starts,
 * and pass and play starts with two players. A volume set in options survives a restart, pause
 * freezes the clock, escape opens the exit screen, and the free edition sends a pro mode to the
 * store.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static bool IsDrawn(string styleName)
	{
		// True if any element drawn in the last GUI pass has that style name.
		return GUI.DrawnElements.Any(e => e.StyleName == styleName);
	}

	[Theory]
	[InlineData("Free Kick", GameManager.GameType.FREEKICK)]
	[InlineData("Target", GameManager.GameType.THE_TARGET_MODE)]
	[InlineData("Bend It Like", GameManager.GameType.BEND_IT_LIKE)]
	[InlineData("Beat the Keeper", GameManager.GameType.BEAT_THE_KEEPER)]
	[InlineData("Sudden Death", GameManager.GameType.SUDDEN_DEATH)]
	[InlineData("Match the Cards", GameManager.GameType.MATCH_THE_CARDS)]
	public void AModeOfThePlayMenuStartsAfterItsInstructions(string modeLabel, GameManager.GameType gameType)
	{
		GameDriver driver = Play.NewScene();
		driver.Click("Play");
		driver.Click(modeLabel);

		Assert.Equal(GameMenuPanels.MenuMode.Instructions, GameMenuPanels.Instance.CurrentMenu);
		Assert.Contains(GUI.DrawnElements, e => e.StyleName == "InstructionsHeaderLabelStyle" && e.Text.Length > 0);

		// Skipping the instructions starts the game, which must be the instance registered for
		// that type and show the pause button with no exception label.
		driver.Click("InstructionsSkipLeft");

		Assert.False(GameManager.Instance.IsInMenuMode);
		Assert.Equal(gameType, GameManager.Instance.CurrentGameType);
		Assert.Same(GameManager.Instance.GameModeInstances[gameType], GameManager.Instance.ActiveGameMode);
		Assert.True(IsDrawn("InGamePause"));
		Assert.False(IsDrawn("ExceptionLabel"));
	}

	[Fact]
	public void PassAndPlayStartsFromTheMultiplayerMenu()
	{
		GameDriver driver = Play.NewScene();
		driver.Click("Multiplayer");
		driver.Click("Pass and Play");

		Assert.False(GameManager.Instance.IsInMenuMode);
		Assert.Equal(GameManager.GameType.PASS_AND_PLAY_BEAT_THE_KEEPER, GameManager.Instance.CurrentGameType);
		Assert.Equal(2, GameManager.Instance.players.Count);
	}

	[Fact]
	public void AVolumeSetInOptionsIsKeptOverARestart()
	{
		GameDriver driver = Play.NewScene();
		driver.Click("Options");

		// The sound effects slider, the first one, at four fifths.
		Rect slider = GUI.DrawnElements.First(e => e.Kind == "Slider").ScreenRect;
		// Clicks 80% of the way along the slider and halfway down it, which is expected to set it
		// to 0.8.
		driver.ClickAt(slider.x + slider.width * 0.8f, slider.y + slider.height * 0.5f);

		Play.NewScene(PlayerPrefs.Folder);
		// The fallback of 0.5 would show if the value had not been stored.
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("SoundFXVolume", 0.5f), 3);
	}

	[Fact]
	public void APausedGameStandsStillUntilItIsResumed()
	{
		GameDriver driver = KickSetup.StartFromThePlayMenu("Target");

		driver.Click("InGamePause");
		Assert.Equal(GameMenuPanels.MenuMode.PauseGame, GameMenuPanels.Instance.CurrentMenu);
		float timeLeft = GameManager.Instance.TimeLeft;
		// Two seconds of frames while paused must leave TimeLeft exactly as it was.
		driver.Wait(2f);
		Assert.Equal(timeLeft, GameManager.Instance.TimeLeft);

		driver.Click("ResumeGame");
		Assert.False(GameManager.Instance.IsInMenuMode);
		Assert.True(GameManager.Instance.TimeLeft < timeLeft);
	}

	[Fact]
	public void EscapeOnTheMainMenuAsksToExit()
	{
		GameDriver driver = Play.NewScene();

		// Not pressed again: on the exit screen it ends the process.
		driver.Key(KeyCode.Escape);

		Assert.Equal(GameMenuPanels.MenuMode.Exit, GameMenuPanels.Instance.CurrentMenu);
	}

	[Fact]
	public void TheFreeEditionOpensTheStoreForAProMode()
	{
		// Standard output is captured because the store request is checked through the printed
		// text; the finally restores it even if a click throws.
		TextWriter standardOutput = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			GameDriver driver = Play.NewScene(freeMode: true);
			driver.Click("Play");
			driver.Click("Bend It Like");
		}
		finally
		{
			Console.SetOut(standardOutput);
		}

		Assert.Contains("openMarketUrl", printed.ToString());
		Assert.True(GameManager.Instance.IsInMenuMode);
		Assert.Equal(GameMenuPanels.MenuMode.SelectGameType, GameMenuPanels.Instance.CurrentMenu);
	}
}
