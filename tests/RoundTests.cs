/*
 * Checks a round's deal and the deck buttons. StartRound deals it, and the Deal and Undo buttons
 * are pressed with time left for the cards to fly. The counts of the lists in Data.game, the deck
 * counter and the card positions are then checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Harness {
	[Fact]
	public void StartDealsOneCardALineAndFillsTheSlots() {
		StartRound();
		Assert.All(Data.lines, l => Assert.Single(l.slots));
		Assert.Equal(4, Data.game.slots.Count);
		// 52 - 4 line cards - 4 slot cards = 44 left in the deck.
		Assert.Equal(44, Data.game.flop.Count);
		Assert.Equal(44, Data.deckCounter);
		Assert.Equal(GameState.WAIT, Data.game.state);
		Assert.True(Shown(Data.menu.exitButton) && Shown(Data.menu.dealButton));
		Assert.False(Shown(Data.menu.startButton) || Shown(Data.menu.leaderboardButton));
		Assert.False(Data.menu.snake.activeInHierarchy || Child("Logo").activeInHierarchy);
		Assert.Equal("", ScoreLabel.text);
		Assert.Equal("", Data.score.bonusLabel.text);
		// At least one of thirty shuffles must leave some card at its old index, so the shuffle
		// can leave a card where it was.
		Assert.Contains(Enumerable.Range(0, 30), _ => {
			CardObject[] before = Data.game.items.ToArray();
			Data.game.shuffle();
			return before.Where((c, k) => c.card == Data.game.items[k].card).Any();
		});
	}

	[Fact]
	public void DealSendsSlotZeroToTheFlipPileForFivePoints() {
		StartRound();
		CardObject first = Data.game.slots[0];
		Press(Data.menu.dealButton.gameObject);
		// The deal's 5-point cost shows at once, without counting, and clears the bonus.
		Assert.Equal("-5", ScoreLabel.text);
		Assert.Equal("", Data.score.bonusLabel.text);
		Wait(2);
		Assert.Equal(new[] { first.card }, Data.game.flip.Select(c => c.card));
		// Slot 0's card goes to the flip pile at x 120. The deck then gives one card to refill the
		// slots, leaving 43.
		Assert.Equal(120, first.card.transform.position.x);
		Assert.Equal(4, Data.game.slots.Count);
		Assert.Equal(43, Data.game.flop.Count);
		Assert.True(Shown(Data.menu.undoButton));
	}

	[Fact]
	public void UndoReturnsTheFlipPileFaceDownAndStopsTheShuffle() {
		StartRound();
		Press(Data.menu.dealButton.gameObject);
		Wait(2);
		Press(Data.menu.dealButton.gameObject);
		Wait(2);
		CardObject[] flipped = Data.game.flip.ToArray();
		Said();
		Press(Data.menu.undoButton.gameObject);
		Wait(2);
		Assert.Empty(Data.game.flip);
		Assert.Equal(44, Data.game.flop.Count);
		Assert.Equal(44, Data.deckCounter);
		// Undo turns the flipped cards face down and stacks them at x -120. The shuffle sound
		// starts and then stops.
		Assert.All(flipped, c => Assert.Equal("Card_52", c.card.GetComponent<SpriteRenderer>().sprite.name));
		Assert.All(flipped, c => Assert.Equal(-120, c.card.transform.position.x));
		Assert.Matches("play SHUFFLE(.|\n)*stop SHUFFLE", Said());
		Assert.Equal(GameState.WAIT, Data.game.state);
	}
}
