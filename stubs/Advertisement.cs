// Stand-in for the Unity Ads service (UnityEngine.Advertisements): it shows nothing and prints what
// it would show. An ad counts as ready until a test says otherwise; a rewarded video is watched to
// the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool ready = true;

        public static bool IsReady(string placementId = null) => ready;

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Debug.Log("Unity ad shown" + (placementId == null ? "" : ": " + placementId));
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
