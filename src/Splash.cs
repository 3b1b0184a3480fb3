/*
 * Fades the splash scene in from black and then loads the menu. Start makes the overlay opaque
 * black and runs a coroutine that lowers its alpha each frame until it reaches zero.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour
{

	public SpriteRenderer overlay;

	public float timeToFadeCompletely;
	public float fadingValEachFrame;
	// Use this for initialization
	void Start ()
	{
		overlay.color = Color.black;
		timeToFadeCompletely = 1.5f;

		
		fadingValEachFrame = Time.deltaTime / timeToFadeCompletely;
		fadeInScene ();
		
	}
	
	private void fadeInScene ()
	{
		StartCoroutine ("FadingIn");
	}
	
	private IEnumerator FadingIn ()
	{
		while (overlay.color.a > 0) {
			float alphaFadeValue = overlay.color.a;
			// Subtracting deltaTime / 1.5 each frame empties alpha in about 1.5 s at any frame
			// rate, roughly 0.011 per frame at 60 fps.
			alphaFadeValue -= (Time.deltaTime / timeToFadeCompletely);
			overlay.color = new Color (overlay.color.r, overlay.color.g, overlay.color.b, alphaFadeValue);
		
			yield return null;
		}
		
		SceneLoader.LoadScene_Menu ();
	}
	
	private void fadeOutScene ()
	{
	}
}
