/*
 * Plays whole moves through Drag, with Arrange setting the suit and rank of the cards involved,
 * and checks where the cards end up, the score and bonus labels, the sounds and the final state.
 * The ends of a line join a card one rank away of the other colour. Slot 0 refills after each card
 * taken from it. Some moves need the ring's ends to be found through FirstAngle and LastAngle
 * before each drag.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests : Harness {
	static TextMesh PointsLabel => Data.points.GetComponent<TextMesh>();

	static float LastAngle(int _line) => Data.lines[_line].getLast().GetCard().targetAngle;

	[Fact]
	public void ASlotCardJoinsALineEndAndScoresWithTheBonus() {
		StartRound();
		CardObject card = BeforeFirst(0);
		Said();
		Drag(card, Ring(FirstAngle(0) + 8), Ring(FirstAngle(0) + 12));
		Assert.Single(Regex.Matches(Said(), @"vibrate\(20\)"));
		Assert.Equal(card.card, Data.lines[0].getFirst().card);
		Assert.Equal(4, Data.game.slots.Count);
		// The first join scores 20 at bonus x1, and the floating points label shows "+20".
		Assert.Equal(20, Data.score.scoreTarget);
		Assert.Equal("x1", Data.score.bonusLabel.text);
		Assert.Equal("+20", PointsLabel.text);
		Wait(1);
		Assert.Equal(0, PointsLabel.color.a);
		CardObject last = Data.lines[1].getLast();
		CardObject next = Arrange(Data.game.slots[0], OtherColour(last.suit), (last.rank + 1) % 13);
		Drag(next, Ring(LastAngle(1) - 10));
		Assert.Equal(next.card, Data.lines[1].getLast().card);
		Assert.Equal("x2", Data.score.bonusLabel.text);
		// The second join in a row raises the bonus to x2, so the target becomes 20 + 40 = 60.
		Assert.Equal(20 + 10 * 2 * 2, Data.score.scoreTarget);
	}

	[Fact]
	public void ALineEndCardMovesItsWholeLineOrCostsFifty() {
		StartRound();
		Drag(BeforeFirst(0), Ring(FirstAngle(0) + 10));
		CardObject moved = Data.lines[0].getFirst(), last = Data.lines[0].getLast();
		Arrange(Data.lines[1].getFirst(), OtherColour(last.suit), (last.rank + 1) % 13);
		CardObject refill = Data.game.slots[0];
		Drag(last, Ring(FirstAngle(1) + 10));
		Assert.Equal(new[] { moved.card, last.card }, Data.lines[1].slots.Take(2).Select(c => c.card));
		Assert.Equal(3, Data.lines[1].slots.Count);
		Assert.Equal(new[] { refill.card }, Data.lines[0].slots.Select(c => c.card));
		Assert.Equal(20 + (2 + 1) * 20 * 2, Data.score.scoreTarget);
		Wait(1);
		CardObject end = Data.lines[1].getLast();
		Arrange(Data.lines[2].getFirst(), OtherColour(end.suit), (end.rank + 12) % 13);
		// Taking an end card off a longer line costs 50 and clears the bonus: 140 - 50 = 90, which
		// is shown at once.
		Drag(end, Ring(LastAngle(2) - 10));
		Assert.Equal(end.card, Data.lines[2].getLast().card);
		Assert.Equal(2, Data.lines[1].slots.Count);
		Assert.Equal(20 + 120 - 50, Data.score.scoreTarget);
		Assert.Equal("90", ScoreLabel.text);
		Assert.Equal("", Data.score.bonusLabel.text);
	}

	[Fact]
	public void ADropOutsideEveryZoneSendsTheCardBack() {
		StartRound();
		CardObject card = Data.game.slots[1], lone = Data.lines[2].getFirst();
		Said();
		// A slot card dropped nowhere goes back to slot 1 at x 24, face up (FLIPPED).
		Drag(card, new Vector3(10, 10, -100));
		Assert.Contains("play one-shot TOBACK", Said());
		Assert.Equal(card.card, Data.game.slots[1].card);
		Assert.Equal(24, card.card.transform.position.x);
		Assert.Equal(CardState.FLIPPED, card.GetCard().state);
		// A line's only card dropped outside any zone returns to its line as its edge card, on the
		// ring at radius 106.
		Drag(lone, new Vector3(0, 0, -100));
		Assert.Contains("play one-shot PICKUP2", Said());
		Assert.Equal(new[] { lone.card }, Data.lines[2].slots.Select(c => c.card));
		Assert.Equal(CardState.INLINE_EDGE, lone.GetCard().state);
		Assert.Equal(106, lone.GetCard().radius, 2);
	}

	[Fact]
	public void AllCardsInOneLineWinAndAreReportedWhenSignedIn() {
		Wait(1);
		Answer("y");
		Press(Data.menu.leaderboardButton.gameObject);
		StartRound();
		Gather(0);
		Drag(BeforeFirst(0), Ring(FirstAngle(0) + 10));
		Assert.Equal(GameState.WIN, Data.game.state);
		float angle = FirstAngle(0);
		Wait(1);
		Assert.True(FirstAngle(0) < angle - 5);
		Assert.True(Shown(Data.menu.startButton) && Shown(Data.menu.leaderboardButton) && Data.menu.snake.activeInHierarchy);
		Assert.Contains("[play games] score " + Data.score.scoreTarget + " reported to LEADERBOARD_ID", console.ToString());
	}

	[Fact]
	public void TwoLinesThatCannotJoinLose() {
		StartRound();
		Gather(0, 1);
		CardObject lone = Data.lines[1].getFirst(), card = BeforeFirst(1);
		Arrange(Data.lines[0].getFirst(), lone.suit, 5);
		Arrange(Data.lines[0].getLast(), card.suit, 5);
		Drag(card, Ring(FirstAngle(1) + 10));
		Assert.Equal(GameState.LOSE, Data.game.state);
		Assert.Equal("Game Over", ScoreLabel.text);
		Assert.True(Shown(Data.menu.startButton) && Shown(Data.menu.leaderboardButton));
	}

	[Fact]
	public void TheScoreCountsUpInFifthsAndPenaltiesShowAtOnce() {
		StartRound();
		// One frame moves the shown score a fifth of the way: 1250 / 5 = 250. After two seconds it
		// reaches the whole 1,250.
		Data.score.AddPoints(1250);
		PlayerLoop.Frame();
		Assert.Equal("250", ScoreLabel.text);
		Wait(2);
		Assert.Equal("1,250", ScoreLabel.text);
		// A penalty skips the counting and shows at once.
		Data.score.AddPoints(-5);
		Assert.Equal("1,245", ScoreLabel.text);
		Data.score.AddPoints(100);
		PlayerLoop.Frame();
		Data.score.AddPoints(-5);
		Wait(2);
		Assert.Equal("1,440", ScoreLabel.text);
	}

	[Fact]
	public void AFingerDragsACardWithTheSimulatedMouseOff() {
		StartRound();
		// With mouse simulation off, the drag must still go through as a touch.
		Input.simulateMouseWithTouches = false;
		CardObject card = BeforeFirst(2);
		Drag(card, Ring(FirstAngle(2) + 10));
		Assert.Equal(card.card, Data.lines[2].getFirst().card);
	}

	[Fact]
	public void TheRingEndsJoinAcrossTheWrapAndKingToAceAndRefuseOneColour() {
		StartRound();
		CardObject king = Arrange(Data.lines[3].getFirst(), 0, 12);
		CardObject ace = Arrange(Data.game.slots[0], 2, 0);
		Drag(ace, Ring(170));
		Assert.Equal(ace.card, Data.lines[3].getLast().card);
		CardObject first = Arrange(Data.lines[0].getFirst(), 1, 0);
		// A king of suit 3 goes before an ace of suit 1: (0 + 12) % 13 = 12, and 1 >> 1 = 0
		// differs from 3 >> 1 = 1.
		CardObject before = Arrange(Data.game.slots[0], 3, 12);
		Drag(before, Ring(FirstAngle(0) + 10));
		Assert.Equal(before.card, Data.lines[0].getFirst().card);
		CardObject one = Data.lines[1].getFirst();
		// Flipping the low bit keeps the same colour pair, so the join is refused and the card
		// stays in slot 0.
		CardObject same = Arrange(Data.game.slots[0], one.suit ^ 1, (one.rank + 12) % 13);
		Drag(same, Ring(FirstAngle(1) + 10));
		Assert.Single(Data.lines[1].slots);
		Assert.Equal(same.card, Data.game.slots[0].card);
	}
}
