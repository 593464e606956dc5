/*
 * Finishes the store side of the interface once the main menu and the Purchaser exist. It wires
 * the shop button, builds the discount offer and the purchase loading overlay, and adds keyboard
 * helpers under the root.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The store panels (shop button, discount offer, purchase overlay) and the developer keys.
/// </summary>
public partial class GameBuilder
{
    private void ServicePanels(Transform canvas, UIDirector director)
    {
        // If the main menu's children are renamed, Find returns null and the next line throws.
        var shop = director.mainMenu.transform.Find("Shop/Button");
        shop.GetComponent<Button>().onClick.AddListener(shop.GetComponent<PurchasesController>().OnPurchaseNoAds);

        var offer = Rect("DiscountPurchase", canvas, false).gameObject.AddComponent<DiscountPurchase>();
        // Group starts each part at alpha 0, so the offer's top and centre begin fully
        // transparent.
        var center = Group("Center", offer.transform);
        Set(offer, "topPart", Group("Top", offer.transform));
        Set(offer, "centerPart", center);
        Set(offer, "priceFull", Label("PriceFull", center.transform));
        Set(offer, "priceDiscounted", Label("PriceDiscounted", center.transform));
        Set(offer, "buttonBuy", Btn("Buy", offer.transform, offer.OnBuyButton).gameObject.AddComponent<CanvasGroup>());
        Set(offer, "buttonClose", Btn("Close", offer.transform, offer.OnCloseButton).gameObject.AddComponent<CanvasGroup>());
        director.discountPurchase = offer;

        // Up while the store starts (the prefab's OnPurchaserInitialize hides it), then while a purchase runs.
        var loading = Rect("PurchasesLoading", canvas).gameObject.AddComponent<PurchasesLoadingController>();
        loading.progressCircle = Img("Circle", loading.transform);
        loading.titleLabel = Label("Title", loading.transform, "Loading");
        var onInit = new UnityEvent();
        onInit.AddListener(loading.ConnectToPurchaser);
        onInit.AddListener(() => loading.gameObject.SetActive(false));
        // GetComponentInChildren without includeInactive finds the Purchaser only while it is
        // active. Set then replaces its event, whose listeners run in the order they were added.
        Set(root.GetComponentInChildren<Purchaser>(), "OnPurchaserInitialize", onInit);

        var keys = Make("DevKeys", root);
        keys.AddComponent<SimpleScreenshot>().key = KeyCode.F12;
        var slowMo = keys.AddComponent<TimeScaleController>();
        slowMo.timeScale = 1f;
        slowMo.slowMoButton = KeyCode.LeftShift;
        // The normal scale is 1 and the slow-motion scale is 0.25 on LeftShift, while F12 goes to
        // SimpleScreenshot.
        slowMo.slowMoScale = 0.25f;
    }

    static CanvasGroup Group(string name, Transform parent)
    {
        var group = Rect(name, parent).gameObject.AddComponent<CanvasGroup>();
        group.alpha = 0f;
        return group;
    }
}
