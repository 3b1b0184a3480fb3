using UnityEngine;
using System.Collections;

public enum Fade
{
    In,
    Out
}

public class FadeInOut : MonoBehaviour
{

    public SpriteRenderer guiObject;

    private float fadeOutTime;
    private float fadeInTime;

    // Use this for initialization
    void Start()
    {
        fadeOutTime = 1.5f;
        fadeInTime = 1;
        StartCoroutine("startTransitions");
    }

    IEnumerator startTransitions()
    {
        // Fade out over 1.5 s, hold 1 s, fade in over 1 s, then open the menu: about 3.5 s in all.
        yield return StartCoroutine(FadeGUITexture(guiObject, fadeOutTime, Fade.Out));
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(FadeGUITexture(guiObject, fadeInTime, Fade.In));
        SceneLoader.LoadScene_Menu();
    }

    IEnumerator FadeGUITexture(SpriteRenderer guiObject, float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0 : 1; //Set the start value of i from the fadeType passed 
        float end = fadeType == Fade.In ? 1 : 0;   //The end value correspondes to how the game object will end up
        //EG: In = make the object visible so value will be 1
        float i = 0.0f;
        // i grows by deltaTime / timer, so it reaches 1 after about timer seconds; e.g. timer 1.5
        // gives about 1.5 s.
        float step = (1.0f / timer);
        // The last frame can push i past 1; Lerp clamps, so alpha ends exactly at end.
        while (i < 1)
        {
            i += step * Time.deltaTime;
            guiObject.color = new Color(guiObject.color.r, guiObject.color.g, guiObject.color.b, Mathf.Lerp(start, end, i));
            yield return null;
        }
    }
}
