using UnityEngine;

public class PurchasesController : MonoBehaviour
{
    public static void Setup() {
        GameObject o = Object.Instantiate(Resources.Load("Prefabs/Purchaser", typeof(GameObject))) as GameObject;
        o.transform.SetParent(UIPointerController.Instance.transform);

        Canvas.ForceUpdateCanvases();
    }

    public void OnPurchaseNoAds() {
        FindObjectOfType<Purchaser>().BuyProduct(Purchases.NO_ADS, (ok) => {

        });
    }
}
