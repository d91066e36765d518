/*
 * Wraps Unity Ads: Start initializes both the Monetization and Advertisement APIs, after which
 * callers request interstitials, banners or rewarded videos. Each request starts a coroutine that
 * polls until its placement is ready, then shows it. Players who bought ad removal get no
 * interstitials or banners, and a finished rewarded video raises the skip-level event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Monetization;
using UnityEngine.Advertisements;
using RoboRyanTron.Unite2017.Events;

public class UnityAds : MonoBehaviour
{
    #region Fields
    
    private string interstitialPlacement = "video";
    private string bannerPlacement = "banner";
    private string rewardedPlacementId = "rewardedVideo";
    private string personalizedPlacementId = "Personalized";

    public const string gameId = "YOUR_UNITY_ADS_GAME_ID";
    public GameState gameState;
    public GameEvent skipLevelEvent;
    public int interstitialFrequency;
    public bool showedRewardedVideo;
    public bool testMode;

    #endregion

    #region Initialization Methods

    void Start()
    {
        // Initialize the Monetization package.
        Monetization.Initialize(gameId, testMode);
        Advertisement.Initialize(gameId, testMode);
    }

    #endregion

    #region Other Methods

    public void ShowInterstitial()
    {
        if(!StoreManager.Instance.PurchasedAds())
        {
            // Needs more than two plays and a play count divisible by interstitialFrequency; with
            // frequency 3 ads show on plays 3, 6, 9, and a frequency of 0 throws.
            if (gameState.playCount > 2 && (gameState.playCount % interstitialFrequency) == 0)
            {
                StartCoroutine(ShowAdWhenReady());
            }
        }        
    }

    public void ShowBanner()
    {
        if(!StoreManager.Instance.PurchasedAds())
        {
            // No banner is requested while another ad is showing.
            if (!Advertisement.isShowing)
            {
                Debug.Log("Show Banner");
                StartCoroutine(ShowBannerWhenReady());
            }
        }       
    }

    private IEnumerator ShowAdWhenReady()
    {
        // Checks every 0.25 s with no time limit, so the coroutine runs until the placement
        // becomes ready or this object is deactivated or destroyed.
        while (!Monetization.IsReady(interstitialPlacement))
        {
            yield return new WaitForSeconds(0.25f);
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(interstitialPlacement) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show();
        }
    }

    private IEnumerator ShowBannerWhenReady()
    {
        while (!Advertisement.IsReady(bannerPlacement))
        {
            yield return new WaitForSeconds(0.25f);
        }

        Advertisement.Banner.Show(bannerPlacement);
    }

    public void HideBanner()
    {
        Debug.Log("HideBanner");
        Advertisement.Banner.Hide(true);
    }

    //Rewarded Video

    public void ShowRewardedAd()
    {
        StartCoroutine(WaitForRewardedAd());
    }

    private IEnumerator WaitForRewardedAd()
    {
        // Polls every frame rather than every 0.25 s.
        while (!Monetization.IsReady(rewardedPlacementId))
        {
            yield return null;
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(rewardedPlacementId) as ShowAdPlacementContent;
        

        if (ad != null)
        {
            // The flag is set before showing, whatever the later result.
            showedRewardedVideo = true;
            ad.Show(RewardedAdFinished);
        }
    }

    void RewardedAdFinished(UnityEngine.Monetization.ShowResult result)
    {
        // Only a fully watched video grants the reward; skipped or failed results do nothing.
        if(result == UnityEngine.Monetization.ShowResult.Finished)
        {
            Debug.Log("Reward Player");
            skipLevelEvent.Raise();            
        }
    }

    public bool RewardedVideoReady()
    {
        return Monetization.IsReady(rewardedPlacementId);
    }

    #endregion
}
