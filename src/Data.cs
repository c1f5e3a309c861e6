/*
 * Holds the game's shared tuning constants and the mutable static fields every script reads and
 * writes, such as the lines, the current drag and the audio settings. DataList adds Pop and Shift
 * to List, and CardObject pairs a suit and rank with its card GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class DataList <T> : List <T> {
	/// <summary>
	/// Pop and Shift return default(T) on an empty list instead of throwing.
	/// </summary>
	public T Pop () {
		if (this.Count > 0) {
			T _t = this[this.Count-1];
			Remove(_t);
			return _t;
		} else {
			return default(T);
		}
	}
	public T Shift () {
		if (this.Count > 0) {
			T _t = this[0];
			Remove(_t);
			return _t;
		} else {
			return default(T);
		}
	}	
}

public class Data {
	public static float heightScaleRatio = 1;
	public static float diffRatio = 1;

	
	/// <summary>
	/// Ring radius.
	/// </summary>
	public const float cardRadius = 106;
	public const float cardScale = .45f;
	public const float cardPosDeckZ = -100;
	public const float cardPosRingZ = -110;
	public const float cardDragZ = -120;
	public const float cardMoveLineRatio = 6f;
	public const float cardAngleStep = 5;
	/// <summary>
	/// Spread across 52 cards in the deck depth formulas, so each card is 8/52 of a unit apart.
	/// </summary>
	public const float cardThickness = 8f;
	public const float cardAX = 180;
	public const float cardAY = 5;
	public const float cardDeckStep = 48;
	public const float cardDeckOffsetX = -120;
	public const float cardDeckOffsetY = -184;
	public const float cardDeckOffset = 34;

	public const long vibraTime = 20L;
	
	public const int SUITS = 4;
	public const int RANKS = 13; 
	public const int CARDS_TOTAL = 52;
	
	public static Sprite[] cardSprites;
	public static string[] cardSpritesNames;
	public static Material cardSpritesMaterial;
	public static Shader cardSpritesShader;
			

	public static List<Line> lines;
		
	public static Sfx SfxPlayer;
	public static Music MusicPlayer;
	
	public static Main main;
	public static Game game;
	public static Menu menu;
	public static Score score;
	public static Points points;
	public static GameState popupGameState;
	
	public static bool fin;
	public static bool auto;
	public static bool playerDragging;
	public static bool draggedFromLine;
	/// <summary>
	/// -1 means no source line is set.
	/// </summary>
	public static int draggedCardLine = -1;
	public static int draggedCardEdge;
	public static Card draggedCard;
	public static bool buzzed;
	public static bool mouseDown;
	/// <summary>
	/// lineValid -1 means no valid drop; edgeValid is -1 for a line's first end, 1 for its last
	/// end, and 0 for none.
	/// </summary>
	public static int lineValid = -1;
	public static int edgeValid;
	public static int deckCounter;
	public static int bonus;
	public static int selectedCardId = -1;
	
	public static float mX;
	public static float mY;
	public static float dmX;
	public static float dmY;
	public static float dX;
	public static float dY;
	
	public static bool musicOn = true;
	public static float musicVol = .75f;
	public static bool sfxOn = true;

}

public struct CardObject {
	public int suit;
	public int rank;
	public GameObject card;
	
	/// <summary>
	/// Suit and rank default to -1 when not given.
	/// </summary>
	public CardObject (GameObject _card, int _suit = -1, int _rank = -1) {
		suit = _suit;
		rank = _rank;
		card = _card;
	}
	
	public Card GetCard () {
		// Looks up the component on every call.
		return card.GetComponent<Card>();
	}
}
