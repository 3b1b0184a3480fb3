/*
 * Initializes Unity Ads at start and shows an ad on request. Only a finished ad awards coins
 * through GameManager, while skipped or failed results are just logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdScript : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", true);
		}

		public static void showAd ()
		{

			// When no ad is ready, the call returns without showing anything or invoking the
			// callback.
			if (Advertisement.isReady ()) {

				ShowOptions options = new ShowOptions ();
				options.pause = true;

				options.resultCallback = result => {
					
					Debug.Log ("unityads=========showAd Callback : " + result.ToString ());

					switch (result) {
				case ShowResult.Finished:
					Debug.Log ("unityads=========The ad was successfully shown.");
					GameManager.Instance.awardCoinsOnWatchingVideos ();
					break;
				case ShowResult.Skipped:
					Debug.Log ("unityads=========The ad was skipped before reaching the end.");
					break;
				case ShowResult.Failed:
					Debug.LogError ("unityads=========The ad failed to be shown.");
					break;
					}
				};		

				Advertisement.Show (null, options);
			}
		}
	
}
