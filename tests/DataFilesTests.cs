/*
 * Opens how-to-play, generates each of its five stages and reads the single message label drawn
 * for it, expecting a non-blank, distinct message for every stage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataFilesTests
{
	[Fact]
	public void HowToPlayHasAMessageForEachOfItsStages()
	{
		GameDriver driver = Play.NewScene();
		driver.Click("How to Play");

		List<string> messages = new List<string>();
		for (int stage = 0; stage < 5; stage++)
		{
			GameManager.Instance.GenerateLevel(stage);
			// A frame is run so the GUI draws the new stage before its label is read.
			driver.RunFrame();
			messages.Add(GUI.DrawnElements.Single(e => e.StyleName == "MessageLabelStyle").Text);
		}

		Assert.Equal(GameManager.GameType.HOW_TO_PLAY, GameManager.Instance.CurrentGameType);
		Assert.DoesNotContain(messages, string.IsNullOrWhiteSpace);
		Assert.Equal(5, messages.Distinct().Count());
	}
}
