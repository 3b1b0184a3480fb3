/*
 * Keeps one ad controller alive across scenes that owns two bottom SmartBanner views and one
 * interstitial from the Google Mobile Ads API. Start loads both banners, hides them, then loads
 * the interstitial. Other code then shows or hides a banner by OnLayer and asks for the
 * interstitial through showInterstitial. When an interstitial closes, its handler destroys it and
 * builds and loads a new one, so another ad is normally waiting.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class AdmobHelper : MonoBehaviour {
	// Test ad client ID: ca-app-pub-3940256099942544/2934735716
	// Test ad slot ID: ca-app-pub-3940256099942544/4271988519

	BannerView bannerView_customized;
	BannerView bannerView_default;

	float screenWidth  = 0;
	float screenHeight = 0;
	float tileHeight 	 = 0;

	public static AdmobHelper Instance;

	/// <summary>
	/// A second copy, such as one created when the first scene loads again, destroys its own
	/// GameObject. Instance keeps pointing at the first copy, which survives scene changes.
	/// </summary>
	void Awake(){
		if (Instance) {
			Destroy(gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		//Screen params
		screenWidth  = Screen.width;
		screenHeight = Screen.height;
		bannerView_customized = null;
		bannerView_default		= null;
		createCustomBannerAd();
		createIngameBannerAd();

		// Both banners start loading but stay hidden until bannerAdShow is called for their layer.
		// These calls must come after the two create calls, because the views are null before
		// then.
		bannerAdHide (OnLayer.GAMEOVER);
		bannerAdHide (OnLayer.INGAME);
		createInterstitial ();
	}
		

	public void createCustomBannerAd() {
		bannerView_customized = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView_customized.LoadAd(request);
	}

	public void createIngameBannerAd() {
		bannerView_default = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView_default.LoadAd(request);
	}

	/// <summary>
	/// INGAME maps to bannerView_default and GAMEOVER to bannerView_customized; any other layer
	/// does nothing. Call this only after Start has run, because the views are null until then.
	/// </summary>
	public void bannerAdShow(OnLayer onLayer) {
		switch (onLayer){
		case OnLayer.INGAME:
			bannerView_default.Show ();
			break;
		case OnLayer.GAMEOVER:
			bannerView_customized.Show ();
			break;
		default:
			break;
		}
	}
	public void bannerAdHide(OnLayer onLayer) {
		switch (onLayer){
		case OnLayer.INGAME:
			bannerView_default.Hide ();
			break;
		case OnLayer.GAMEOVER:
			bannerView_customized.Hide ();
			break;
		default:
			break;
		}
	}

	InterstitialAd interstitial;
	AdRequest request;
	/// <summary>
	/// The handlers are attached before LoadAd so the load result is reported. The request is
	/// stored in a field so showInterstitial can retry with it.
	/// </summary>
	void createInterstitial(){
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd (adUnitId);
		interstitial.AdLoaded += HandleAdLoaded;
		interstitial.AdFailedToLoad += HandleAdFailedToLoad;
		interstitial.AdOpened += HandleAdOpened;
		interstitial.AdClosing += HandleAdClosing;
		interstitial.AdClosed += HandleAdClosed;
		request = new AdRequest.Builder ()
				.AddTestDevice( "SIMULATOR" )
				.AddTestDevice( "YOUR_TEST_DEVICE_ID_1" )
				.AddTestDevice( "YOUR_TEST_DEVICE_ID_2" )
				.Build ();
		interstitial.LoadAd (request);
	}

	/// <summary>
	/// Returns true only when a loaded ad was shown. Otherwise it starts another load with the
	/// stored request and returns false, so the caller can try again later.
	/// </summary>
	public bool showInterstitial(){
		if (interstitial.IsLoaded()){
			interstitial.Show ();
			return true;
		}
		else {
			interstitial.LoadAd (request);
			return false;
		}
	}

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print ("========================================HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender,AdFailedToLoadEventArgs args)
	{
		print (
			"========================================Interstitial Failed to load: "
			+ args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print ("========================================HandleAdOpened event received.");
	}

	public void HandleAdClosing(object sender, EventArgs args)
	{
		print ("========================================HandleAdClosing event received.");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print ("=======================================HandleAdClosed event received.");
		// A shown interstitial is replaced with a fresh instance, which attaches its handlers
		// again and starts loading the next ad.
		interstitial.Destroy ();
		createInterstitial ();
	}
}
