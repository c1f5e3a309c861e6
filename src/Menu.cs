/*
 * Handles the menu buttons and the title animation, and registers itself as Data.menu. Button
 * presses switch Game states, open popups, toggle sound and open the Google Play leaderboard, with
 * an Android toast when sign-in fails. Help and Credits save Game's state in Data.popupGameState
 * before switching to POPUP.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class Menu : MonoBehaviour {
	public PopupScreen helpScreen;
	public PopupScreen creditsScreen;
	
	public Button dealButton;
	public Button undoButton;
	public Button startButton;
	public Button exitButton;
	public Button leaderboardButton;
	
	public GameObject snake;
	float angle = 0f;

	private string toastString;
	private AndroidJavaObject currentActivity;
	
	void Awake() {
		Data.menu = this;
	}

	void Start() {
		undoButton.SwitchOff();
		dealButton.SwitchOff();
		
		exitButton.SwitchOff();
		
		// Stores the score's starting position here so that OnStartButtonPressed can restore it
		// with LoadPosY.
		Data.score.SavePosY();
	}

	void Update() {
		angle += 60f * Time.deltaTime;
		
		float r = 100f;
		// At 60 degrees per second one lap takes 6 s. Angle 0 places the snake at (0, -100) and
		// angle 90 at (-100, 0).
		snake.transform.localPosition = new Vector3 (-r * Mathf.Cos(angle * Mathf.Deg2Rad - Mathf.PI / 2), r * Mathf.Sin(angle * Mathf.Deg2Rad - Mathf.PI / 2), -150f);
	}	
	
	/// <summary>
	/// START makes Game.Update reshuffle and deal on its next frame.
	/// </summary>
	public void Restart() {
		Data.game.state = GameState.START;
	}
	
	void OnExitButtonPressed() {
		if (Data.game.state != GameState.POPUP) {
			// Show confirm dialog 
			DialogManager.Instance.SetLabel("Yes", "No", "Close");
			DialogManager.Instance.ShowSelectDialog("Do you want to give up?", (result) => {
				if (result) Data.game.BackToStart();
			});
		}
	}
	
	/// <summary>
	/// A signed-out player is authenticated first. The score is then reported only from the title
	/// or win screen and only when it is positive, before the leaderboard opens.
	/// </summary>
	void OnLeaderboardButtonPressed() {
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
		}
		else {
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					if (Data.game.state == GameState.INIT || Data.game.state == GameState.WIN) {
						if (Data.score.scoreTarget > 0) {
							Social.ReportScore(Data.score.scoreTarget, "LEADERBOARD_ID", report);
						}
					}
										
					PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
				}
				else {
					ShowToast("Connection failed.");
				}
			});
		}
	}
	
	void report(bool success) {
	}
	
    public void ShowToast(string _message) {
        if (Application.platform == RuntimePlatform.Android) {
			showToastOnUiThread(_message);
		}
    }

    /// <summary>
    /// runOnUiThread takes a runnable with no arguments, so the message reaches showToast through
    /// the toastString field.
    /// </summary>
    private void showToastOnUiThread(string toastString) {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        this.toastString = toastString;
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
    }

    private void showToast() {
        Debug.Log("Running on UI thread");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
	}
		
	/// <summary>
	/// Restores the score position and clears it, then starts the card spin whose completion sets
	/// START.
	/// </summary>
	void OnStartButtonPressed() {
		snake.SetActive(false);
		
		Data.SfxPlayer.Play(SfxSample.PAH);

		transform.FindChild("Logo").gameObject.SetActive(false);
		
		Data.score.LoadPosY();
		Data.score.Reset();
		
		startButton.SwitchOff();
		leaderboardButton.SwitchOff();
		exitButton.SwitchOn();
		
		Data.game.demoStop();
	}
	
	void OnMusicButtonPressed() {
		Data.musicOn = !Data.musicOn;
		
		if (Data.musicOn) {
			Data.MusicPlayer.Continue();
		}
		else {
			Data.MusicPlayer.Pause();
		}
	}
	
	void OnSfxButtonPressed() {
		Data.sfxOn = !Data.sfxOn;
	}	
	
	void OnHelpButtonPressed() {
		if (Data.game.state != GameState.POPUP) {
			// The saved state is what PopupScreen puts back when the popup is dismissed.
			Data.popupGameState = Data.game.state;	
			Data.game.state = GameState.POPUP;
			helpScreen.Show();
			gin.ShowLayer("Cards", false);
		}
	}
	
	void OnCreditsButtonPressed() {
		if (Data.game.state != GameState.POPUP) {
			Data.popupGameState = Data.game.state;	
			Data.game.state = GameState.POPUP;
			creditsScreen.Show();
			gin.ShowLayer("Cards", false);
		}
	}
}
