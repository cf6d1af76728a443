namespace GoogleMobileAds.Api
{
    // A simple interface for consuming processing custom in-app purchases.
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Receives each custom purchase; the implementer records its outcome through
        /// RecordResolution.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
