/*
 * Keeps the score. scoreTarget holds the real total and scoreCounter the displayed value, which
 * Update counts up toward it. Data.bonus is a chain multiplier that grows with each gain and is
 * cleared by Reset and by Deal.
 */
using UnityEngine;
using Holoville.HOTween;

public class Score : MonoBehaviour {
	
	private TextMesh scoreLabel;
	
	public int scoreTarget;
	private int scoreCounter;
	
	private Vector3 scorePos;
	
	public TextMesh bonusLabel;
	public TextMesh deckLabel;
	
	private void Awake() {
		Data.score = this;
		scoreLabel = GetComponent<TextMesh>();
	}

	private void Start() {
		Reset();
	}

	public void Reset() {
		scoreCounter = 0;
		scoreTarget = 0;
		scoreLabel.text = string.Empty;
		
		Data.bonus = 0;
		bonusLabel.text = string.Empty;
		deckLabel.text = string.Empty;
	}
	
	public void SavePosY() {
		scorePos = transform.position;
	}
	
	public void MoveToCenter() {
		transform.position = new Vector3(0f, 0f, 0f);
	}
	
	public void LoadPosY() {
		transform.position = scorePos;
	}
	
	public void GameOver() {
		scoreLabel.text = "Game Over";
	}
	
	public void AddPoints(int _a) {
		string plusSymbol = string.Empty;
		if (_a > 0) {
			plusSymbol = "+";
			
			bonusLabel.text = "x" + (++Data.bonus);
		}
			
		if (_a < 0) {
			// Penalties apply at once with no counting up, keeping any gain still being counted;
			// gains only raise scoreTarget and Update counts toward it.
			scoreCounter += _a;
			scoreTarget += _a;
			scoreLabel.text = gin.Separator(scoreCounter);
		}
		else {
			// Three gains of 10 in a row raise bonus to 1, 2 and 3, adding 10 + 20 + 30 = 60.
			scoreTarget += _a * (Data.bonus == 0 ? 1 : Data.bonus);
		}
	
		Data.points.tweenPoint(plusSymbol + _a.ToString(), (_a > 0));
	}
	
	void Update() {
		// Counting stops during LOSE, which keeps the Game Over text on screen.
		if (Data.game.state == GameState.LOSE)
			return;

		if (scoreTarget > scoreCounter) {
			// Closes a fifth of the gap per frame, with a minimum of 1. A target of 100 from 0
			// shows 20, then 36, then 48, and finishes one point per frame once the gap is under
			// 5.
			scoreCounter += Mathf.Max(1, (scoreTarget - scoreCounter)/5);
			scoreLabel.text = gin.Separator(scoreCounter);
		}
	}
}
