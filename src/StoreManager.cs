/*
 * Starts Unity IAP once, from the first instance to wake, with a single non-consumable product. It
 * keeps the controller that the store hands back in OnInitialized. Until then storeController is
 * null and PurchasedAds answers false, while BuyNoAds and RestorePurchases go through the
 * controller. Purchases, restores with nothing held, and failures all end in a message through
 * UIManager.Instance. ProcessPurchase returns Complete for every product, so the store treats each
 * transaction as finished at once.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells and restores the ad removal. It counts as bought only while the store holds its receipt.
/// </summary>
public class StoreManager : MonoBehaviour, IStoreListener
{
    #region Singleton

    static StoreManager _instance;

    public static StoreManager Instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    #region Fields

    public const string noAdsProductId = "no_ads";
    IStoreController storeController;

    #endregion

    #region Initialization Methods

    private void Awake()
    {
        // A later StoreManager leaves _instance and IAP alone, so Instance stays the first one.
        if (_instance == null)
        {
            _instance = this;
            UnityPurchasing.Initialize(this, new ConfigurationBuilder().AddProduct(noAdsProductId, ProductType.NonConsumable));
        }
    }

    public void OnInitialized(IStoreController controller)
    {
        storeController = controller;
    }

    #endregion

    #region Other Methods

    public bool PurchasedAds()
    {
        return storeController != null && storeController.products.WithID(noAdsProductId).hasReceipt;
    }

    public void BuyNoAds()
    {
        storeController.InitiatePurchase(noAdsProductId);
    }

    /// <summary>
    /// A held purchase comes back through ProcessPurchase; the player hears only when there was none.
    /// </summary>
    public void RestorePurchases()
    {
        storeController.RestoreTransactions(result =>
        {
            if (!PurchasedAds())
            {
                UIManager.Instance.ShowMessage("No purchases to restore");
            }
        });
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (e.purchasedProduct.definition.id == noAdsProductId)
        {
            UIManager.Instance.ShowMessage("Ads removed");
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        UIManager.Instance.ShowMessage("Purchase failed");
    }

    #endregion
}
