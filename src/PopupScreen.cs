using UnityEngine;

public class PopupScreen : MonoBehaviour {
	void Start () {
		gameObject.AddComponent<BoxCollider2D>();
		// Scales the height for aspect against a 512x320 reference; 1 on a 320x512 screen.
		gameObject.transform.localScale = new Vector3(1.25f, Screen.height * 320f / (Screen.width * 512f), 1f);
	}
	
	void Update () {
	}
	
	public void Show() {
		gin.ShowLayer("Cards", false);
		gameObject.SetActive(true);
	}
	
	void OnMouseUp() {
		gameObject.SetActive(false);
		gin.ShowLayer("Cards", true);
		// Restores the state saved when the popup opened.
		Data.game.state = Data.popupGameState;
		gin.ShowLayer("Cards", true);
	}
}
