/*
 * Checks match-the-cards: kicking two cards of one type scores and adds time, kicking two of
 * different types turns the first back, and matching every card raises the difficulty level.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class MatchCardsTests
{
	static List<PlaneCollide> StartMatchTheCards()
	{
		GameDriver driver = Play.NewScene();
		GameManager.Instance.StartNewSinglePlayerGame(GameManager.GameType.MATCH_THE_CARDS);
		driver.RunFrame();
		return CardGenerator.Instance.GeneratedCards;
	}

	static void Kick(PlaneCollide card)
	{
		Shots.Goal(Shots.Into(card, 0f, 0f));
	}

	[Fact]
	public void TwoCardsOfOneTypeMatchForPointsAndTime()
	{
		List<PlaneCollide> cards = StartMatchTheCards();
		PlaneCollide first = cards[0];
		PlaneCollide partner = cards.Single(card => card != first && card.TypeIndex == first.TypeIndex);
		GameManager game = GameManager.Instance;

		Kick(first);
		// Time is read after the first kick, so only the extra time from the match is measured.
		float time = game.TimeLeft;
		Kick(partner);

		Assert.Equal(10, game.TotalPoints);
		Assert.Equal(5f, game.TimeLeft - time, 3);
		Assert.True(first.IsAlreadyMatched && partner.IsAlreadyMatched);
	}

	[Fact]
	public void TwoCardsOfDifferentTypesTurnTheEarlierOneBack()
	{
		List<PlaneCollide> cards = StartMatchTheCards();
		PlaneCollide first = cards[0];
		PlaneCollide other = cards.First(card => card.TypeIndex != first.TypeIndex);

		Kick(first);
		Assert.True(first.TurnedAlready);
		Kick(other);

		Assert.False(first.TurnedAlready);
		Assert.True(other.TurnedAlready);
		Assert.Equal(0, GameManager.Instance.TotalPoints);
	}

	[Fact]
	public void MatchingAllCardsMovesToTheNextStage()
	{
		List<PlaneCollide> cards = StartMatchTheCards().ToList();

		// Ordered by type, the two partners of each pair are kicked one after the other, so every
		// second kick is a match and the level stays 0 until the last kick.
		foreach (PlaneCollide card in cards.OrderBy(card => card.TypeIndex))
		{
			Assert.Equal(0, GameManager.Instance.GameDifficultyLevel);
			Kick(card);
		}

		Assert.Equal(1, GameManager.Instance.GameDifficultyLevel);
	}
}
