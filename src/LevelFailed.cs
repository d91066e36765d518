/*
 * Shows the level-failed screen and, when ads are already purchased, strips its ad-related
 * elements; pressing play hides the screen and raises the start-game event.
 */
using UnityEngine;
using RoboRyanTron.Unite2017.Events;

public class LevelFailed : MonoBehaviour
{
    #region Fields

    public GameEvent startGameEvent;
    public GameObject noADS;
    public GameObject btnPlay;
    public GameObject videoIcon;
    public GameObject skipText;

    #endregion

    #region Other Methods

    public void Show()
    {
        gameObject.SetActive(true);

        if (StoreManager.Instance.PurchasedAds())
        {
            DestroyBanner();
        }
    }

    /// <summary>
    /// Hides the no-ads button and video icon and puts the skip text at local y 7.8, keeping its x
    /// and z.
    /// </summary>
    public void DestroyBanner()
    {
        Debug.Log("Level failed destroy banner");
        noADS.SetActive(false);
        videoIcon.SetActive(false);
        Vector3 tempPos = skipText.transform.localPosition;
        tempPos.y = 7.8f;
        skipText.transform.localPosition = tempPos;
    }

    public void OnBtnPlayClick()
    {
        Hide();
        startGameEvent.Raise();
    }

    public void Hide()
    {
        Debug.Log("Hide level failed");
        gameObject.SetActive(false);
    }

    #endregion
}
