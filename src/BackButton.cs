/*
 * Toggles a pop-up canvas with the Escape key and quits the app when the pop-up's confirm choice
 * is picked.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
    public Canvas canvas;
    private bool isPopUpOn;

    void Start()
    {
        isPopUpOn = false;
        // The canvas starts hidden so that it matches isPopUpOn being false.
        canvas.gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isPopUpOn)
            {
                showPopup();
            }
            else
            {
                hidePopup();
            }
        }
    }


    private void showPopup() {
        isPopUpOn = true;
        canvas.gameObject.SetActive(true);
    }

    private void hidePopup() {
        isPopUpOn = false;
        canvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both answers close the pop-up, and only true also quits.
    /// </summary>
    public void exitApplication(bool val) {
        if (val)
        {
            hidePopup();
            Application.Quit();
        }
        else
        {
            hidePopup();
        }
    }
}
