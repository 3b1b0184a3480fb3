/*
 * Sends a GET request for a given address and logs the response body or the error when it
 * finishes; nothing is returned to the caller.
 */
using UnityEngine;
using System.Collections;
 
public class GetURL : MonoBehaviour 
{
    public GetURL()
    {
    }

    void Start ()
    {
    }

    /// <summary>
    /// StartCoroutine needs this component on an active object.
    /// </summary>
    public void sendRequest(string url)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
    }

	IEnumerator WaitForRequest (WWW www)
    {
        Debug.Log("===========WaitForRequest");
        yield return www;
        // check for errors
        if (www.error == null)
        {
            Debug.Log("============WWW Ok!: " + www.data);
        }
        else
        {
            Debug.Log("============WWW Error: " + www.error);
        }      
    }
}
