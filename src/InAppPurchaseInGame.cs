/*
 * Wraps Unity IAP for one non-consumable product behind static methods and static events. InitIAP
 * creates the single listener instance and starts store initialization; OnInitialized then stores
 * the controller and extension provider, which IsInitialized checks. BuyLicense raises the
 * IsBuying flag and starts a purchase, and the store callbacks ProcessPurchase and
 * OnPurchaseFailed use that flag to report either a purchase or a restore result through the
 * matching event.
 */
using UnityEngine;
using UnityEngine.Purchasing;
public class InAppPurchaseInGame : IStoreListener
{
    #region singleton

   

    public static InAppPurchaseInGame instance;

    #endregion
    #region IAP

    public static string productID = "coin99";

    // Khoi tao Unity IAP
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    #endregion

        #region callBackDelegate
        /// <summary>
        /// Each event starts with an empty delegate, so Invoke needs no null check even when nobody
        /// is subscribed.
        /// </summary>
        public static event System.Action IAPOnPurchaseFailed = delegate () { };

    public static event System.Action IAPOnPurchaseSuccess = delegate () { };

    public static event System.Action IAPOnRestoreFailed = delegate () { };

    public static event System.Action IAPOnRestoreSuccess = delegate () { };

    public static event System.Action IAPOnInitSuccess = delegate () { };

    public static event System.Action<string> IAPOnInitFailed = delegate (string i) { };

    #endregion

    #region BuyIAP

    //Khởi tạo unity IAP
    public static void InitIAP()
    {

        // The instance must exist before InitializePurchasing, because it is passed to
        // UnityPurchasing.Initialize as the listener that receives every store callback.
        if (instance == null)
            instance = new InAppPurchaseInGame();

        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    //Kiểm tra khởi tạo thành
    public static bool IsInitialized()
    {
        // Both fields are set together in OnInitialized, so either being null means initialization
        // has not finished or did not succeed.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //Kiểm tra người dùng đã mua trước đó hay chưa
    public static void CheckItemBoughtBefore()
    {
        if (IsInitialized())
        {
            //Lấy thông tin mua hàng
            Product productBuy = m_StoreController.products.WithID(productID);

            // For a non-consumable product, a receipt means the store records it as already owned.
            if (productBuy != null && productBuy.hasReceipt)
            {
                Debug.Log("ng nay da mua");
            }
            else
            {
                Debug.Log("ng nay chua mua");
            }
        }
        else
        {

        }
    }

    private static bool IsBuying = false;
    public static void BuyLicense()
    {

        // IsBuying is set here and cleared only in OnPurchaseFailed; while it is true,
        // ProcessPurchase reports any delivery of productID as a purchase rather than a restore.
        IsBuying = true;
        BuyProductID(productID);
    }
    public static void RestorePurchases()
    {

        if (!IsInitialized())
        {
            InitIAP();
        }

        // Transaction restore is requested only on iOS and macOS players; restored products arrive
        // through ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            IAppleExtensions aExt = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            aExt.RestoreTransactions((result) => {

            });
        }
        else
        {

        }
    }

    //Khởi tạo mua hàng 
    private static void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        //Khởi tạo khung mua hàng
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Registered as NonConsumable, so the store keeps ownership and the product can be
        // restored.
        builder.AddProduct(productID, ProductType.NonConsumable);


        UnityPurchasing.Initialize(instance, builder);
    }

    //Khởi tạo mua app
    private static void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
       
            }
        }
        else
        {
           
        }
    }
    #endregion

    #region IstoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        IAPOnInitSuccess.Invoke();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        IAPOnInitFailed.Invoke(error.ToString());
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison matches the exact product id; any other product is completed without
        // raising an event.
        if (string.Equals(args.purchasedProduct.definition.id, productID, System.StringComparison.Ordinal))
        {

            if (IsBuying)
            {
                IAPOnPurchaseSuccess.Invoke();
            }
            else
            {
                IAPOnRestoreSuccess.Invoke();
            }
        }
        else
        {

        }

        // Returning Complete tells Unity IAP the purchase has been handled, so it is not delivered
        // again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (IsBuying)
        {
            IAPOnPurchaseFailed.Invoke();
            IsBuying = false;
        }

        else
        {
            IAPOnRestoreFailed.Invoke();
        }
    }
    #endregion
}
