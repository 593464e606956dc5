/*
 * Acts as the purchase loading overlay: it shows itself when purchase processing starts and hides
 * itself when processing ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasesLoadingController : MonoBehaviour
{
    public Image progressCircle;
    public Text titleLabel;

    public void ConnectToPurchaser() {
        // The hide handler is attached only when this is called, and each call attaches one more.
        FindObjectOfType<Purchaser>().OnPurchaseProcessingEnded += (ok) => {
            this.gameObject.SetActive(false);
        };
    }

    private void Start() {
        FindObjectOfType<Purchaser>().OnPurchaseProcessingStarted += () => {
            this.gameObject.SetActive(true);
        };
    }

}
