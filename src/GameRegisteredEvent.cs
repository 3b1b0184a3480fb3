/*
 * Sends one launch event per app run: "Game registered" when the stored launch count is 0 or
 * missing, otherwise "Game started", then increments the stored count.
 */
using UnityEngine;

public class GameRegisteredEvent : MonoBehaviour
{
    /// <summary>
    /// Static, so later scene loads return early without sending again.
    /// </summary>
    private static bool isChecked = false;
    void Start()
    {
        checkForFirstTimeLaunch();
    }
    
    private void checkForFirstTimeLaunch()
    {
        if (isChecked)
        {
            return;
        }
        
        int saved_numOfTimesGameLaunched = PlayerPrefs.GetInt("saved_numOfTimesGameLaunched");
		if(saved_numOfTimesGameLaunched == 0){
			InfinarioHelper.Instance.trackEvent("Game registered");
		}else{
			InfinarioHelper.Instance.trackEvent("Game started");			
		}
		PlayerPrefs.SetInt("saved_numOfTimesGameLaunched", ++saved_numOfTimesGameLaunched);
		isChecked = true;
	}
}
