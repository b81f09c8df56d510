namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handed to ProcessCompletedInAppPurchase; FinishPurchase must follow the app's own delivery
    /// of ProductId, or the purchase may be left unresolved.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product Id returned from a valid purchase.
        /// </summary>
        string ProductId
        {
            get;
        }

        /// <summary>
        /// This method is called by the user after performing any additional work
        /// needed after a successful purchase. This method must be called after the
        /// purchase is completed. Not doing so might leave consumables stuck in a
        /// bad state. Failure to call FinishPurchase can also lead to a refund for
        /// the user.
        /// </summary>
        void FinishPurchase();
    }
}
