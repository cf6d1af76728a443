namespace GoogleMobileAds.Api
{
    // Developer-owned class that represents a completed in-app purchase.
    public interface IInAppPurchaseResult
    {

        // The billing provider's product ID for the product of the in-app purchase.
        string ProductId { get; }

        // Completes the in-app purchase for the product, marking the product
        // as consumed in Google Wallet.
        void FinishPurchase();
    }
}
