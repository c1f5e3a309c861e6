/*
 * On the title, after a second, checks that all 52 cards lie face up on the ring with the right
 * face. The ring keeps turning, the menu shows only the title buttons, and exactly one
 * interstitial has been shown.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TitleTests : Harness {
	[Fact]
	public void TheTitleFansTheFacesRoundTheTurningRing() {
		Wait(1);
		Card[] cards = Data.game.items.Select(i => i.GetCard()).ToArray();
		float[] angles = cards.Select(c => c.rotationZ).ToArray();
		Wait(1);
		Assert.Equal(52, cards.Length);
		for (int i = 0; i < 52; i++) {
			Vector3 p = cards[i].transform.position;
			Assert.Equal(cards[i].name, cards[i].GetComponent<SpriteRenderer>().sprite.name);
			// Each card's distance from the centre is the ring radius of 106, and its rotation
			// grows by more than a degree each second.
			Assert.Equal(106, Mathf.Sqrt(p.x * p.x + p.y * p.y), 2);
			Assert.True(cards[i].rotationZ > angles[i] + 1);
		}
		Assert.True(Shown(Data.menu.startButton));
		Assert.True(Shown(Data.menu.leaderboardButton));
		Assert.False(Shown(Data.menu.exitButton));
		Assert.False(Shown(Data.menu.dealButton));
		Assert.False(Shown(Data.menu.undoButton));
		Assert.Single(Regex.Matches(console.ToString(), "interstitial shown"));
	}
}
