// Stand-in for the AdMob plug-in (Google Mobile Ads): banners and interstitials print what they are asked;
// no ad network is reached.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    /// <summary>No network is asked, so a request carries nothing; test devices are not needed here.</summary>
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Debug.Log("[AdMob] banner " + adUnitId + " loaded");

        public void Show() => Debug.Log("[AdMob] banner shown at the " + position);

        public void Hide() => Debug.Log("[AdMob] banner hidden");
    }

    public class InterstitialAd
    {
        /// <summary>Set only by a test: the network has no interstitial to give.</summary>
        public static bool noFill;

        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            loaded = !noFill;
            if (loaded)
                AdLoaded?.Invoke(this, EventArgs.Empty);
            else
                AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() => loaded && !noFill;

        /// <summary>Shows the loaded ad to a viewer who closes it.</summary>
        public void Show()
        {
            Debug.Log("[AdMob] interstitial " + adUnitId + " shown");
            loaded = false;
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => loaded = false;
    }
}
