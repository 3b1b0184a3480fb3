/*
 * Drives the on-screen text and popups from values held by the GameManager on the same GameObject.
 * Start fetches that GameManager before starting the blinking start prompt, which reads it. The
 * game-over popup shows score, high score, total points and the points needed to play on. The
 * video popup hides it while offering an ad.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public enum OnLayer
{
	INGAME, GAMEOVER
}

public class UIControllerScript : MonoBehaviour
{
	public Canvas gameOver_canvas;
	public Text gameOver_textScore;
	public Text gameOver_textHiScore;
	public Text gameOver_scoreRequiredToContinue;
	public Text gameOver_totalSavedPoints;
	
	public Canvas videoPopup_canvas;
	
	public Text text_hudScore;
	
	public Text text_startText;
	
	private GameManager gameManager;
	
	void Start ()
	{
		gameManager = GetComponent<GameManager> ();
		blinkText ();
	}

	void Update () {

	}
	
	public void show_playOnPopup ()
	{
		gameOver_canvas.gameObject.SetActive (true);
		gameOver_textScore.text = gameManager.count_tappedTile.ToString ();
		gameOver_textHiScore.text = gameManager.saved_highscore.ToString ();
		
		updateTotalSavedPointsOnUI ();
		
		// The cost to continue is asked of GameManager each time the popup opens, so it follows
		// the current state.
		int pointsRequired = gameManager.calculatePointsRequiredToPlayOn ();

		gameOver_scoreRequiredToContinue.text = pointsRequired.ToString ();
		
	}
	
	/// <summary>
	/// Public so other code can refresh the total without reopening the popup.
	/// </summary>
	public void updateTotalSavedPointsOnUI(){
		gameOver_totalSavedPoints.text = gameManager.saved_totalPoints.ToString ();
	}
	
	public void hide_playOnPopup ()
	{
		gameOver_canvas.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Only the game-over Canvas component is disabled, so its GameObject stays active and
	/// reappears unchanged when hide_WatchVideoPopup re-enables it.
	/// </summary>
	public void show_WatchVideoPopup(){
		videoPopup_canvas.gameObject.SetActive (true);
		gameOver_canvas.enabled = false;
		
	}
	
	public void hide_WatchVideoPopup(){
		videoPopup_canvas.gameObject.SetActive (false);
		gameOver_canvas.enabled = true;
		
	}
	
	public void playVideo(){

		// The popup closes before the ad is requested, so if no ad is ready the game-over screen
		// is simply back.
		hide_WatchVideoPopup ();
		UnityAdScript.showAd ();
		
	}
	
	
	public void updateScore (int score)
	{
		text_hudScore.text = score.ToString ();
	}
	
	public void hideStartText ()
	{
		text_startText.enabled = false;
	}
	
	public void blinkText ()
	{
		StartCoroutine ("startBlinkinText");
	}
	
	private IEnumerator startBlinkinText ()
	{
		// Toggles the prompt every 0.5 s until the game timer starts, then hides it. The check
		// runs only between waits, so hiding can lag by up to 0.5 s.
		while (!gameManager.isGameTimerRunning) {
			
			text_startText.enabled = !text_startText.enabled;
			yield return new WaitForSeconds (0.5f);
		}
		
		text_startText.enabled = false;
	}
	
}
