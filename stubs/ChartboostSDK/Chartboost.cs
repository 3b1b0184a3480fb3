// Stand-in for the Chartboost plug-in: interstitials are cached and shown in memory; no ad network is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        private readonly string name;

        private CBLocation(string name) => this.name = name;

        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        /// <summary>Set only by a test: the network has no interstitial to give.</summary>
        public static bool noFill;

        private static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            if (!noFill)
                cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location) => !noFill && cached.Contains(location);

        /// <summary>Shows the cached ad, uses it up, and the viewer closes it.</summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Remove(location))
                return;
            Debug.Log("[Chartboost] interstitial shown at " + location);
            didCloseInterstitial?.Invoke(location);
        }
    }
}
