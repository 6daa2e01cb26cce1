// Engine stand-in: UnityEngine.Advertisements (an ad is shown, logged, and finishes at once).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// The placements shown so far, in order.
        /// </summary>
        internal static readonly System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();

        public static void Initialize(string gameId, bool testMode = false)
        {
        }

        public static void Show() => Show(null, null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var placement = placementId ?? "video";
            shown.Add(placement);
            Debug.Log("Advertisement: " + placement);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Finished);
            }
        }
    }
}
