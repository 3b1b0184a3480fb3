/*
 * Keeps one object alive across scenes that preloads a Chartboost interstitial for the home screen
 * location and shows it on request. Awake keeps the first instance and destroys any later copy.
 * Start subscribes to the click and close events and starts the first cache. After a close or a
 * failed show, a new cache is requested so that a later call can find an ad. Clicks are reported
 * as an event through InfinarioHelper.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostHelper : MonoBehaviour
{

    public static ChartboostHelper Instance;
    private void Awake()
    {
        // A second copy, for example one created when the scene loads again, removes itself so
        // that Instance keeps pointing at the first object.
        if (Instance)
            Destroy(gameObject);
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    void Start()
    {
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
    }

    void didClickInterstitial(CBLocation location)
    {
        Debug.Log("chartboost=================didClickInterstitial" + location.ToString());
        InfinarioHelper.Instance.trackEvent("chartboost interstitial clicked.");
    }
    void didCloseInterstitial(CBLocation location)
    {
        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        Debug.Log("chartboost=================didCloseInterstitial" + location.ToString());
    }
    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("chartboost=================didCacheInterstitial" + location.ToString());
    }

    /// <summary>
    /// Returns false when nothing is cached yet and queues a new cache, so a later call may
    /// succeed.
    /// </summary>
    public bool showInterstitial()
    {
        if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
        {
            Debug.Log("showInterstitial === interstitial found.");
            Chartboost.showInterstitial(CBLocation.HomeScreen);
            return true;
        }
        else
        {
            Debug.Log("showInterstitial === interstitial not found.");
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
            return false;
        }
    }
}
