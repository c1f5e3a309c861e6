/*
 * Draws a debug overlay on each GUI pass, showing the frame rate and the drag and selection values
 * read from Data. FPS is 1 / deltaTime for the current frame only, so a frame of 0.02 s shows 50.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	public GUISkin skin;

	public void OnGUI() {
		GUI.skin = skin;
		
		GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
		
		GUILayout.BeginVertical(skin.GetStyle("Debug"));
		
		GUILayout.Label(string.Format("FPS: {0}", (int)(1f / Time.deltaTime)), skin.GetStyle("FPS"));
		GUILayout.Label(string.Format("Selected card ID: {0}", Data.selectedCardId), skin.GetStyle("FPS"));
		GUILayout.Label(string.Format("Deck counter: {0}", Data.deckCounter), skin.GetStyle("FPS"));
		GUILayout.Label(string.Format("Line: {0}", Data.lineValid), skin.GetStyle("FPS"));
		GUILayout.Label(string.Format("Edge: {0}", Data.edgeValid), skin.GetStyle("FPS"));
		GUILayout.Label(string.Format("From: {0}", Data.draggedFromLine), skin.GetStyle("FPS"));
		GUILayout.EndVertical();
		
		GUILayout.EndArea();		
	}
}
