namespace GoogleMobileAds.Api
{
    // A default implementation of an in-app purchase processor with
    // the validation for determining if an in-app purchase is valid.
    public interface IDefaultInAppPurchaseProcessor
    {

        /// <summary>
        /// Public key of the Android app, used by Google Play billing to check purchase signatures.
        /// </summary>
        string AndroidPublicKey { get; }

        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Decides from the product id alone whether a purchase counts as valid.
        /// </summary>
        bool IsValidPurchase (string sku);
    }
}
