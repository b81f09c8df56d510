namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Each instance is a single attempt; record its resolution once, whatever the outcome, using
    /// ProductId to identify the item.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the ProductId associated with this purchase for consumption by the
        /// ICustomInAppPurchaseProcessor.
        /// </summary>
        string ProductId
        {
            get;
        }

        /// <summary>
        /// Records the Resolution state of a purchase. This method must be called
        /// once by the publisher for any attempted purchase of an
        /// ICustomInAppPurchase.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
