/*
 * Swaps its sprite between up and down images on mouse input and reports presses by sending an
 * "On<name>Pressed" message. GHOST buttons hide themselves and notify Data.game on press; every
 * other type notifies Data.menu when released over the button.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	public ButtonType type;
	public Sprite down;
	Sprite up;
	
	bool onState;
	
	public float pixelsToUnit = 1.2f;
		
	void Awake () {
		// The sprite set at Awake becomes the up image that OnMouseUp and SwitchOn restore.
		up = gameObject.GetComponent<SpriteRenderer>().sprite;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown () {
		if (type == ButtonType.TOGGLE) {
			if (onState) {
				gameObject.GetComponent<SpriteRenderer>().sprite = up;
			} else {
				gameObject.GetComponent<SpriteRenderer>().sprite = down;
			}
			onState = !onState;
		} else if (type == ButtonType.GHOST) {
			SwitchOff();
			Data.game.SendMessage("On" + this.name + "Pressed");
		} else {
			gameObject.GetComponent<SpriteRenderer>().sprite = down;			
		}
	}
	
	void OnMouseUp () {
		if (type == ButtonType.NORMAL) {
			gameObject.GetComponent<SpriteRenderer>().sprite = up;
		}
	}

	void OnMouseUpAsButton () {
		if (type != ButtonType.GHOST) {
			Data.menu.SendMessage("On" + this.name + "Pressed");
		}
	}
	
	public void SwitchOn () {
		gameObject.GetComponent<SpriteRenderer>().sprite = up;
		gameObject.SetActive(true);
	}
	
	public void SwitchOff () {
		gameObject.SetActive(false);
	}
}
