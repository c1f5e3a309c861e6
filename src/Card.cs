/*
 * Drives one playing card. MakeCard builds its renderer and collider and stacks it face down on
 * the deck. SetState decides which states take clicks and drags, and Update re-applies the stored
 * rotation each frame, swapping between the back sprite and the face sprite according to
 * orientation. A press starts a drag only while the game waits; OnMouseDrag tests each of the four
 * lines for a legal drop at either end, and OnMouseUp moves cards and scores. Cross-card state
 * lives in the static Data fields, and the tween methods animate moves with HOTween and set the
 * next state when they complete.
 */
using UnityEngine;
using Holoville.HOTween;

public class Card : MonoBehaviour, IToucher {
	public int id;
	public CardState state;
	public bool draggable;
	public int line;
	/// <summary>
	/// Its sign is compared with Data.edgeValid (-1 first end, 1 last end) to decide which end of
	/// the source line cards are taken from.
	/// </summary>
	public int edge;
	public int slot;
	public float radius;
	/// <summary>
	/// Ring angle that rotoCircle eases toward; the targetAngle values of a line's end cards also
	/// define the drop windows in OnMouseDrag.
	/// </summary>
	public float targetAngle;
	public float rotationX;
	public float rotationY;
	public float rotationZ;
	bool facingFront;
	SpriteRenderer sr;
	BoxCollider2D box;
	public Tweener tween;
	/// <summary>
	/// Tweened from 0 to 1 only to obtain a timed OnComplete callback.
	/// </summary>
	[HideInInspector] public float fakeTween;
	
	public void MakeCard (int _id) {
		id = _id;
		sr = gameObject.AddComponent<SpriteRenderer>();
		// "Card_52" is the sprite Update shows whenever the card faces away, so new cards start
		// showing it.
		sr.sprite = Data.cardSprites[System.Array.IndexOf(Data.cardSpritesNames, "Card_52")];
		gameObject.transform.localScale = new Vector3(Data.cardScale,-Data.cardScale,1);
		gameObject.GetComponent<Renderer>().material = Data.cardSpritesMaterial;
		gameObject.GetComponent<Renderer>().material.shader = Data.cardSpritesShader;
		box = gameObject.AddComponent<BoxCollider2D>();
		gameObject.transform.SetParent(Data.game.deckPivot.transform);
		gameObject.layer = LayerMask.NameToLayer("Cards");
		
		radius = Data.cardRadius;
		line = -1;
		edge = 0;
		slot = -1;
		targetAngle = 0;
		draggable = false;
		SetState(CardState.HIDDEN);
		rotationX = rotationY = rotationZ = 0;
		// Spreads the 52 cards over one unit of depth, e.g. id 26 gets -100 - 26/52 = -100.5, so
		// no two deck cards share a z.
		SetPosition(Data.cardDeckOffsetX, Data.cardDeckOffsetY, Data.cardPosDeckZ-id*1f/Data.CARDS_TOTAL);
	}
	
	public void SetZ (float _z) {
		Vector3 v = gameObject.transform.position;
		v.z = _z;
		gameObject.transform.position = v;
	}
	
	public void SetPosition (float _x, float _y, float _z = 0) {
		// A z of 0 means "use deck depth", so z = 0 itself can never be set; rotoCircle passes 0
		// and therefore places ring cards at cardPosDeckZ.
		gameObject.transform.position = new Vector3(_x,_y,(_z == 0) ? Data.cardPosDeckZ : _z);
	}
	
	public void SetAngles (float _x, float _y, float _z, bool _absolute = true) {
		if (_absolute) {
			// Absolute mode resets to identity first, so repeated calls every frame do not
			// accumulate rotation.
			gameObject.transform.eulerAngles = new Vector3(0,0,0); 
		}
		gameObject.transform.Rotate(Vector3.forward,_z,Space.World);
		gameObject.transform.Rotate(Vector3.up,_y, Space.World);
		gameObject.transform.Rotate(Vector3.right,_x, Space.World);
		this.rotationX = _x;
		this.rotationY = _y;
		this.rotationZ = _z;
	}
	
	void rotoCircle (bool _demo = false) {
		// rotationZ is stored 90° behind the position angle, so the error is target - (rotationZ +
		// 90), wrapped into [-180, 180) so the card turns the short way. Example: target 10,
		// rotationZ 180 gives -260, wrapped to +100.
		float diff = targetAngle - rotationZ - 90;
		if (diff < -180) diff += 360;
		if (diff >= 180) diff -= 360;
		// Proportional easing: at 60 fps each frame covers 6/60 = 10% of the remaining angle.
		rotationZ += diff * Data.cardMoveLineRatio * Time.deltaTime;
		this.SetPosition(
			radius * Mathf.Cos( (rotationZ + 90) * Mathf.Deg2Rad),
			radius * Mathf.Sin( (rotationZ + 90) * Mathf.Deg2Rad),
			0);
		SetAngles(rotationX,rotationY,rotationZ, true);
	}
	
	public void SetState (CardState _state) {
		state = _state;
		// Every state starts non-draggable with its collider off; only the cases below turn them
		// back on.
		draggable = false;
		box.enabled = false;
		switch (state) {
		case CardState.FLIPPED :
			draggable = true;
			box.enabled = true;			
			// When a new card becomes FLIPPED, the entry just below the end of Data.game.flip goes
			// back to HIDDEN, which turns its collider off.
			if (Data.game.flip.Count > 1) Data.game.flip[Data.game.flip.Count - 2].GetCard().SetState(CardState.HIDDEN);
			break;
		case CardState.IN_DECK :
			box.enabled = true;
			break;
		case CardState.DEALING :
			// cardAX 180 and cardAY 5 are the tilt used for dealt and ring cards.
			rotationX = Data.cardAX;
			rotationY = Data.cardAY;
			break;
		case CardState.FLIPPING :
			break;
		case CardState.FLOPPING :
			break;
		case CardState.MOVE_BACK_FLIPPED :
			break;
		case CardState.MOVE_BACK_LINE :
			rotationX = Data.cardAX;
			rotationY = Data.cardAY;
			break;
		case CardState.HIDDEN :
			break;
		case CardState.DRAGGING :
			draggable = true;
			// Lifts the card to cardDragZ (-120), the most negative of the deck, ring and drag
			// depths.
			Vector3 v = gameObject.transform.position;
			v.z = Data.cardDragZ;
			gameObject.transform.position = v;
			break;
		case CardState.INLINE_EDGE :
			draggable = true;
			box.enabled = true;
			break;
		case CardState.INLINE_FIXED :
			rotationX = Data.cardAX;
			rotationY = Data.cardAY;
			break;
		}
	}
	
	void buzz () {
		// Calls the Android vibrator service through JNI; any exception, such as on a platform
		// without these classes, is swallowed.
		try {		//Vibration
			AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			if (activityClass != null) {
				AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
				
				if (activity != null) {
					AndroidJavaObject vibrator = activity.Call<AndroidJavaObject>("getSystemService", "vibrator");
					if (vibrator != null) {
						vibrator.Call("vibrate", Data.vibraTime);
						vibrator.Dispose();
					}
					activity.Dispose();
				}
				activityClass.Dispose();
			}
		} catch (System.Exception) {}
		// Set even when vibration fails, so a drag buzzes once per valid target until OnMouseDrag
		// clears the flag.
		Data.buzzed = true;
	}
	
	void Update () {
		switch (state) {
		case CardState.INLINE_EDGE :
		case CardState.INLINE_FIXED :
			this.rotoCircle(false);
			break;
		default :
			// Re-applying the stored angles every frame is what makes HOTween changes to
			// rotationX/Y/Z appear on the transform.
			SetAngles(rotationX,rotationY,rotationZ, true);
        	break;
  		}
  		// The back sprite shows while both x and y Euler angles lie within 90° of zero;
  		// facingFront ensures the sprite is replaced only on a change.
  		if ((gameObject.transform.eulerAngles.y < 90f || gameObject.transform.eulerAngles.y > 270f) && (gameObject.transform.eulerAngles.x < 90f || gameObject.transform.eulerAngles.x > 270f)) {
  			if (facingFront) {
  				facingFront = false;
  				sr.sprite = Data.cardSprites[System.Array.IndexOf(Data.cardSpritesNames, "Card_52")];
  			}
  		} else {
  			if (!facingFront) {
  				facingFront = true;
  				// The face sprite is looked up by this GameObject's name in Data.cardSpritesNames.
  				sr.sprite = Data.cardSprites[System.Array.IndexOf(Data.cardSpritesNames, this.gameObject.name)];
  			}
  		}
  	}
  	  	
	public void OnTouchBegin () {
		OnMouseDown();
	}
	
	public void OnMouseDown () {
		// Data.mouseDown blocks re-entry until OnMouseUp clears it, so a touch and a mouse press
		// cannot both start a drag.
		if (Data.mouseDown) return;
		Data.mouseDown = true;
		Data.buzzed = false;
		
		if (Data.game.state == GameState.WAIT && ! Data.playerDragging) {
			// Only the top flipped card or a card at a line end (INLINE_EDGE) can be picked up.
			if (state == CardState.FLIPPED || state == CardState.INLINE_EDGE) {
				if (state == CardState.INLINE_EDGE) {
					Data.draggedFromLine = true;
					Data.draggedCardLine = line;
				} else {
					Data.draggedFromLine = false;
				}
				
				Data.SfxPlayer.Play(SfxSample.TOLINE,false);
				
				// Stores the offset between the pointer and the card so the drag keeps the grab
				// point instead of snapping the card's centre to the pointer.
				Data.dX = -Screen.width/2+Input.mousePosition.x*320/Screen.width- this.transform.position.x;
				Data.dY = -Screen.height/2+Input.mousePosition.y*320/Screen.width- this.transform.position.y;
				
				Data.draggedCard = this;
				Data.selectedCardId = id;
				Data.playerDragging = true;
				// Runs while the state is still FLIPPED or INLINE_EDGE, both draggable, so the
				// first position update passes the draggable check.
				OnMouseDrag();
				
				SetState(CardState.DRAGGING);
				Data.game.state = GameState.DRAGGING;
			}
		}
		
	}
	
	public void OnMouseDrag () {
		if (! draggable) return;
		if (Data.draggedCard != this) return;

		float x = -Screen.width/2+Input.mousePosition.x*320/Screen.width - Data.dX;
		float y = -Screen.height/2+Input.mousePosition.y*320/Screen.width - Data.dY;
		// Converts to polar form; the -90 matches the offset rotoCircle uses for rotationZ.
		rotationZ = Mathf.Atan2(y,x) * Mathf.Rad2Deg - 90;
		radius = Mathf.Sqrt(x * x + y * y);
		SetPosition(x,y,Data.cardDragZ);
		
		// Drop validity is recomputed from scratch on every drag event.
		Data.lineValid = -1;
		Data.edgeValid = 0;
		Data.auto = false;
		
		// Only the ring band with radius between 42 and 170 can hold a drop; outside it the buzz
		// flag is reset.
		if (radius > 42 && radius < 170) {
			int nope = 0;
			for (int i = 0; i < 4; i++) {
				// Empty lines count as misses.
				if (Data.lines[i].slots.Count == 0) { nope++; continue; }
				
				CardObject lineFirst = Data.lines[i].getFirst();
				CardObject lineLast = Data.lines[i].getLast();
				CardObject dragged = Data.game.items[id];
				float angleCur = rotationZ + 90;
				float angleA = lineFirst.GetCard().targetAngle;
				// The first-end window spans 20° past the first card's angle and the last-end
				// window 20° before the last card's; all bounds are wrapped into [-180, 180).
				float angleB = lineFirst.GetCard().targetAngle + 20;
				if (angleA < -180) angleA += 360;
				if (angleA >= 180) angleA -= 360;
				if (angleB < -180) angleB += 360;
				if (angleB >= 180) angleB -= 360;
				float angleC = lineLast.GetCard().targetAngle - 20;
				float angleD = lineLast.GetCard().targetAngle;
				if (angleC < -180) angleC += 360;
				if (angleC >= 180) angleC -= 360;
				if (angleD < -180) angleD += 360;
				if (angleD >= 180) angleD -= 360;

				// The second clause covers a window that crosses ±180, e.g. angleA 170 and angleB
				// 190 wrapped to -170: angleCur 175 passes because it is above angleA.
				if (angleCur > angleA && angleCur < angleB || (angleA > 90f && angleB < -90f && (angleCur > angleA || angleCur < angleB))) {
					// suit >> 1 groups suits 0-1 and 2-3; the dropped card must come from the
					// other group.
					if ( (dragged.suit >> 1) != (lineFirst.suit >> 1) ) {
						// At the first end the dropped card must rank one higher than the end
						// card, or 12 placed before rank 0.
						if ( (lineFirst.rank - dragged.rank == 1) || (lineFirst.rank - dragged.rank == -12) ) {
							if (!Data.buzzed) buzz();
							Data.lineValid = i;
							Data.edgeValid = -1;
							// Auto moves a whole line: the card is taken from another line, and
							// its edge has the sign opposite to the end being dropped on.
							if (Data.draggedFromLine && Data.draggedCardLine != i && edge > 0) Data.auto = true;
						}
					}
				} else
				if (angleCur > angleC && angleCur < angleD || (angleC > 90f && angleD < -90f && (angleCur > angleC || angleCur < angleD))) {
					if ( (dragged.suit >> 1) != (lineLast.suit >> 1) ) {
						// At the last end the dropped card must rank one lower than the end card,
						// or 0 placed after rank 12.
						if ( (lineLast.rank - dragged.rank == -1) || (lineLast.rank - dragged.rank == 12) ) {
							if (!Data.buzzed) buzz();
							Data.lineValid = i;
							Data.edgeValid = 1;
							if (Data.draggedFromLine && Data.draggedCardLine != i && edge < 0) Data.auto = true;
						}
					}					
				} else {
					nope++;
				}								
			}
			// Missing all four lines re-arms the buzz for the next valid target.
			if (nope == 4) Data.buzzed = false;
		} else {
			Data.buzzed = false;
		}
	}
	
	public void OnMouseUp () {
		if (!Data.mouseDown) return;
		Data.mouseDown = false;
		if (!Data.playerDragging) return;
		if (Data.draggedCard != this) return;
		Data.playerDragging = false;
		
		if (Data.lineValid >= 0) {
			if (Data.edgeValid == -1) {
				if (Data.draggedFromLine) {
					// Computed before moving, from both line lengths: lines of 3 and 4 give
					// (3+4)*20 = 140.
					int points = (Data.lines[Data.draggedCardLine].slots.Count + Data.lines[Data.lineValid].slots.Count) * 20;
			
					CardObject saved;
					// Auto transfers the whole source line; otherwise one card.
					int numOfCards = (Data.auto) ? Data.lines[Data.draggedCardLine].slots.Count : 1;
					int savedEdge = this.edge;
					for (int i = 0; i < numOfCards; i++) {
						// Picks the source end based on the edge of the card moved last, so
						// successive cards keep coming from the correct end.
						if (Data.edgeValid != savedEdge) {
							saved = Data.lines[Data.draggedCardLine].subLast();
						} else {
							saved = Data.lines[Data.draggedCardLine].subFirst();
						}
						savedEdge = saved.GetCard().edge;
						Data.lines[Data.lineValid].addFirst(saved);
					}

					// Every card on the target line is re-tweened to its place on the ring.
					for (int i = 0; i < Data.lines[Data.lineValid].slots.Count; i++) {
						Data.lines[Data.lineValid].slots[i].GetCard().tweenToLine(true);
					}
					Data.SfxPlayer.Play(SfxSample.TOLINE,false);
					
					// Emptying or auto-moving the source line refills it with the first slot card
					// and keeps the points; otherwise the bonus is cleared and the move scores
					// -50.
					if (Data.auto || Data.lines[Data.draggedCardLine].slots.Count == 0) {
						if (Data.game.slots.Count > 0) {
							CardObject _slot = Data.game.slots[0];
							Data.game.slots.RemoveAt(0);
							Data.lines[Data.draggedCardLine].addFirst(_slot);
							radius = 0;
							_slot.GetCard().tweenToLine(true);
							Data.game.SlideSlots();
						}
						Data.SfxPlayer.Play(SfxSample.JOKER,false);
					} else {
						Data.bonus = 0;
						Data.score.bonusLabel.text = string.Empty;
						points = -50;
					}
					Data.score.AddPoints(points);
				} else {
					// A slot card leaves the slot list, and the move scores ten per card on the
					// grown line, e.g. 5 cards give 50; SlideSlots then runs.
					CardObject _slot = Data.game.slots[this.slot];
					Data.game.slots.RemoveAt(this.slot);
					Data.lines[Data.lineValid].addFirst(_slot);
					_slot.GetCard().tweenToLine();
					Data.score.AddPoints(Data.lines[Data.lineValid].slots.Count * 10);
					Data.game.SlideSlots();
				}
			} else
			if (Data.edgeValid == 1) {
				// Mirror of the first-end branch, adding at the last end.
				if (Data.draggedFromLine) {
					int points = (Data.lines[Data.draggedCardLine].slots.Count + Data.lines[Data.lineValid].slots.Count) * 20;
					
					CardObject saved;
					int numOfCards = (Data.auto) ? Data.lines[Data.draggedCardLine].slots.Count : 1;
					int savedEdge = this.edge;
					for (int i = 0; i < numOfCards; i++) {
						if (Data.edgeValid != savedEdge) {
							saved = Data.lines[Data.draggedCardLine].subFirst();
						} else {
							saved = Data.lines[Data.draggedCardLine].subLast();
						}
						savedEdge = saved.GetCard().edge;
						Data.lines[Data.lineValid].addLast(saved);
					}
					
					for (int i = 0; i < Data.lines[Data.lineValid].slots.Count; i++) {
						Data.lines[Data.lineValid].slots[i].GetCard().tweenToLine(true);
					}
					Data.SfxPlayer.Play(SfxSample.TOLINE,false);

					if (Data.auto || Data.lines[Data.draggedCardLine].slots.Count == 0) {
						if (Data.game.slots.Count > 0) {
							CardObject _slot = Data.game.slots[0];
							Data.game.slots.RemoveAt(0);
							Data.lines[Data.draggedCardLine].addFirst(_slot);
							radius = 0;
							_slot.GetCard().tweenToLine(true);
							Data.game.SlideSlots();
						}
						Data.SfxPlayer.Play(SfxSample.JOKER,false);									
					} else {
						Data.bonus = 0;
						Data.score.bonusLabel.text = string.Empty;
						points = -50;
					}
					Data.score.AddPoints(points);			
				} else {
					CardObject _slot = Data.game.slots[this.slot];
					Data.game.slots.RemoveAt(this.slot);
					Data.lines[Data.lineValid].addLast(_slot);
					_slot.GetCard().tweenToLine();
					Data.score.AddPoints(Data.lines[Data.lineValid].slots.Count * 10);
					Data.game.SlideSlots();
				}
			}
		} else {
			// An invalid drop returns the card to the ring or to its slot.
			if (Data.draggedFromLine) {
				Data.draggedCard.tweenToLine();
			} else {
				Data.draggedCard.tweenBackToSlot();
			}
		}
		
		Data.draggedCard = null;
		Data.selectedCardId = -1;
 	}
 	
	public void tweenFlop () {
		SetState(CardState.FLIPPING);
		Data.game.state = GameState.FLIP;
		
		// A small random tilt and the jitter below give the flipped pile a loose look.
		rotationZ = Random.Range(-4f,4f);
		
		Vector2 r = new Vector2(Random.Range(-2f,2f), Random.Range(-2f,2f));
	
		float d = 0.5f;
		
		// The two position tweens run back to back: the second is delayed by the first's length,
		// lifting the card to z -200 and then landing it.
		HOTween.To (gameObject.transform, d*.5f, "position", new Vector3(-96,Data.cardDeckOffsetY,-200), false, EaseType.EaseInCubic, 0);
		HOTween.To (gameObject.transform, d*.5f, "position", new Vector3(-72+r.x,Data.cardDeckOffsetY+r.y,Data.cardPosDeckZ), false, EaseType.EaseOutCubic, d*.5f);
		HOTween.To (this, d, new TweenParms().Prop("rotationY",180f).Ease(EaseType.EaseInOutExpo).IntId(id).OnComplete(
			delegate() { 
				Data.deckCounter--;
				// Entering FLIPPED also hides the previous top of the flip pile.
				SetState(CardState.FLIPPED);
				return;
			})
		);
		Data.SfxPlayer.Play(SfxSample.PICK,false);
	}
	
	public void tweenFlip () {
		SetState(CardState.FLOPPING);
		rotationZ = 0;
		
		float d = 0.5f;
		
		HOTween.To (gameObject.transform, d*.5f, "position", new Vector3(96,Data.cardDeckOffsetY,-200), false, EaseType.EaseInCubic, 0);
		// Reverse id order (CARDS_TOTAL - id) orders the depth of the cards flopped back.
		HOTween.To (gameObject.transform, d*.5f, "position", new Vector3(120,Data.cardDeckOffsetY,Data.cardPosDeckZ - (Data.CARDS_TOTAL-id)*Data.cardThickness/Data.CARDS_TOTAL), false, EaseType.EaseOutCubic, d*.5f);
		// Relative tween: rotationY rises by 180 from wherever it is.
		HOTween.To (this, d, new TweenParms().Prop("rotationY",180f, true).Ease(EaseType.EaseInOutExpo).IntId(id) );
		Data.SfxPlayer.Play(SfxSample.PICK,false);
	}
	
	public void tweenMoveToSlot () {
		tween = HOTween.To (gameObject.transform, 0.5f,
			new TweenParms()
				.Prop("position", new Vector3(Data.cardDeckOffsetX + (Data.cardDeckStep*(4-slot)) , Data.cardDeckOffsetY, Data.cardPosDeckZ), false)
				.Ease(EaseType.EaseOutCubic)
				.IntId(id)
		);
	}
	
	/// <summary>
	/// _d delays the whole sequence and _s is its length, which lets callers stagger several cards.
	/// </summary>
	public void tweenReFlop (float _d, float _s) {
		SetState(CardState.FLOPPING);
		Data.game.state = GameState.REFLOP;
		rotationZ = 0;

		HOTween.To (gameObject.transform, _s*.5f, "position",
			new Vector3(0,Data.cardDeckOffsetY,-200), false, EaseType.EaseInCubic, _d);
		HOTween.To (gameObject.transform, _s*.5f, "position",
			new Vector3(Data.cardDeckOffsetX,Data.cardDeckOffsetY,Data.cardPosDeckZ - id * Data.cardThickness / Data.CARDS_TOTAL), false, EaseType.EaseOutCubic, _d + _s*.5f);
		HOTween.To (this, _s, "rotationY", -360f, true, EaseType.EaseInOutExpo, _d);
		
		// The fakeTween completes at _d + _s, after the turn, resetting rotationY to 0 so the next
		// flip starts clean.
		tween = HOTween.To (this, _s,
			new TweenParms()
				.Prop("fakeTween",1,true)
				.IntId(id)
				.Delay(_d)
				.OnComplete(delegate() { 
					Data.deckCounter++;
					SetState(CardState.HIDDEN);
					rotationY = 0;
					return;
				})
		);
	}
	
	public void tweenToLine (bool _silent = false) {
		SetState(CardState.MOVE_BACK_LINE);
		Data.game.state = GameState.BACK_TO_LINE;
		
		float d = 0.5f;

		// EaseOutBack overshoots the ring radius slightly before settling.
		HOTween.To (this, d, 
				"radius",
				Data.cardRadius,
				false,
				EaseType.EaseOutBack,
				0);
		HOTween.To	(gameObject.transform.position, d,
			"z",
			Data.cardPosRingZ,
			false,
			EaseType.Linear,
			0);	
		// On completion the card becomes INLINE_FIXED, so Update then keeps it on the ring through
		// rotoCircle.
		tween = HOTween.To (this, d,
			new TweenParms()
				.Prop("fakeTween",1,true)
				.IntId(id)
				.OnComplete(delegate () {
					SetState(CardState.INLINE_FIXED);
					return;
				})
		);
		
		if (!_silent) Data.SfxPlayer.Play(SfxSample.PICKUP2,false);
	}
	
	void tweenBackToSlot () {
		SetState(CardState.MOVE_BACK_FLIPPED);
		Data.game.state = GameState.BACK_TO_FLIP;

		float d = 0.5f;
		
		HOTween.To (gameObject.transform, d, "position",
			new Vector3(Data.cardDeckOffsetX + Data.cardDeckStep*(4-slot),Data.cardDeckOffsetY,Data.cardPosDeckZ -(Data.CARDS_TOTAL-id) *Data.cardThickness /Data.CARDS_TOTAL),
			false,
			EaseType.EaseOutCubic,
			0);
		// Wraps angles below -180 up by 360 so the tween to 0 is short, e.g. -300 becomes 60.
		if (rotationZ < -180) rotationZ += 360; 
		HOTween.To (this, d, "rotationZ", 0, false, EaseType.EaseOutCubic, 0);
		
		tween = HOTween.To (this, d,
			new TweenParms()
				.Prop("fakeTween",1,true)
				.IntId(id)
				.OnComplete(delegate() { 
					SetState(CardState.FLIPPED);
					return; 
				})
		);
		Data.SfxPlayer.Play(SfxSample.TOBACK,false);
	}	
}
