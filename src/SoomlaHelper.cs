/*
 * Handles social login and sharing through Soomla Profile, kept alive across scenes as a single
 * instance. A post request stores the score and then either posts at once or starts a login. The
 * login callback matches its payload to the provider and retries the post, so the stored score
 * goes out once login ends, and it then sends the user's name and email to InfinarioHelper.
 * Finished shares set per-provider PlayerPrefs flags, and sharing on any two providers reports an
 * achievement.
 */
using System;
using UnityEngine;
using Soomla.Profile;


public class SoomlaHelper:MonoBehaviour
{

	public static SoomlaHelper Instance;
	/// <summary>
	/// Score held across an asynchronous login: each postTo_ method sets it before posting or
	/// logging in, and onLoginFinished reads it back.
	/// </summary>
	private static int scoreToPost;

	private void Start ()
	{
		scoreToPost = 0;
		// The static handlers are subscribed only after Soomla initializes, and each subscription
		// adds one more call per event.
		SoomlaProfile.Initialize ();
		ProfileEvents.OnLoginFinished += onLoginFinished;
		ProfileEvents.OnSocialActionFinished += OnSocialActionFinished;

	}
	void Awake ()
	{
		// Keeps a single instance: any later copy destroys its own GameObject, so the first one
		// survives scene loads.
		if (Instance) {
			Destroy (gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public static void onLoginFinished (UserProfile userProfileJson, string payload)
	{
		UnityEngine.Debug.Log ("========================================onLoginFinished payload : " + payload + "==userProfileJson : " + userProfileJson.toJSONObject ().print (false));
		// The payload is the provider name that loginTo passed, so it picks which network the
		// retried post goes to. A payload that matches none of the three skips posting.
		if (Provider.FACEBOOK.ToString ().Equals (payload)) {
			UnityEngine.Debug.Log ("switch case === FACEBOOK");
			postTo_Facebook (scoreToPost);
		} else if (Provider.GOOGLE.ToString ().Equals (payload)) {
			UnityEngine.Debug.Log ("switch case === GOOGLE");
			postTo_GooglePlus (scoreToPost);
		} else if (Provider.TWITTER.ToString ().Equals (payload)) {
			UnityEngine.Debug.Log ("switch case === TWITTER");
			postTo_Twitter (scoreToPost);
		}

		// Profile fields print as quoted JSON strings, so the quotes are stripped, e.g. "abc"
		// becomes abc.
		JSONObject joj = userProfileJson.toJSONObject ();
		string firstname = getStringWithoutQuotes (joj.GetField ("firstName").print (false));
		string lastname = getStringWithoutQuotes (joj.GetField ("lastName").print (false));
		string email = getStringWithoutQuotes (joj.GetField ("email").print (false));
	
		// The login payload, which is the provider name, is passed along with the identity.
		InfinarioHelper.Instance.updateIdentity (firstname, lastname, email, payload);

	}

	public static void OnSocialActionFinished (Provider provider, SocialActionType socialActionType, string payload)
	{
		InfinarioHelper.Instance.trackEvent ("Social sharing completed through : " + provider.ToString ());


		// Each provider sets only its own flag to 1, so repeated shares on one network never count
		// more than once.
		if (Provider.FACEBOOK.ToString ().Equals (provider.ToString ())) {
			PlayerPrefs.SetInt ("postTedTo_FACEBOOK", 1);
		}
		if (Provider.GOOGLE.ToString ().Equals (provider.ToString ())) {
			PlayerPrefs.SetInt ("postTedTo_GOOGLE", 1);
		}
		if (Provider.TWITTER.ToString ().Equals (provider.ToString ())) {
			PlayerPrefs.SetInt ("postTedTo_TWITTER", 1);
		}

		checkForSocialMediaAchievementCompletion ();

	}

	private static void checkForSocialMediaAchievementCompletion()
	{
		// Missing flags read as 0, so the sum counts distinct providers: Facebook plus Twitter
		// gives 2 and reports the achievement. Once the sum reaches 2, every later share reports
		// it again.
		int val = PlayerPrefs.GetInt ("postTedTo_FACEBOOK") + PlayerPrefs.GetInt ("postTedTo_GOOGLE") + PlayerPrefs.GetInt ("postTedTo_TWITTER");
		if (val >= 2) {
			GoogleLeaderboardHelper.Instance.reportAchievement (GoogleLeaderboardHelper.KEY_SOCIAL_ANIMAL);
		}
	
	}


	private static string getStringWithoutQuotes (string arg)
	{
		// Removes every double quote, including any that occur inside the value.
		return arg.Replace ("\"", string.Empty);
	}

	
	public static void loginTo (Provider provider)
	{

		// The provider name doubles as the login payload that onLoginFinished matches.
		SoomlaProfile.Login (provider, provider.ToString ());

	}

	public static void postTo_Facebook (int score)
	{
		scoreToPost = score;

		// If the user is not logged in, the post happens later in onLoginFinished using
		// scoreToPost.
		if (SoomlaProfile.IsLoggedIn (Provider.FACEBOOK)) {
			postToSocialMedia (Provider.FACEBOOK, score);
		} else {
			loginTo (Provider.FACEBOOK);
		}
	}

	public static void postTo_Twitter (int score)
	{
		scoreToPost = score;
		if (SoomlaProfile.IsLoggedIn (Provider.TWITTER)) {
			postToSocialMedia (Provider.TWITTER, score);
		} else {
			loginTo (Provider.TWITTER);
		}
	}

	public static void postTo_GooglePlus (int score)
	{
		scoreToPost = score;
		if (SoomlaProfile.IsLoggedIn (Provider.GOOGLE)) {
			postToSocialMedia (Provider.GOOGLE, score);
		} else {
			loginTo (Provider.GOOGLE);
		}
	}

	public static void postToSocialMedia (Provider provider, int score = 0)
	{

		string posttext = string.Empty;
		if (score == 0) {
			posttext = "Started playing No beef!";
		} else {
			posttext = "I just saved " + score + " bovinae.";
		}

		// The story payload names the provider, but OnSocialActionFinished identifies the network
		// from its provider argument.
		SoomlaProfile.UpdateStory (
			provider,
			posttext,
			"No Beef with anyone. No Beef for anyone.",
			"Google Play",
			"descrip",
			"https://play.google.com/store/apps/details?id=com.garvalix.nobeef&hl=en",
			"http://images.example/Feature.jpg",
			"payload : " + provider.ToString ());
				
	}

	void Update ()
	{
	}
}
