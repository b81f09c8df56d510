using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client behind an ad loader; after LoadAd, failures and custom native ads arrive only as
    /// events.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when a custom native ad has been received.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads the ad with the specified request.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
