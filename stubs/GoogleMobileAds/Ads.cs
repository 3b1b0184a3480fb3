// Stand-in for the AdMob plug-in (Google Mobile Ads): banners and interstitials print what they are asked;
// no ad network is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        private readonly string name;

        private AdSize(string name) => this.name = name;

        public static readonly AdSize SmartBanner = new AdSize("smart banner");

        public override string ToString() => name;
    }

    public class AdRequest
    {
        public readonly List<string> testDevices;

        private AdRequest(List<string> testDevices) => this.testDevices = testDevices;

        public class Builder
        {
            private readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => new AdRequest(new List<string>(testDevices));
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
