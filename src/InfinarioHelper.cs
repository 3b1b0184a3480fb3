/*
 * Wraps the Infinario analytics instance in a component. Awake keeps the first copy across scene
 * loads and destroys every later one. Start fetches and initializes the instance, and the public
 * methods forward events, customer attributes and identity to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfinarioHelper : MonoBehaviour {

	Infinario.Infinario infinario;

	public static InfinarioHelper Instance;

	void Awake(){
		if (Instance) {
			Destroy(gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	void Start () {
		infinario = Infinario.Infinario.GetInstance ();
		infinario.Initialize ("YOUR_INFINARIO_PROJECT_TOKEN");
	}

	public void trackEvent(string eventName){
		infinario.Track (eventName);
	}

	public void trackEventScore(int score, int highscore){
		// Score and high score go into one "Score" event as two properties.
		infinario.Track ("Score", new Dictionary<string, object> { { "score", score }, { "highscore", highscore } });
	}

	public void updateHighscoreAttribute(int highscore){
		infinario.Update (new Dictionary<string, object> { { "highscore", highscore } });
	}

	public void updateIdentity(string firstName, string lastName, string email, string provider){
		// The email is both the customer id and one of the attributes.
		infinario.Identify (email, new Dictionary<string, object> {
			{ "first_name", firstName }, { "last_name", lastName }, { "email", email }, { "login_provider", provider }
		});
	}
}
