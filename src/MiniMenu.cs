/*
 * Settings pop-up that shows or hides a restore-purchases button and a no-ads button, using the
 * restore button's active state as the open flag. Purchase actions go to StoreManager.Instance and
 * then close the menu.
 */
using UnityEngine;

public class MiniMenu : MonoBehaviour
{
    public GameObject gearButton;
    public GameObject restorePurchasesButton;
    public GameObject noADSButton;

    public void ToggleMenu()
    {
        if(restorePurchasesButton.activeSelf)
        {
            HideMenu();
        }
        else
        {
            ShowMenu();
        }
    }

    public void ShowMenu()
    {
        restorePurchasesButton.SetActive(true);
        // The no-ads button stays hidden once ads were purchased.
        if(!StoreManager.Instance.PurchasedAds())
        {
            noADSButton.SetActive(true);
        }
    }

    public void HideMenu()
    {
        restorePurchasesButton.SetActive(false);
        noADSButton.SetActive(false);
    }

    public void BuyNoADS()
    {
        StoreManager.Instance.BuyNoAds();
        HideMenu();
    }

    public void RestorePurchases()
    {
        StoreManager.Instance.RestorePurchases();
        HideMenu();
    }

}
