namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implement this interface in order to get callbacks when a default in-app purchase
    /// is clicked.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Implement this method in order to be informed when a purchase completes.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Return whether the given product Id is a valid purchase.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Returns the public key as a Base64 encoded string if you have any specific
        /// Store's like Google's LVL that requires a public key to validate. Should
        /// be NULL if no public key is required.
        /// </summary>
        string AndroidPublicKey { get; }

    }
}
