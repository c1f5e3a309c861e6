/*
 * Shows the floating points label. Each tweenPoint cancels any running fade, writes the text and
 * fades it from half alpha to clear, green for gains and red for losses.
 */
using UnityEngine;
using Holoville.HOTween;

public class Points : MonoBehaviour {
	
	private TextMesh pointsLabel;
	private Vector3 pointsPos;
	
	private void Awake() {
		Data.points = this;
		pointsLabel = GetComponent<TextMesh>();
	}
	
	private void Start() {
		// The position is captured in Start so that Reset can move the label back after a tween.
		pointsPos = pointsLabel.transform.position;
	}

	public void Reset() {
		HOTween.Kill(pointsLabel);

		pointsLabel.text = string.Empty;	
		pointsLabel.transform.position = pointsPos;
	}
	
	public void tweenPoint(string _point, bool _add = true) {
		Reset();
	    
		pointsLabel.text = _point;
		
	    if(_add) {
	    	pointsLabel.color = new Color(0.5f, 1f, 0.5f, 0.5f);
			// Fades to zero alpha over one second; the final argument delays the start by one
			// second.
			HOTween.To(pointsLabel, 1f, "color", new Color(0.5f, 1f, 0.5f, 0f), false, EaseType.Linear, 1f);
	    }
	    else {
	    	pointsLabel.color = new Color(1f, 0.5f, 0.5f, 0.5f);
			HOTween.To(pointsLabel, 1f, "color", new Color(1f, 0.5f, 0.5f, 0f), false, EaseType.Linear, 1f);
	    }
	}
	
	void Update() {
	}
}
