using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Purchases {
    public static string NO_ADS = "cannon_shot_no_ads";
    public static string NO_ADS_DISCOUNT = "cannon_shot_no_ads_discount";
}
