/*
 * Holds one row of cards in a list that only ever grows or shrinks at its ends, and every change
 * recomputes the edge markers. Game.linesUpdate calls update() to set size and card states,
 * assigns angleOffset, and then calls angles() to turn list positions into target angles on the
 * circle.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class Line {

	public List<CardObject> slots;
	public int id;
	public float angle;
	public float angleOffset;
	public int size = 2;
	
	public Line(int _id) {
		slots = new List<CardObject>();
		id = _id;
		angle = 90f;
	}
	
	public CardObject getFirst() {
		if (slots.Count > 0) {
			return slots[0];
		}
		return default(CardObject);
	}
	
	public CardObject getLast() {
		if (slots.Count > 0) {
			return slots[slots.Count - 1];
		}
		return default(CardObject);
	}
	
	/// <summary>
	/// Adding a card also records this line's id on the card.
	/// </summary>
	public void addFirst(CardObject _o) {
		_o.GetCard().line = id;
		slots.Insert(0, _o);
		updateEdges();
	}
	
	public void addLast(CardObject _o) {
		_o.GetCard().line = id;
		slots.Add(_o);
		updateEdges();
	}
	
	/// <summary>
	/// The line must not be empty, because slots[0] throws on an empty list; the same holds for
	/// subLast.
	/// </summary>
	public CardObject subFirst() {
		CardObject card =slots[0];
		slots.RemoveAt(0);
		updateEdges();
		return card;
	}

	public CardObject subLast() {
		CardObject card = slots[slots.Count - 1];
		slots.RemoveAt(slots.Count - 1);
		updateEdges();
		return card;
	}
	
	void updateEdges() {
		// Marks edges as -1 for the first card, 1 for the last and 0 for the rest; a single card
		// keeps 0.
		if (slots.Count > 0) {
			foreach (CardObject item in slots) {
				item.GetCard().edge = 0;
			}
			
			if (slots.Count > 1) {
			    slots[0].GetCard().edge = -1;
			    slots[slots.Count - 1].GetCard().edge = 1;
			}
		}
	}
	
    public void winAngles() {
        int counter = 0;
		foreach (CardObject item in slots) {
			Card card = item.GetCard();
		    card.SetState(CardState.INLINE_FIXED);
			// On a win, each card is fixed one full-circle step (360 / CARDS_TOTAL) behind the
			// previous one.
			card.targetAngle = angle + angleOffset - (counter++) * 360f / Data.CARDS_TOTAL;
		}
    }

	public void angles() {
		foreach (CardObject item in slots) {
			int index = slots.IndexOf(item);
			// Index 0 sits at angle + angleOffset, index 1 two steps back, and index 2 three steps
			// back, leaving a gap of one step after the first card.
			item.GetCard().targetAngle = angle + angleOffset - ((index > 0 ? index+1 : 0) * Data.cardAngleStep);
		}
	}
	
	public void update() {
		// size becomes the card count when there are two or more cards, and 0 otherwise: four
		// cards give 4, one card gives 0.
		size = 0;
		foreach (CardObject item in slots) {
			int index = slots.IndexOf(item);
			item.GetCard().SetState(CardState.INLINE_FIXED);
			if (index > 0) {
				size = index + 1;
			}
		}
		if (slots.Count > 0) {
			slots[0].GetCard().SetState(CardState.INLINE_EDGE);
			slots[slots.Count - 1].GetCard().SetState(CardState.INLINE_EDGE);
		}
	}
}
