// Stand-in for Unity Ads (UnityEngine.Advertisements): every ad is "watched" at once and reports
// ShowResult.Finished to the callback.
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
        public static void Show() { Debug.Log("Ads: ad shown (stand-in)"); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ads: " + placementId + " shown, Finished (stand-in)");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
