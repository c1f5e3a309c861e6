/*
 * Drives the title and in-round menu through buttons, keys and the console. The answers queued
 * with Answer are read by the game's dialogs and sign-in, and the game's output is checked through
 * the console text or Said. Each test gets a new scene and fresh statics from the Harness
 * constructor. A test must queue its answer before the press or key that opens the dialog.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Harness {
	[Fact]
	public void GivingUpAsksAndYesReturnsToTheTitle() {
		StartRound();
		// The exit button asks once here and the Escape key asks again below, so the question text
		// must appear exactly twice.
		Answer("No");
		Press(Data.menu.exitButton.gameObject);
		Wait(1);
		Assert.Equal(GameState.WAIT, Data.game.state);
		// After "No" the round carries on: still WAIT, with the four slots left as dealt.
		Assert.Equal(4, Data.game.slots.Count);
		Answer("yes");
		Key(KeyCode.Escape);
		Wait(1);
		Assert.Equal(2, Regex.Matches(console.ToString(), "Do you want to give up\\?").Count);
		Assert.Equal(GameState.INIT, Data.game.state);
		Assert.All(Data.game.items, c => Assert.Equal(CardState.INLINE_FIXED, c.GetCard().state));
		Assert.True(Shown(Data.menu.startButton) && Shown(Data.menu.leaderboardButton) && !Shown(Data.menu.exitButton));
		Assert.True(Data.menu.snake.activeInHierarchy && Child("Logo").activeInHierarchy);
		Assert.Equal("", ScoreLabel.text);
	}

	[Fact]
	public void BackOnTheTitleAsksAndYesQuits() {
		Wait(1);
		Answer("n");
		Key(KeyCode.Escape);
		// A "n" leaves the quit flag unset; only the second Escape, answered "Yes", sets it.
		Assert.False(PlayerLoop.quit);
		Answer("Yes");
		Key(KeyCode.Escape);
		Assert.True(PlayerLoop.quit);
		Assert.Equal(2, Regex.Matches(console.ToString(), "Are you sure to quit\\?").Count);
	}

	[Fact]
	public void MenuAsksAndYesDealsANewRound() {
		StartRound();
		Press(Data.menu.dealButton.gameObject);
		Wait(2);
		Answer("y");
		Key(KeyCode.Menu);
		Wait(6);
		Assert.Contains("Would you like to restart?", console.ToString());
		Assert.Empty(Data.game.flip);
		// A fresh deal puts one card in each of the four lines and four in the slots, so 52 - 4 -
		// 4 = 44 stay in the deck and the flip pile is empty.
		Assert.Equal(44, Data.game.flop.Count);
		Assert.All(Data.lines, l => Assert.Single(l.slots));
		Assert.Equal("", ScoreLabel.text);
	}

	[Fact]
	public void LeaderboardSignsInReportsAWinAndShowsTheBoard() {
		Wait(1);
		Answer("n");
		Press(Data.menu.leaderboardButton.gameObject);
		// When the sign-in question is answered "n", pressing the leaderboard only prints the
		// failed-connection toast.
		Assert.Contains("makeText(getApplicationContext, \"Connection failed.\", 0)", Said());
		StartRound();
		Gather(0);
		Drag(BeforeFirst(0), Ring(FirstAngle(0) + 10));
		Assert.Equal(GameState.WIN, Data.game.state);
		int score = Data.score.scoreTarget;
		Assert.True(score > 0);
		Answer("y");
		Press(Data.menu.leaderboardButton.gameObject);
		// Once signed in, the first press reports the won score and then shows the board. The
		// second press only shows the board.
		Assert.Matches("score " + score + " reported to LEADERBOARD_ID\n.*leaderboard LEADERBOARD_ID: " + score + "\n", Said());
		Press(Data.menu.leaderboardButton.gameObject);
		Assert.Equal("[play games] leaderboard LEADERBOARD_ID: " + score + "\n", Said());
	}

	[Fact]
	public void MusicButtonPausesAndContinuesAndTheClipsAlternate() {
		Wait(1);
		Said();
		Press(Child("MusicButton"));
		Assert.Contains("[speaker] pause Music A", Said());
		Wait(1);
		Press(Child("MusicButton"));
		Assert.Contains("[speaker] play Music A", Said());
		// Thirty seconds is 900 frames, enough for Music A to end, and Music B follows without a
		// press.
		Wait(30);
		Assert.Equal("[speaker] play Music B\n", Said());
	}

	[Fact]
	public void SfxButtonMutesAndUnmutesTheSamples() {
		StartRound();
		Press(Child("SfxButton"));
		Said();
		Press(Data.menu.dealButton.gameObject);
		Wait(2);
		Assert.DoesNotContain("[speaker]", Said());
		Press(Child("SfxButton"));
		Press(Data.menu.dealButton.gameObject);
		Wait(2);
		Assert.Contains("[speaker] play one-shot PICK", Said());
	}

	[Fact]
	public void HelpAndCreditsHideTheCardsAndPauseUntilATap() {
		StartRound();
		foreach (string name in new[] { "Help", "Credits" }) {
			Press(Child(name + "Button"));
			Wait(1);
			Assert.True(Child(name + "Screen").activeInHierarchy);
			Assert.Equal(GameState.POPUP, Data.game.state);
			// While a screen is open, the look at the scene lists no card objects.
			Assert.DoesNotContain("Card_", PlayerLoop.Look());
			// Any tap closes the screen. The one on slot 0's card only ends the pause and does not
			// pick the card up.
			Press(Data.game.slots[0].card);
			Assert.False(Child(name + "Screen").activeInHierarchy);
			Assert.Equal(GameState.WAIT, Data.game.state);
			Assert.Contains("Card_", PlayerLoop.Look());
		}
	}

	[Fact]
	public void TheHudShowsWhatTheGameHolds() {
		StartRound();
		Card card = Data.game.slots[2].GetCard();
		Touch(card.transform.position);
		string[] labels = PlayerLoop.Look().Split('\n').Where(l => l.StartsWith("GUI ")).ToArray();
		// The touched slot card lies in no line, so the HUD shows Line -1 and Edge 0, along with
		// the deck counter of 44.
		Assert.Equal(new[] { "GUI FPS: 29", "GUI Selected card ID: " + card.id, "GUI Deck counter: 44", "GUI Line: -1", "GUI Edge: 0", "GUI From: False" }, labels);
	}
}
