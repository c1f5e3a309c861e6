/*
 * Checks a Line by itself, with bare cards built here instead of through the harness: cards added
 * at either end keep rank order, the ends are marked edge -1 and 1 and the middle card 0, and
 * taking both ends off leaves the middle card at 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LineTests {
	static CardObject Card(int _rank) {
		GameObject card = new GameObject("Card_" + _rank);
		card.AddComponent<Card>();
		return new CardObject(card, 0, _rank);
	}

	[Fact]
	public void EndsKeepTheOrderAndMarkTheEdges() {
		Line line = new Line(2);
		CardObject one = Card(1), two = Card(2), three = Card(3);
		line.addFirst(two);
		Assert.Equal(0, two.GetCard().edge);
		line.addFirst(one);
		line.addLast(three);
		Assert.Equal(new[] { 1, 2, 3 }, line.slots.Select(s => s.rank));
		Assert.Equal(new[] { -1, 0, 1 }, line.slots.Select(s => s.GetCard().edge));
		Assert.Equal(2, three.GetCard().line);
		Assert.Equal(3, line.subLast().rank);
		Assert.Equal(1, line.subFirst().rank);
		Assert.Equal(0, two.GetCard().edge);
	}
}
