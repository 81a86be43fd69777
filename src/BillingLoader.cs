/*
 * Keeps one persistent loader that starts Google in-app billing, queries the store for the gem
 * products and reports the outcome through onRequestSuccess or onRequestFail. After a successful
 * query it stores the returned product list and grants gems for each product marked "Pending" in
 * PlayerPrefs that also appears among the returned purchases. It then consumes every returned
 * purchase before raising success. Instance finds or creates the object, and Awake keeps the first
 * loader and destroys any later copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class BillingLoader : MonoBehaviour
{
    public delegate void OnRequestListDelegate();

    public OnRequestListDelegate onRequestSuccess;
    public OnRequestListDelegate onRequestFail;
    public List<GoogleSkuInfo> productList;    

    #region IAP android
    private string googleIAPPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    /// <summary>
    /// Static and initially true, so Request queries the store until billingNotSupportedEvent sets
    /// it false.
    /// </summary>
    public static bool billingSupported = true;
    public virtual string[] productIdentifiers
    {
        get
        {
            // A new array is built on each read from the first five GemStore.Data entries.
            return new string[]{
                GemStore.Data[0].Id,
                GemStore.Data[1].Id,
                GemStore.Data[2].Id,
                GemStore.Data[3].Id,
                GemStore.Data[4].Id
            };
        }
    }
    static BillingLoader m_Instance;

    public static BillingLoader Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // An existing loader in the scene is used before a new object is created.
                m_Instance = FindObjectOfType(typeof(BillingLoader)) as BillingLoader;
                if (m_Instance == null)
                {
                    GameObject obj = new GameObject("BillingLoader");
                    DontDestroyOnLoad(obj);
                    m_Instance = obj.AddComponent<BillingLoader>();                    
                }                
            }                        
            return m_Instance;
        }
    }

    public void Request()
    {
        if (billingSupported)
		{
			// This call returns nothing; the outcome arrives through queryInventorySucceededEvent
			// or queryInventoryFailedEvent.
			GoogleIAB.queryInventory( productIdentifiers );
		}
        else if(onRequestFail != null) onRequestFail();
    }

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Destroy takes effect later in the frame, so the subscriptions and init below still
            // run for this copy.
            Destroy(gameObject);
        }

        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIAB.init( googleIAPPublicKey );
    }

    private void billingSupportedEvent()
    {
        billingSupported = true;
    }

    private void billingNotSupportedEvent(string str)
    {
        billingSupported = false;
    }

    void OnEnable()
    {
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchase, List<GoogleSkuInfo> productList)
    {
        this.productList = productList;
        // duyệt qua các gía trị đã lưu, hiện tại là ở dạng pending
        foreach(GoogleSkuInfo info in productList)
        {
            // Gems are granted only when the stored marker is "Pending" and the product is among
            // the returned purchases.
            if(PlayerPrefs.GetString(info.productId) == "Pending" && IsOwned(purchase, info.productId)){
                OnGetGem(info.productId);
            }
        }

        foreach (GooglePurchase purch in purchase)
        {
            // Every returned purchase is consumed, including ones that were not pending, so each
            // product can be bought again.
            GoogleIAB.consumeProduct(purch.productId);
        }

        // Listeners are notified only after granting and consuming have finished.
        if (onRequestSuccess != null) onRequestSuccess();
    }

    private bool IsOwned(List<GooglePurchase> purchase, string productId)
    {
        // A null purchase list counts as owning nothing.
        if (purchase == null) return false;
        foreach (GooglePurchase purch in purchase)
        {
            if (purch.productId == productId) return true;
        }
        return false;
    }

    void OnGetGem(string id)
    {
        GemStoreData data = GemStore.GetDataById(id);
        int gem = data.Gem;
        SelfCommonLogic.UpdateGem(gem);
        GameManager.Instance.Save();

        // mark item is created
        PlayerPrefs.SetString(id, string.Empty);
    }

    void queryInventoryFailedEvent(string error)
    {
        // The error text is dropped; listeners only learn that the request failed.
        if(onRequestFail != null) onRequestFail();
    }
    #endregion
}
