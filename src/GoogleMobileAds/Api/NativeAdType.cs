namespace GoogleMobileAds.Api
{
    /// <summary>
    /// NativeAdType value that routes to the correct custom native ad constructor when
    /// used with an ad loader.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A custom native ad built using the Google Mobile Ads SDK.
        /// </summary>
        CustomTemplate,
    }
}
