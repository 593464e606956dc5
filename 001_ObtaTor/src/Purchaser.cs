using System;
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing.Security;
using System.Collections.Generic;

public partial class Purchaser : MonoBehaviour, IStoreListener
{
    private const string subscriptionKeyFormat              = "KEY_PURCHASER_SUBSCRIPTION_{0}";
    private const string subscriptionFreeTrielFormat        = "KEY_PURCHASER_SUBSCRIPTION_FREE_TRIAL_{0}";
    private const string subscriptionStartKey               = "KEY_PURCHASER_SUBSCRIPTION_START_{0}";
    private const string subscriptionExpireKey              = "KEY_PURCHASER_SUBSCRIPTION_EXPIRE_{0}";

    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public bool DEBUG = false;

    [SerializeField]
    private UnityEvent OnPurchaserInitialize = null;

    private Dictionary<string, ProductData> products = new Dictionary<string, ProductData>(); // Product ids and their actions

    // ==============================
    public event System.Action OnPurchaseProcessingStarted; // active listeners count == 0
    public event System.Action<bool> OnPurchaseProcessingEnded;
    private List<PurchaseEvent> activeListeners = new List<PurchaseEvent>();

    public enum SubscriptionStatus {
        ACTIVE,
        EXPIRED,
        INACTIVE
    }

    public struct SubscriptionData {
        private SubscriptionInfo info;
        private long startTimestamp;
        private SubscriptionDescription description;

        public SubscriptionData(SubscriptionInfo info, long timestamp, SubscriptionDescription description) {
            this.info = info;
            this.startTimestamp = timestamp;
            this.description = description;
        }

        public bool IsActive() {
            return info != null && info.isSubscribed() == Result.True;
        }

        public bool IsExpired() {
            return !IsActive();
        }

        public bool IsFreeTrial() {
            return info != null && info.isFreeTrial() == Result.True;
        }

        public long GetStartTimestamp() {
            return startTimestamp;
        }

        public bool IsInfoOk() {
            return (info != null && info.isSubscribed() != Result.Unsupported);
        }

        public SubscriptionInfo GetInfo() {
            return info;
        }

        public SubscriptionDescription GetDescription() {
            return description;
        }

        public void Test() {
            if (info.isExpired() == Result.True)
                Debug.Log("Expired!");
        }
    }

    public struct ProductData {
        public ProductType type;
        public Action onPurchase;
        public SubscriptionDescription subscriptionDescription;

        public ProductData(ProductType type, Action onPurchase) {
            this.type = type;
            this.onPurchase = onPurchase;
            this.subscriptionDescription = null;
        }

        public ProductData(ProductType type, Action onPurchase, SubscriptionDescription sub) {
            this.type = type;
            this.onPurchase = onPurchase;
            this.subscriptionDescription = sub;
        }
    }

    public bool IsInitialized() {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Initialize() {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var p in products) builder.AddProduct(p.Key, p.Value.type);

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(GoogleMarketEncryption.BASE_64_KEY);

        UnityPurchasing.Initialize(this, builder);
    }

    //
    //  --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        OnPurchaserInitialize?.Invoke();
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("In-App Purchasing initialize failed: " + error);
    }

    public void OnPurchaseFailed(Product prod, PurchaseFailureReason p) {
        Debug.Log("Purchase of product fail: " + prod.definition.id);
        foreach(PurchaseEvent e in activeListeners) {
            if(e.id == prod.definition.id) {
                activeListeners.Remove(e);
                e.callback(false);
                if(activeListeners.Count == 0 && OnPurchaseProcessingEnded != null) OnPurchaseProcessingEnded(false);
                break;
            }
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        Debug.Log("Successfully purchased: " + e.purchasedProduct.definition.id);

        bool valid = false;

#if UNITY_EDITOR
        valid = true;
#elif UNITY_ANDROID
		valid = ValidateGoogleReceipt(e.purchasedProduct.receipt);
#elif UNITY_IOS
		valid = ValidateAppleReceipt(e.purchasedProduct.receipt);
#endif

        if (valid) {
            ProductData d = GetProductData(e.purchasedProduct.definition.id);
            if(d.type == ProductType.Subscription) {
                SetSubscriptionStart(e.purchasedProduct.definition.id);
            }

            if(d.onPurchase != null) d.onPurchase();

            foreach(PurchaseEvent a in activeListeners) {
                if(a.id == e.purchasedProduct.definition.id) {
                    activeListeners.Remove(a);
                    a.callback(true);
                    if(activeListeners.Count == 0 && OnPurchaseProcessingEnded != null) OnPurchaseProcessingEnded(true);
                    break;
                }
            }
        }
        if (!valid) OnPurchaseFailed(e.purchasedProduct, PurchaseFailureReason.SignatureInvalid); // a refused receipt ends the purchase unpaid

        return (PurchaseProcessingResult.Complete);
    }

    //
    //  --- Core
    //

    public void AddProduct(string id, ProductData data) {
        if(products.ContainsKey(id)) {
            Debug.LogError("Purchaser: product already added for id=" + id + ". Overriding");
            products.Remove(id);
        }

        products.Add(id, data);
    }

    public void BuyProduct(string id, Action<bool> callback) {
        if(DEBUG) Debug.LogError("BuyProduct: click");

        if (IsInitialized()) {

            if(OnPurchaseProcessingStarted != null) {
                if(activeListeners.Count == 0) OnPurchaseProcessingStarted();
            }
            activeListeners.Add(new PurchaseEvent { id = id, callback = callback });

            Product product = GetProduct(id);
            if (product != null) {
                m_StoreController.InitiatePurchase(product.definition.id);
            } else {
                Debug.LogError("Purchaser: product not found for id=" + id);
                activeListeners.RemoveAt(activeListeners.Count - 1);
                callback(false);
                if(activeListeners.Count == 0 && OnPurchaseProcessingEnded != null) OnPurchaseProcessingEnded(false);
            }
        } else {
            Debug.LogError("Purchaser: BuyProduct FAIL. Not initialized.");
            callback(false);
        }
    }

    public string GetPrice(string id) {
        if (IsInitialized()) {
            Product product = GetProduct(id);
            if (product != null) {
                return product.metadata.localizedPriceString + "";
            }
        }

        return "";
    }

    public SubscriptionData GetSubscriptionData(string id) {
        if (IsInitialized()) {
            Product product = GetProduct(id);
            if (product != null) {
                if(product.receipt != null) {
                    if (CheckIfProductIsAvailableForSubscriptionManager(product.receipt)) {

                        string intro_json = (Application.platform == RuntimePlatform.IPhonePlayer ||
                                            Application.platform == RuntimePlatform.OSXPlayer) ?
                            (m_StoreExtensionProvider.GetExtension<IAppleExtensions>().
                                GetIntroductoryPriceDictionary()[product.definition.storeSpecificId]) :
                            null;

                        SubscriptionManager p = new SubscriptionManager(product, intro_json);
                        SubscriptionInfo i = p.getSubscriptionInfo();
                        SubscriptionDescription d = GetProductData(id).subscriptionDescription;
                        return new SubscriptionData(i, GetSubscriptionStartTimestamp(id), d);
                    }
                }
            } else {
                if(DEBUG) Debug.LogError("Purchaser: GetSubscriptionStatus product not found for " + id);
            }
        } else {
            Debug.LogError("Purchaser: GetSubscriptionStatus FAIL");
        }

        if(DEBUG) Debug.LogError("Returning default");
        return new SubscriptionData();
    }

    public SubscriptionStatus GetSubscriptionStatus(string id) {
        SubscriptionData d = GetSubscriptionData(id);
        if(d.IsActive()) {
            return SubscriptionStatus.ACTIVE;
        } else if(d.IsExpired()) {
            return SubscriptionStatus.EXPIRED;
        }

        return SubscriptionStatus.INACTIVE;
    }

    public SubscriptionDescription GetSubscriptionDescription(string id) {
        return GetProductData(id).subscriptionDescription;
    }

    public void RestorePurchases() {
        if (!IsInitialized()) {
            return;
        }
        m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(ok => Debug.Log("Purchaser: restore finished: " + ok));
    }

    //
    //  --- Utils
    //
    private void SetSubscriptionDates(string id, DateTime purchaseDate, DateTime expireDate) {
        PlayerPrefs.SetInt(string.Format(subscriptionKeyFormat, id), 1);
        PlayerPrefs.SetString(string.Format(subscriptionStartKey, id), purchaseDate.ToString());
        PlayerPrefs.SetString(string.Format(subscriptionExpireKey, id), expireDate.ToString());
        PlayerPrefs.Save();
    }

    private DateTime GetSubscriptionPurchaseDate(string id) {
        if (PlayerPrefs.HasKey(string.Format(subscriptionKeyFormat, id))) {
            string purchase = PlayerPrefs.GetString(string.Format(subscriptionStartKey, id));
            return DateTime.Parse(purchase);
        }

        return DateTime.MinValue;
    }

    private DateTime GetSubscriptionExpireDate(string id) {
        if (PlayerPrefs.HasKey(string.Format(subscriptionKeyFormat, id))) {
            string expire = PlayerPrefs.GetString(string.Format(subscriptionExpireKey, id));
            return DateTime.Parse(expire);
        }

        return DateTime.MaxValue;
    }

    private void SetSubscriptionFreeTrial(string id, bool ft) {
        PlayerPrefs.SetInt(string.Format(subscriptionFreeTrielFormat, id), ft ? 1 : 0);
        PlayerPrefs.Save();
    }

    public bool IsSubscriptionInFreeTrial(string id) {
        return PlayerPrefs.GetInt(string.Format(subscriptionFreeTrielFormat, id), 0) != 0;
    }

    private void SetSubscriptionStart(string id) {
        PlayerPrefs.SetInt(string.Format(subscriptionKeyFormat, id), 1);

        SetSubscriptionReset(id);
    }

    private void SetSubscriptionReset(string id) {
        long currentTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        PlayerPrefs.SetString(string.Format(subscriptionStartKey, id), "" + currentTime);
        PlayerPrefs.Save();
    }

    public long GetSubscriptionStartTimestamp(string id) {
        long timestamp = PlayerPrefs.GetInt(string.Format(subscriptionKeyFormat, id), 0);
        if (timestamp == 0) {
            return 0;
        } else {
            string s = PlayerPrefs.GetString(string.Format(subscriptionStartKey, id));
            return Int64.Parse(s);
        }
    }

    private Product GetProduct(string id) {
        if (IsInitialized()) {
            Product product = m_StoreController.products.WithID(id);
            return product;
        }

        return null;
    }

    private ProductData GetProductData(string id) {
        ProductData d;
        if (products.TryGetValue(id, out d)) {
            return d;
        }

        if(DEBUG) Debug.LogError("Purchaser: no product data for id=" + id);
        return new ProductData();
    }

    private bool CheckIfProductIsAvailableForSubscriptionManager(string receipt) {
        var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);
        if (null == receipt_wrapper) {
            Debug.LogWarning("CheckIfProductIsAvailableForSubscriptionManager: null");
            return false;
        }

        var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)receipt_wrapper["Payload"]);
        if (null == payload_wrapper) {
            Debug.LogWarning("CheckIfProductIsAvailableForSubscriptionManager: null");
            return false;
        }

        if (!payload_wrapper.ContainsKey("json") || (string)payload_wrapper["json"] == "{}") {
            Debug.LogWarning("CheckIfProductIsAvailableForSubscriptionManager: null");
            return false;
        }

        return true;
    }

    // ==============================
    [System.Serializable]
    public class SubscriptionDescription {
        public string title;
        public string price;
        public string description;
        public string description_content;

        public string cancel_subscription_url;

        public string privacy_policy_url;
        public string use_of_terms_url;
        public string contact_email;

        public string subscription_terms_html;

        public string subscription_first_description;
    }

    private struct PurchaseEvent {
        public string id;
        public Action<bool> callback;
    }
}
