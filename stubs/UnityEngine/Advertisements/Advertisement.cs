// Engine stand-in: UnityEngine.Advertisements (an ad is shown, logged, and finishes at once).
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static bool isShowing => false;

        /// <summary>
        /// The placements shown so far, in order.
        /// </summary>
        internal static readonly System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId = null)
        {
            return isInitialized;
        }

        public static void Show() => Show(null, null);

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(ShowOptions showOptions) => Show(null, showOptions);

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
