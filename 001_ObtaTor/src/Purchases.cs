/*
 * Names the two no-ads product ids and builds price info for them by asking the Purchaser in the
 * scene for localized prices.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Purchases {
    public static string NO_ADS = "cannon_shot_no_ads";
    public static string NO_ADS_DISCOUNT = "cannon_shot_no_ads_discount";

    public struct ProductInfo {
        public string name;
        public string LocalizedPriceString;
    }

    // Products by index in the order above: 0 = NO_ADS, 1 = NO_ADS_DISCOUNT.
    public static ProductInfo GetProduct(int index) {
        ProductInfo info = new ProductInfo();
        // Any index other than 1 falls back to NO_ADS, so 0, 2 and -1 all give NO_ADS.
        info.name = index == 1 ? NO_ADS_DISCOUNT : NO_ADS;
        Purchaser purchaser = Object.FindObjectOfType<Purchaser>();
        // The price is empty when no Purchaser exists in the scene.
        info.LocalizedPriceString = purchaser != null ? purchaser.GetPrice(info.name) : "";
        return info;
    }
}
