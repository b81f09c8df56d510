namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Outcome of an attempted in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Passed once per attempt to RecordResolution; only Success marks completion.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct,
    }
}
