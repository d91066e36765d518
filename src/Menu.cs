/*
 * Shows the main menu, removing its ad-related elements when ads are already purchased, and on
 * play hides itself and raises the start-game event.
 */
using UnityEngine;
using UnityEngine.UI;
using RoboRyanTron.Unite2017.Events;

public class Menu : MonoBehaviour
{
    #region Fields

    public GameEvent startGameEvent;
    public GameObject btnPlay;
    public Text txtHighScore;
    public Text txtLevel;
    public GameObject btnNoADS;
    public GameObject btnSkip;
    public GameObject videoIcon;
    public GameObject skipText;

    #endregion

    #region Other Methods

    public void Show()
    {
        gameObject.SetActive(true);
        if(StoreManager.Instance.PurchasedAds())
        {
            DestroyBanner();
        }
    }    

    /// <summary>
    /// Hides the no-ads button and video icon and sets the skip text's local y to 7.8 while keeping
    /// its x and z, the same layout LevelFailed uses.
    /// </summary>
    public void DestroyBanner()
    {
        btnNoADS.SetActive(false);
        videoIcon.SetActive(false);
        Vector3 tempPos = skipText.transform.localPosition;
        tempPos.y = 7.8f;
        skipText.transform.localPosition = tempPos;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnBtnPlayClick()
    {
        Hide();
        startGameEvent.Raise();
    }

    #endregion
}
