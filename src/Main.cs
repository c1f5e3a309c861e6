/*
 * Boots the app. It loads card sprites, material and shader into Data, derives a screen ratio for
 * the camera's field of view, and starts HOTween, Google Play Games and two ad networks. Each
 * frame it then shows at most one interstitial and handles the Escape and Menu keys through
 * confirmation dialogs that act on Data.game.
 */
using UnityEngine;
using Holoville.HOTween;

using GooglePlayGames;

using ChartboostSDK;


public class Main : MonoBehaviour {
	
	bool isAdViewed = false;

	void Awake() {
		Data.main = this;

		Data.cardSprites = Resources.LoadAll<Sprite>("Pack_0");
		Data.cardSpritesNames = new string[Data.cardSprites.Length];
		for (int i = 0; i < Data.cardSprites.Length; ++i) {
			Data.cardSpritesNames[i] = Data.cardSprites[i].name;
		}
		Data.cardSpritesMaterial = Resources.Load("Card Material", typeof(Material)) as Material;
		Data.cardSpritesShader = Resources.Load("Card Shader", typeof(Shader)) as Shader;

		// Compares the screen's height-to-width ratio with 480:320; a 1080×1920 screen gives 1920
		// * 320 / (1080 * 480) ≈ 1.19.
		Data.diffRatio = Screen.height * 320f / (Screen.width * 480f);
	}
	
	void Start() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// 2·atan(240 / distance) frames 480 units vertically at the camera's distance, with z
		// negated because it is negative. At z = -240 this gives 90 degrees before diffRatio
		// scales it.
		Camera.main.fieldOfView = Data.diffRatio * 2f * Mathf.Atan(240f / -Camera.main.transform.position.z) * Mathf.Rad2Deg;

		HOTween.Init(false, false, true);
		HOTween.EnableOverwriteManager(true);
		
		// Google Play preinitialize
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		// Advertising preinitialize
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
		
		Chartboost.cacheInterstitial(CBLocation.Default);
	}

	void Update() {
		// isAdViewed limits the app to one interstitial per run, trying AppLovin first and
		// Chartboost otherwise; polling continues each frame until one is ready.
		if (!isAdViewed) {
			if (AppLovin.HasPreloadedInterstitial()) {
				AppLovin.ShowInterstitial();
				isAdViewed = true;
			}
			else if (Chartboost.hasInterstitial(CBLocation.Default)) {
				Chartboost.showInterstitial(CBLocation.Default);
				isAdViewed = true;
			}
		}

		// Escape does nothing while a popup is open. During play or at the end it offers to give
		// up, and on the title screen it offers to quit.
		if (Data.game.state != GameState.POPUP && Input.GetKeyDown(KeyCode.Escape)) {
			if (Data.game.state == GameState.WAIT || Data.game.state == GameState.WIN || 
				Data.game.state == GameState.LOSE) {								
				// Show confirm dialog 
				DialogManager.Instance.SetLabel("Yes", "No", "Close");
				DialogManager.Instance.ShowSelectDialog("Do you want to give up?", (result) => {
					if (result) Data.game.BackToStart();
				});
 			}
			else if (Data.game.state == GameState.INIT) {
				// Show confirm dialog 
				DialogManager.Instance.SetLabel("Yes", "No", "Close");
				DialogManager.Instance.ShowSelectDialog("Are you sure to quit?", (result) => {
					if (result) Application.Quit();
				});
 			}
		}

		// Restart
		if (Data.game.state == GameState.WAIT && Input.GetKeyDown(KeyCode.Menu)) {
			// Show confirm dialog 
			DialogManager.Instance.SetLabel("Yes", "No", "Close");
			DialogManager.Instance.ShowSelectDialog("Would you like to restart?", (result) => {
				if (result) Data.menu.Restart();
			});
		}
	}
	
}
