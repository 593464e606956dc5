using UnityEngine.Purchasing;

public partial class Purchaser
{
    private static class GoogleMarketEncryption
    {
        // The Google Play licence key is not in the repository.
        public const string BASE_64_KEY = "";
    }

    private void Start() {
        AddProduct(Purchases.NO_ADS, new ProductData(ProductType.NonConsumable, () => UIDirector.no_ads = true));
        AddProduct(Purchases.NO_ADS_DISCOUNT, new ProductData(ProductType.NonConsumable, () => UIDirector.no_ads = true));

        Initialize();
    }

    // No receipt validator is configured without the licence key, so no receipt is accepted.
    private bool ValidateGoogleReceipt(string receipt) {
        return false;
    }

    private bool ValidateAppleReceipt(string receipt) {
        return false;
    }
}
