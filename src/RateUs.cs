/*
 * Rate button handler that plays the shared button sound, then opens the game's store page.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

	public void rateUs(){
		AudioHandler.Instance.playButtonFx ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.garvalix.nobeef&hl=en");
	}

}
