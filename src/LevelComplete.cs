/*
 * Plays the level-complete screen: Show snaps the background transparent and the two texts off to
 * the sides, then a coroutine fades the background in and slides the texts back in turn before
 * revealing the play button. The no-ads button appears only when ads have not been purchased.
 * Pressing play hides the screen and raises the start-game event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using RoboRyanTron.Unite2017.Events;

public class LevelComplete : MonoBehaviour
{
    #region Fields

    public GameEvent startGameEvent;
    public Text txtLevel;
    public Text lblComplete;
    public GameObject btnPlay;
    public Image bgTitle;
    public GameObject btnNoADS;
    private Image screenBackground; 

    #endregion

    #region Initialization Methods

    private void Awake()
    {
        // Caches the Image on this object; Show, Hide and the animation fade it, so Awake must run
        // first.
        screenBackground = GetComponent<Image>();
    }

    #endregion

    #region Animate Methods

    public void Show()
    {
        gameObject.SetActive(true);
        btnPlay.SetActive(false);
        btnNoADS.SetActive(false);
        screenBackground.DOFade(0f, 0f);
        txtLevel.transform.DOLocalMoveX(1080, 0);
        lblComplete.transform.DOLocalMoveX(-1080, 0);

        gameObject.SetActive(true);
        StartCoroutine(Animate());
    }

    private IEnumerator Animate()
    {
        // Displays the level just finished, one below the stored level, e.g. a stored 5 shows
        // "Level 4".
        txtLevel.text = "Level " + (UIManager.Instance.gameData.Level - 1);
        lblComplete.text = "COMPLETE!";

        screenBackground.DOFade(0.75f, 1f);
        txtLevel.transform.DOLocalMoveX(0, 0.5f);

        yield return new WaitForSeconds(0.65f);

        lblComplete.transform.DOLocalMoveX(0, 0.5f);

        // The play button appears about 1.15 s after Show, once the second slide has ended.
        yield return new WaitForSeconds(0.5f);
        btnPlay.SetActive(true);

        if(!StoreManager.Instance.PurchasedAds())
        {
            btnNoADS.SetActive(true);
        }
    }

    public void DestroyBanner()
    {
        btnNoADS.SetActive(false);
    }

    #endregion

    #region Other Methods

    public void Hide()
    {        
        txtLevel.text = "";
        lblComplete.text = "";
        screenBackground.DOFade(0f, 0f);
        txtLevel.transform.DOLocalMoveX(1080, 0);
        lblComplete.transform.DOLocalMoveX(-1080, 0);
        btnPlay.SetActive(true);
        btnNoADS.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnBtnPlayClick()
    {
        Hide();
        startGameEvent.Raise();
    }

    #endregion
}
