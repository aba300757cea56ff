using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sets up Unity IAP for three consumable crystal packs and adds the crystals when the store
/// confirms a purchase.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These IDs must match the store's product IDs; ProcessPurchase compares them ordinally, so
    /// case matters.
    /// </summary>
    public static string Crystls1550 = "crystals1550";
    public static string Crystls5150 = "crystals5150";
    public static string Crystls11500 = "crystals11500";
    /// <summary>
    /// Static so the references outlive this object; Start skips set-up when a controller is
    /// already held.
    /// </summary>
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.



    // Start is called before the first frame update
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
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
        builder.AddProduct(Crystls1550, ProductType.Consumable);
        // Every product must be added before Initialize, as the builder is handed over at that
        // point.
        builder.AddProduct(Crystls5150, ProductType.Consumable);
        builder.AddProduct(Crystls11500, ProductType.Consumable);
      
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    //Buy Products methods
    public void Buy1550()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Crystls1550);
    }
    public void Buy5150()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Crystls5150);
    }    
    
    public void Buy11500()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Crystls11500);
    }

    /// <summary>
    /// A request made before initialization finishes, or for an unavailable product, is only logged
    /// and dropped, with no retry.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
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
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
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


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    //This would be call even you Close the game when last was not completed
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Returning Complete tells Unity IAP the purchase is finished and will not be delivered
        // again, so the crystals are added before returning. This can also run at launch for a
        // purchase left unfinished in an earlier session.
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        // A consumable product has been purchased by this user.
        if (string.Equals(args.purchasedProduct.definition.id, Crystls1550, System.StringComparison.Ordinal))
        {
            //Gain 1550 Crystals
            EconomyManager.AddCrystals(1550);
            // The amount shown must stay in step with the amount added just above.
            MessagePanel.ShowCashMessage("+1550", Color.green);
            
        }
    
        // Or ... another consumable product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, Crystls5150, System.StringComparison.Ordinal))
        {
            //Gain 5150 Crystals
            EconomyManager.AddCrystals(5150);
            MessagePanel.ShowCashMessage("+5150", Color.green);
        }
        // Or ... another consumable product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, Crystls11500, System.StringComparison.Ordinal))
        {
            //Gain 11500 Crystals
            EconomyManager.AddCrystals(11500);
            MessagePanel.ShowCashMessage("+11500", Color.green);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Logs the store-specific ID, which can differ from the general ID used in BuyProductID.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
