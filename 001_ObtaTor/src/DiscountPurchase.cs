/*
 * A popup that offers the no-ads product at a discount. After each completed level, it may show
 * itself if no-ads isn't owned, the interval from config is positive, the level index is a
 * multiple of it and a random roll falls under the configured chance. Show refreshes the price
 * labels and blocks the banner, and HideAnimation unblocks it, so the two come in pairs. Buying
 * goes through the Purchaser in the scene for product 1; on success the purchase is logged to
 * analytics and the popup closes. The close button just closes it.
 */
using DG.Tweening;
using JetBrains.Annotations;
using SayKit;
using UnityEngine;
using UnityEngine.UI;

public class DiscountPurchase : UIPopup
{
    [SerializeField]
    private CanvasGroup topPart;
    [SerializeField]
    private CanvasGroup centerPart;
    [SerializeField]
    private CanvasGroup buttonBuy;
    [SerializeField]
    private CanvasGroup buttonClose;

    [SerializeField]
    private Text priceFull;
    [SerializeField]
    private Text priceDiscounted;

    private bool showedUpInSession;
    private bool initialized;

    // The offer comes back every few completed levels, by chance, until no-ads is bought.
    protected override void OnSetup()
    {
        LevelController.Instance.OnLevelCompleted += () =>
        {
            // A non-positive interval disables the offer and keeps the modulo from dividing by
            // zero. With every = 3, level indexes 3, 6 and 9 get a roll.
            int every = ConfigParams.NoAdsPopupEveryLevels.Value<int>();
            if (!UIDirector.no_ads && every > 0 && StaticHelper.levelController.data.levelIndex % every == 0 && Random.value < ConfigParams.NoAdsPopupChance.Value<float>())
                Show(true);
        };
    }
    
    public override void Show (bool with_animation = true)
    {
        UpdateCost();
        BannerLoader.Ins.bannerShowBlocked = true;
        
        base.Show(with_animation);
    }

    protected override void ShowAnimation(bool with_animation = true)
    {
        // The buy button starts an endless yoyo scale pulse after 3 s, which lives as long as this
        // object.
        buttonBuy.transform.DOScale(0.1f, 0.5f)
            .SetEase(Ease.OutElastic)
            .SetLoops(-1, LoopType.Yoyo)
            .SetDelay(3f)
            .SetLink(gameObject);

        // The close button starts invisible and fades in only after 5 s.
        buttonClose.alpha = 0;
        buttonClose.DOFade(1f, 0.3f)
            .SetDelay(5f)
            .SetLink(gameObject);
        

        // Snaps the scale to zero so the pop-in starts from nothing.
        transform.DOScale(0f, 0f);
        
        canvasGroup.blocksRaycasts = false;
        if (initialized && with_animation) ;
        else
        {
            // Input stays blocked until the 0.4 s pop-in finishes, and only then does the base
            // show run.
            transform.DOScale(1f, 0.4f).SetEase(Ease.OutBack)
                .OnComplete(() =>
                {
                    base.ShowAnimation(with_animation);
                    canvasGroup.blocksRaycasts = true;
                })
                .SetDelay(0.3f)
                .SetLink(gameObject);

            // The top and center parts fade in only on the first show in a session.
            if (!showedUpInSession)
            {
                showedUpInSession = true;
                
                topPart.DOFade(1f, 0.3f).SetDelay(2.5f).SetLink(gameObject);
                centerPart.DOFade(1f, 0.3f).SetDelay(1f).SetLink(gameObject);
            }
        }
    }

    protected override void HideAnimation(bool with_animation = true)
    {
        // Lifts the banner block set in Show before any hide animation runs.
        BannerLoader.Ins.bannerShowBlocked = false;
        
        if(with_animation)
        {
            canvasGroup.blocksRaycasts = false;
            // The base hide runs only after the scale-out, with taps blocked until then.
            transform.DOScale(0f, 0.4f).SetEase(Ease.InBack)
                .OnComplete(() =>
                {
                    base.HideAnimation(with_animation);
                    canvasGroup.blocksRaycasts = true;
                })
                .SetDelay(0.3f)
                .SetLink(gameObject);
        }
        else
        {
            // Without animation, the popup is just scaled to zero at once.
            transform.DOScale(0f, 0f);
        }
    }

    public void OnBuyButton()
    {
        var product = Purchases.GetProduct(1);
        // The popup closes only when the purchase reports success; a failed or cancelled purchase
        // leaves it open.
        FindObjectOfType<Purchaser>().BuyProduct(product.name,ok =>
        {
            if (ok)
            {
                // Sets IAP_MONITOR's manual reporting flag for the last purchase, then logs it
                // under the discount placement.
                IAP_MONITOR.Ins.reportLastPurchaseManually = true;
                LogPurchaseProduct(1, "start_discount_deal");

                SetGameObjectActive(false);
            }
        });
    }
    
    public void OnCloseButton()
    {
        SetGameObjectActive(false);
    }

    void LogPurchaseProduct(int productIndex, string placement)
    {
        // Builds the purchase_product event with the product name and placement as parameters.
        var paramDic = new System.Collections.Generic.Dictionary<string, string>();
        paramDic.Add("product", Purchases.GetProduct(productIndex).name);
        paramDic.Add("placement", placement);
        SayKit.Analytics.SendEventWithParams("purchase_product", paramDic);
    }

    [UsedImplicitly]
    void UpdateCost()
    {
        var product = Purchases.GetProduct(1);
            
        priceDiscounted.text = product.LocalizedPriceString;
        // Both labels use the same localized price; the full one adds the Multiplier text for 2
        // and "x".
        priceFull.text = product.LocalizedPriceString + " " + Multiplier.Get(2) + "x";
    }
}
