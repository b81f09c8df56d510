using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client behind a BannerView. Expected order: CreateBannerView, then LoadAd, then Show or Hide
    /// as needed, and DestroyBannerView last, since it frees the view's assets. LoadAd returns
    /// nothing, so its outcome comes back only through OnAdLoaded or OnAdFailedToLoad.
    /// </summary>
    internal interface IBannerClient
    {
        // Events that are fired by the native BannerView.

        /// <summary>
        /// Called when an ad is received and loaded into the BannerView.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Called when an ad request fails to load into the BannerView.
        /// </summary>
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when the ad is opened as a result of a user action.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Called when the BannerView closes the ad it is displaying.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Called when the BannerView caused the user to leave the app.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates an ad request with the specified configuration.
        /// </summary>
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                              GoogleMobileAds.Api.AdPosition position);

        /// <summary>
        /// Loads the ad with the specified request.
        /// </summary>
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        /// <summary>
        /// Shows the banner view
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the BannerView freeing all the assets associated with it.
        /// </summary>
        void DestroyBannerView();
    }
}
