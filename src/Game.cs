/*
 * Runs the card game as a state machine over state. Start builds one Card object per suit and
 * rank, shuffles them and fans them into a slowly turning demo circle (INIT). Starting play spins
 * the cards away, and their completion sets START. Update then reshuffles, deals one card into
 * each of four Lines and passes through DEAL and SLIDE to WAIT. Each frame Update advances
 * whichever state waits for card tweens, refills the four slots from flop, and linesUpdate lays
 * the lines round the circle and detects a win or loss. flop, flip and slots are the shared piles
 * that the Deal and Undo buttons move cards between.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class Game : MonoBehaviour {

	public GameState state;
	public GameObject deckPivot;
	
	private void Awake() {
		// Registering in Awake lets other components reach Data.game from their own Start and
		// Update.
		Data.game = this;
	}
	
	private void Start () {
		items = new List<CardObject>();
		for (int suit = 0; suit < Data.SUITS; ++suit) {
			for (int rank = 0; rank < Data.RANKS; ++rank) {
				// id is unique per suit and rank pair: suit 1, rank 3 gives 1 * RANKS + 3.
				int id = suit * Data.RANKS + rank;
				GameObject itemGo = new GameObject("Card_" + id.ToString());
				itemGo.AddComponent<Card>();
				itemGo.GetComponent<Card>().MakeCard(suit);
				items.Add(new CardObject(itemGo, suit, rank));
			}
		}

		demoInit();
		
		state = GameState.INIT;
	}

	/// <summary>
	/// Returns from a game to the title: it shows the snake and logo, resets the buttons and score,
	/// refans the cards into the demo circle and sets INIT.
	/// </summary>
	public void BackToStart() {
		Data.menu.snake.SetActive(true);
		
		Data.menu.undoButton.SwitchOff();
		Data.menu.dealButton.SwitchOff();
		Data.menu.startButton.SwitchOn();
		Data.menu.leaderboardButton.SwitchOn();
		Data.menu.exitButton.SwitchOff();
		
		Data.menu.transform.FindChild("Logo").gameObject.SetActive(true);
		
		Data.score.Reset();
		demoInit();
		
		state = GameState.INIT;
	}
	
	public List<CardObject> items;

	public DataList<CardObject> flip;
	public DataList<CardObject> flop;
	public DataList<CardObject> slots;
		
	public void shuffle() {
		// Fisher-Yates: each card swaps with itself or a later one, so every order is equally likely.
		for (int i = 0; i < 51; ++i) {
			// Random.Range's integer upper bound is exclusive, so i + j stays between i and
			// CARDS_TOTAL - 1.
			int j = Random.Range(0, Data.CARDS_TOTAL - i);
			CardObject tmp = items[i];
			items[i] = items[i + j];
			items[i + j] = tmp;
		}
		
		// flop is rebuilt in shuffled order, and each Card.id is set to its new position.
		// deckReset and demoInit use that id for z stacking, and cardsTweening passes it to
		// HOTween.IsTweening.
		flop = new DataList<CardObject>();
		for (int k = 0; k < Data.CARDS_TOTAL; ++k) {
			Card card = items[k].GetCard();
			card.id = k;
			flop.Add(items[k]);
		}
		
		Data.deckCounter = Data.CARDS_TOTAL;
		
		flip = new DataList<CardObject>();
	}

	public void deckReset() {
		for (int f = 0; f < Data.CARDS_TOTAL; ++f) {
			Card card = flop[f].GetCard();
			card.radius = Data.cardRadius;
			// Each card sits further back by id / CARDS_TOTAL of cardThickness, so the whole deck
			// spans one card thickness.
			card.SetPosition(Data.cardDeckOffsetX, Data.cardDeckOffsetY, Data.cardPosDeckZ - (card.id * Data.cardThickness / Data.CARDS_TOTAL));
			card.SetAngles(0f, 0f, 0f, true);
			card.SetState(CardState.HIDDEN);
		}
		
		Data.lines = new List<Line>();
		// Each of the four lines starts with one card popped from flop, so deckCounter drops by
		// four.
		for (int i = 0; i < 4; ++i) {
			Data.lines.Add(new Line(i));
			CardObject card = flop.Pop();
			card.GetCard().tweenToLine(true);
			Data.lines[i].addFirst(card);
			Data.deckCounter--;
		}
		
		slots = new DataList<CardObject>();
		
		Data.score.Reset();
		// DEAL makes Update call SlideSlots once no card is tweening, which leads through SLIDE to
		// WAIT, where the slots get filled.
		Data.game.state = GameState.DEAL;
		gin.ShowLayer("Cards", true);
	}
	
	public void demoInit() {
		Data.menu.undoButton.SwitchOff();
		Data.menu.dealButton.SwitchOff();

		shuffle();
		
		for (int i = 0; i < Data.CARDS_TOTAL; ++i) {
			Card card = items[i].GetCard();
			card.radius = Data.cardRadius;
			card.SetPosition(0f, -34f, Data.cardPosDeckZ - (card.id * Data.cardThickness / Data.CARDS_TOTAL));
			card.SetAngles(0f, 0f, 0f, true);
			// Spreads the cards evenly round a full turn starting at 90 degrees, with card i
			// placed i / CARDS_TOTAL of a turn further round.
			card.targetAngle = 90f - i * 360f / Data.CARDS_TOTAL;
			card.SetState(CardState.INLINE_FIXED);
		}
	}

	/// <summary>
	/// Each card's one-second turn to 90 degrees ends by calling onDeckReset, which sets START so
	/// that Update runs resetGame.
	/// </summary>
	public void demoStop() {
		foreach (CardObject item in items) {
			item.GetCard().SetState(CardState.HIDDEN);
			HOTween.To(item.GetCard(), 1f, new TweenParms()
			           .Prop("rotationY", 90f)
			           .Ease(EaseType.EaseOutCubic)
			           .OnComplete(onDeckReset));
		}
	}
		
	void onDeckReset() {
		Data.game.state = GameState.START;
	}

	/// <summary>
	/// Undo pops every flipped card back onto flop and clears its line, slot and edge. Each card's
	/// tween is delayed by i / 30 s, so the third card returned starts after 2/30 s, and each move
	/// runs 8/30 s.
	/// </summary>
	public void reFlop() {
		int i = 0;
		while (flip.Count > 0) {
			CardObject item = flip.Pop();
			flop.Add(item);
			Card card = item.GetCard();
			card.radius = 34f;
			card.rotationY = 0f;
			card.line = -1;
			card.slot = -1;
			card.edge = 0;
			card.tweenReFlop(i * 1f / 30f, 8f / 30f);
			i++;
		}
		
		Data.SfxPlayer.Play(SfxSample.SHUFFLE);
	}
	
	void Update() {
		switch (state) {
		case GameState.WAIT:
			buttonUpdate();
			// Deals one card per pass. The new card enters slot 3, and DEAL then calls SlideSlots
			// to pack the slots forward. SLIDE returns to WAIT, and this repeats until four slots
			// are full or flop is empty.
			if (!cardsTweening() && slots.Count < 4 && flop.Count > 0) {
				CardObject card = flop.Pop();
				card.GetCard().slot = 3;
				card.GetCard().tweenFlop();
				
				slots.Add(card);
				
				state = GameState.DEAL;
			}
			break;

		case GameState.INIT:
			foreach (CardObject item in items) {
				item.GetCard().targetAngle += 10f * Time.deltaTime;
			}
			break;
		
		case GameState.START:
			resetGame();
			state = GameState.WAIT;
			return;
		
		case GameState.SLIDE:
			if (!cardsTweening()) {
				state = GameState.WAIT;
			}
			break;
		
		case GameState.DEAL:
			if (!cardsTweening()) {
				SlideSlots();
			}
			break;
		
		case GameState.DRAGGING:
			break;
		
		case GameState.FLIP:
			if (!cardsTweening()) {
				state = GameState.WAIT;
			}
			break;

		case GameState.BACKFLIP:
			if (!cardsTweening()) {
				// After a back-flip, the new top of flip is shown face up and the flop card under
				// the top one is hidden.
				if (Data.game.flip.Count > 0) {	
 					Data.game.flip[Data.game.flip.Count - 1].GetCard().SetState(CardState.FLIPPED);
 				}
				if (flop.Count > 1) {
					flop[flop.Count - 2].GetCard().SetState(CardState.HIDDEN);
				}
				state = GameState.WAIT;
			}
			break;
		
		case GameState.REFLOP:
			if (!cardsTweening()) {
				Data.SfxPlayer.Stop();
				state = GameState.WAIT;
			}			
			break;
		
		case GameState.BACK_TO_FLIP:
			if (!cardsTweening()) {
				state = GameState.WAIT;
			}
			break;
		
		case GameState.BACK_TO_LINE:
			if (!cardsTweening()) {
 				if (Data.game.flip.Count > 0) {
 					Data.game.flip[Data.game.flip.Count - 1].GetCard().SetState(CardState.FLIPPED);
 				}
				state = GameState.WAIT;
			}
			break;

		case GameState.END:
			break;
		
		case GameState.WIN:
			// WIN turns the circle the opposite way to INIT's +10 degrees per second.
			foreach (CardObject item in items) {
				item.GetCard().targetAngle -= 10f * Time.deltaTime;
			}
			break;
		
		case GameState.LOSE:
			break;
		
		case GameState.POPUP:
			break;
		}
		
		// Runs after every state except START, which returns before reaching it.
		linesUpdate();
	}
	
	/// <summary>
	/// fin is set once flop and flip are both empty, and it stays set until resetGame clears it, so
	/// the buttons stop changing.
	/// </summary>
	public void buttonUpdate() {
		if (Data.fin) {
			return;		
		}
		
		// Deal or Undo
		if (flop.Count == 0) {
			Data.menu.dealButton.SwitchOff();
			
			if (flip.Count == 0) {
				Data.fin = true;
				
				Data.menu.undoButton.SwitchOff();
				Data.menu.dealButton.SwitchOff();
			}
			else {
				Data.menu.undoButton.SwitchOn();
			}
		}
		else {
			if (flip.Count == 0) {
				Data.menu.undoButton.SwitchOff();
			}
			else {
				Data.menu.undoButton.SwitchOn();
			}
			Data.menu.dealButton.SwitchOn();
		}
	}

	public void resetGame() {
		Data.playerDragging = false;
		Data.draggedCard = null;
		Data.fin = false;
		
		Data.SfxPlayer.Play(SfxSample.DEAL);
		shuffle();
		deckReset();
	}
		
	/// <summary>
	/// Returns true as soon as HOTween reports any card id as tweening, and false while items has
	/// not been built.
	/// </summary>
	bool cardsTweening() {
		if (items == null) {
			return false;
		}
		
		bool tweening = false;
		foreach (CardObject item in items) {
			if(HOTween.IsTweening(item.GetCard().id)) {
				tweening = true;
				break;
			}
		}
		return tweening;
	}
	
	void linesUpdate() {
		if (state == GameState.WIN || state == GameState.LOSE || 
			state == GameState.INIT || state == GameState.END ||
			state == GameState.POPUP) {
			return;	
		}
		
		List<int> availableLines = new List<int>();
		for (int i = 0; i < 4; ++i) {
			if (Data.lines[i].slots.Count > 0) {
				availableLines.Add(i);
			}
		}
		
		// A win or loss is judged only once every card is in a line.
		if (flop.Count == 0 && flip.Count == 0 && slots.Count == 0) {
			if (availableLines.Count == 2) {
				CardObject line0_first = Data.lines[availableLines[0]].getFirst();
				CardObject line0_last = Data.lines[availableLines[0]].getLast();
				CardObject line1_first = Data.lines[availableLines[1]].getFirst();
				CardObject line1_last = Data.lines[availableLines[1]].getLast();
				
				bool lose = true;
				// Two lines can still join when their suit pairs differ (suit / 2 puts suits 0–1
				// against 2–3) and the ranks run on with wrap-around. If line0 ends on rank 12 and
				// line1 starts on rank 0, then 0 - 12 = -12, which counts as a run.
				if (line0_last.suit / 2 != line1_first.suit / 2) {
					if (line1_first.rank - line0_last.rank == 1 ||
						line1_first.rank - line0_last.rank == -12) {
						lose = false;
					}
				}
				
				if (line0_first.suit / 2 != line1_last.suit / 2) {
					if (line1_last.rank - line0_first.rank == -1 ||
						line1_last.rank - line0_first.rank == 12) {
						lose = false;
					}
				}
				
				if (lose && !cardsTweening()) {
					Data.SfxPlayer.Play(SfxSample.TOBACK);

					Data.score.Reset();
					
					Data.menu.startButton.SwitchOn();
					Data.menu.leaderboardButton.SwitchOn();
					Data.menu.exitButton.SwitchOff();
					
					Data.score.GameOver();
					
					state = GameState.LOSE;
					return;
				}
			}

			// A single remaining line is a win.
			if (availableLines.Count == 1 && !cardsTweening()) {
				foreach (Line line in Data.lines) {
					line.winAngles();
				}
				
				Data.SfxPlayer.Play(SfxSample.PAH, false);
				
				Data.menu.startButton.SwitchOn();
				Data.menu.leaderboardButton.SwitchOn();
				Data.menu.exitButton.SwitchOff();
				
				Data.bonus = 0;
				Data.score.bonusLabel.text = string.Empty;
				
				Data.menu.snake.SetActive(true);
					
				if (Social.localUser.authenticated) {
					Social.ReportScore(Data.score.scoreTarget, "LEADERBOARD_ID", report);
				}
					
				state = GameState.WIN;
				return;
			}
		}
		
		if (!Data.playerDragging && state != GameState.WIN) {
			foreach (Line line in Data.lines) {
				line.update();
			}
			
			// For example, sizes 5, 3, 0 and 4 with a step of 10 use 120 degrees. With three
			// non-empty lines, freeAngle is then (360 - 120) / 3 = 80.
			float linesSum = Data.lines[0].size + Data.lines[1].size 
							+ Data.lines[2].size + Data.lines[3].size;
			float linesSumAngle = linesSum * Data.cardAngleStep;
		
			// availableLines is never empty here while at least one line holds a card; with zero
			// lines this would divide by zero.
			float freeAngle = (360f - linesSumAngle) / availableLines.Count;
			
			float angleOffset = Data.lines[0].size * Data.cardAngleStep / 2f;
			for (int i = 0; i < 4; ++i) {
				Data.lines[i].angleOffset = angleOffset;
				if (Data.lines[i].slots.Count > 0) {
					angleOffset -= Data.lines[i].size * Data.cardAngleStep;
					angleOffset -= freeAngle;
				}
			}
			
			foreach (Line line in Data.lines) {
				line.angles();
			}
		}
	}
	
	void report(bool success) {
	}
	
	/// <summary>
	/// Deal moves the leftmost slot card onto flip and slides the rest forward. It also clears the
	/// bonus chain and costs 5 points.
	/// </summary>
	void OnDealButtonPressed() {
		if (state != GameState.WAIT) {
			return;
		}
		
		CardObject card = slots[0];
		card.GetCard().tweenFlip();
		flip.Add(card);
		
		slots.RemoveAt(0);
		SlideSlots();
		
		Data.bonus = 0;
		Data.score.bonusLabel.text = string.Empty;
		Data.score.AddPoints(-5);
	}
	
	void OnUndoButtonPressed() {
		reFlop();
	}
		
	public void SlideSlots() {
		state = GameState.SLIDE;
		int i = 0;
		foreach (CardObject item in slots) {
			Card card = item.GetCard();
			// Only cards whose slot index changed get a tween, so a card already in place does not
			// restart its move.
			if (card.slot != i) {
				card.slot = i;
				card.tweenMoveToSlot();
			}	
			i++;
		}
	}
	
}
