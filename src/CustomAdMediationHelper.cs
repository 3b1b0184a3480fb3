/*
 * Chooses the ad network for an interstitial. Chartboost is tried first, and AdMob only when
 * Chartboost had no ad. Each attempt is logged through InfinarioHelper.
 */
using UnityEngine;
using ChartboostSDK;

public class CustomAdMediationHelper : MonoBehaviour
{
    public static CustomAdMediationHelper Instance;
    private void Awake()
    {
        if (Instance)
            Destroy(gameObject);
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Builds the event name from the network label, so "Admob" with false gives "Admob
    /// interstitial not shown".
    /// </summary>
    private void trackAdEvent(string str, bool adShown)
    {
        if (adShown)
            InfinarioHelper.Instance.trackEvent(str + " interstitial shown");
        else
            InfinarioHelper.Instance.trackEvent(str + " interstitial not shown");
    }

    public bool showInterstitial()
    {
        //chartboost
        bool adShown = ChartboostHelper.Instance.showInterstitial();
        trackAdEvent("Chartboost", adShown);

        //admob
        if (!adShown)
        {
            adShown = AdmobHelper.Instance.showInterstitial();
            trackAdEvent("Admob", adShown);
            if (!adShown)
            {
                // Both networks failed, so an extra "Any interstitial not shown" event marks a
                // request where no ad appeared.
                trackAdEvent("Any", adShown);
                Debug.Log("AdMediator=========no adds available currently");
            }
        }

        Debug.Log("AdMediator=====showInterstitial=====adShown : " + adShown);
        return adShown;
    }
}
