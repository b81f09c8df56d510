namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implement this interface in order to get callbacks when ICustomInAppPurchases
    /// are clicked. Once an ICustomInAppPurchase is clicked, the
    /// ICustomInAppPurchases RecordResolution method must be called with the Resolution
    /// enum indicating the success of the attempted transaction. Failure to call
    /// RecordResolution will result in an unstable NativeCustomTemplateAd state.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Handle the purchase, then call its RecordResolution exactly once, also on failure or
        /// cancel.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
