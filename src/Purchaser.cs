using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP listener. Each product registers under one id shared by the Apple and Google Play
/// stores, and results reach callers through IapResult.
/// </summary>
public class Purchaser : IStoreListener
{
    /// <summary>
    /// These are static, so the store connection is shared by every Purchaser and a later Init does
    /// not initialize again.
    /// </summary>
    static IStoreController m_StoreController;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// A buy by one of these ids goes through only if the id was registered with the builder and
    /// the store reports it available.
    /// </summary>
    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Invoked with true for a matched purchase or a duplicate transaction. ProcessPurchase clears
    /// all subscribers after every purchase, so callers subscribe again before each buy.
    /// </summary>
    public event Action<bool> IapResult;

    private static Action<bool> pg;
    /// <summary>
    /// This drops every subscriber, not only the caller's.
    /// </summary>
    public void ResetCallback()
    {
        IapResult = null;
    }


    /// <summary>
    /// The id serves as both the general id and the store-specific id.
    /// </summary>
    protected class ProductItem
    {
        public string id;
        public string type;
        public int value;
        public ProductItem(string id, string type, int value)
        {
            this.id = id;
            this.type = type;
            this.value = value;
        }
    }
    /// <summary>
    /// The list an item is in decides the ProductType it is registered with.
    /// </summary>
    private List<ProductItem> productItems = new List<ProductItem>();
    private List<ProductItem> nonConsumableProductItems = new List<ProductItem>();
    private List<ProductItem> subscriptionProductItems = new List<ProductItem>();

    public void Init()
    {
        // This runs on every Init call, so a second call appends the same id again.
        nonConsumableProductItems.Add(new ProductItem("hexsnake.noads", "skindemo", 0));//购买皮肤
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            //初始化物品
            InitializePurchasing();
        }
        CheckSubscribeReceipt();
    }

    private void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        foreach (ProductItem item in productItems)
        {
            // Both stores get the same id, so each store listing must use exactly this id.
            builder.AddProduct(item.id, ProductType.Consumable,
                new IDs{
                    { item.id, AppleAppStore.Name },
                    { item.id, GooglePlay.Name }
                });
        }

        foreach (ProductItem item in nonConsumableProductItems)
        {
            builder.AddProduct(item.id, ProductType.NonConsumable,
           new IDs{
                { item.id, AppleAppStore.Name },
                { item.id, GooglePlay.Name }
           });
        }

        foreach (ProductItem item in subscriptionProductItems)
        {
            builder.AddProduct(item.id, ProductType.Subscription,
                             new IDs{
           { item.id, AppleAppStore.Name },
           { item.id, GooglePlay.Name }
                             });
        }
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// OnInitialized sets both references together. Until then every buy or restore only logs.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    private void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }
    private void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }
    private void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        // Notice how we use the general product identifier in spite of this ID being mapped to
        // custom store-specific identifiers above.
        BuyProductID(kProductIDSubscription);
    }

    /// <summary>
    /// No failure path here invokes IapResult, so a waiting caller gets no result from this call.
    /// </summary>
    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        Debug.LogError("productId = " + productId);
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {

                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized." + productId);
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The statics stay null, so a later Init tries to initialize again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Restored purchases also arrive here. Ids are compared ordinally, so case matters. Complete
    /// is always returned, so the store treats every delivered purchase, matched or not, as
    /// finished and does not resend it on the next launch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        foreach (ProductItem p in productItems)//消耗品
        {
            if (String.Equals(args.purchasedProduct.definition.id, p.id, StringComparison.Ordinal))
            {
                Debug.LogError("p.id = " + p.id);
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                if (IapResult != null)
                {
                    Debug.Log("buy nonConsumableProductItems success callback");
                    IapResult(true);
                }
            }
        }
        foreach (ProductItem p in nonConsumableProductItems)//非消耗品
        {
            if (String.Equals(args.purchasedProduct.definition.id, p.id, StringComparison.Ordinal))
            {
                Debug.LogError("non consumable p.id" + p.id);
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                if (IapResult != null)
                {
                    Debug.Log("buy nonConsumableProductItems success callback");
                    IapResult(true);
                }
            }
        }

        foreach (ProductItem p in subscriptionProductItems)//其他非消耗品
        {
            if (String.Equals(args.purchasedProduct.definition.id, p.id, StringComparison.Ordinal))
            {
                Debug.LogError("subscription p.id" + p.id);
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                if (IapResult != null)
                {
                    Debug.Log("buy nonConsumableProductItems success callback");
                    IapResult(true);
                }
            }
        }
        // Subscribers are cleared whether or not an id matched, so one subscription never sees two
        // purchases.
        IapResult = null;

        // Or ... an unknown product has been purchased by this user. Fill in additional products here....
        Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));



        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        if (failureReason == PurchaseFailureReason.DuplicateTransaction)
        {
            // A duplicate transaction means the item is already owned, so it counts as success.
            // IapResult is not cleared on this path.
            if (IapResult != null)
            {
                Debug.Log("purchase 重复购买");
                IapResult(true);
            }
        }
        else
        {
            // Every other failure reason goes to IAP_Ad with the general product id.
            IAP_Ad.BuyFailed(product.definition.id);
        }
        // The store-specific id logged here equals the general id, because both were registered
        // the same.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void CheckSubscribeReceipt()
    {

    }

}
