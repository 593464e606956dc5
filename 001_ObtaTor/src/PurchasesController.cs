/*
 * Creates the Purchaser prefab under the UI root, hides the no-ads offer once ads are already
 * removed, and starts the no-ads purchase.
 */
using UnityEngine;

public class PurchasesController : MonoBehaviour
{
    public static void Setup() {
        GameObject o = Object.Instantiate(Resources.Load("Prefabs/Purchaser", typeof(GameObject))) as GameObject;
        o.transform.SetParent(UIDirector.instance.transform);

        Canvas.ForceUpdateCanvases();
    }

    public void Prepare() {
        gameObject.SetActive(!UIDirector.no_ads);
    }

    public void OnPurchaseNoAds() {
        // The result callback is empty, so this button only starts the purchase.
        FindObjectOfType<Purchaser>().BuyProduct(Purchases.NO_ADS, (ok) => {

        });
    }
}
