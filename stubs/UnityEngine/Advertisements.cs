// Stand-in for Unity Ads: no ad network here; a shown video prints and ends as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static bool initialized;
        // How the viewer ends a video; only a test sets another result.
        public static ShowResult viewerResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("[Unity Ads] initialize " + gameId + (testMode ? " (test mode)" : ""));
            initialized = true;
        }

        public static bool isReady() => initialized;

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("[Unity Ads] show video " + (zoneId ?? "(default zone)"));
            options?.resultCallback?.Invoke(viewerResult);
        }
    }
}
