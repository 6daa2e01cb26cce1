using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    // Defines the event argument class for the AdFailedToLoad event type.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Failure text handed to AdFailedToLoad listeners.
        /// </summary>
        public string Message { get; set; }
    }
}
