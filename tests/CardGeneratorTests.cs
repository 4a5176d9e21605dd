/*
 * Groups the cards dealt at the start of match-the-cards by type index and expects three types of
 * exactly two cards each.
 */
using System.Linq;
using Xunit;

public class CardGeneratorTests
{
	[Fact]
	public void EachCardHasExactlyOnePartnerOfItsType()
	{
		Play.NewScene();
		GameManager.Instance.StartNewSinglePlayerGame(GameManager.GameType.MATCH_THE_CARDS);

		var types = CardGenerator.Instance.GeneratedCards.GroupBy(card => card.TypeIndex).ToList();

		Assert.Equal(3, types.Count);
		Assert.All(types, type => Assert.Equal(2, type.Count()));
	}
}
