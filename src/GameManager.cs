/*
 * Drives the game session. Start resets the shared GameState and builds the first level, and
 * StartGame turns isPlaying on. LevelComplete and LevelFailed act only while isPlaying is true and
 * turn it off, so each runs once per play. A coroutine then shows the result UI and an
 * interstitial after a delay. Skipping a failed level calls SkipLevel directly when ads were
 * purchased and otherwise goes through a rewarded ad.
 */
using System.Collections;
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public LevelManager levelManager;
    public UnityAds unityAds;
    public GameData gameData;
    public GameState gameState;

    void Awake()
    {
        SetQualitySettings();
    }

    void SetQualitySettings()
    {
        Application.targetFrameRate = 60;
        // A vSyncCount of 0 lets the targetFrameRate of 60 take effect instead of the display's
        // sync.
        QualitySettings.vSyncCount = 0;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        GameAnalytics.Initialize();
        gameState.isPlaying = false;
        gameState.playCount = 0;
        levelManager.Initialize();
        UIManager.Instance.ShowMenu();
        UIManager.Instance.UpdateLevel();
        UIManager.Instance.ResetLevelBar();
        unityAds.ShowBanner();
    }

    public void StartGame()
    {
        gameState.playCount++;
        gameState.isPlaying = true;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,Application.version,gameData.Level.ToString("00000"));
        UIManager.Instance.ShowHUD();
        UIManager.Instance.ResetLevelBar();
        UIManager.Instance.HideMiniMenu();

        // The first play uses the level built in Start. Later plays tear it down and rebuild it,
        // which rereads the level from PlayerPrefs.
        if (gameState.playCount > 1)
        {
            levelManager.Clear();
            levelManager.Initialize();
        }
    }

    public void LevelComplete()
    {
        if (gameState.isPlaying) {
            gameState.isPlaying = false;
            // The level is reported as Level - 1 because LevelManager's collect path advances the
            // level before it raises its completion event.
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, Application.version, (gameData.Level -1 ).ToString("00000"),gameData.Score);
            StartCoroutine(LevelCompleteCoroutine());
        }
    }

    IEnumerator LevelCompleteCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        UIManager.Instance.ShowLevelComplete();
        yield return new WaitForSeconds(1f);
        UIManager.Instance.HideHUD();
        unityAds.ShowInterstitial();
    }

    public void LevelFailed()
    {
        if (gameState.isPlaying)
        {
            gameState.isPlaying = false;
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, Application.version, gameData.Level.ToString("00000"), gameData.Score);
            levelManager.SetGrayScale();
            StartCoroutine(LevelFailedCoroutine());
        }
    }

    IEnumerator LevelFailedCoroutine()
    {
        yield return new WaitForSeconds(2f);
        UIManager.Instance.ShowLevelFailed();
        unityAds.ShowInterstitial();
    }

    public void ShowSkipLevelAd() {
        if (StoreManager.Instance.PurchasedAds()) {
            SkipLevel();
        } else {
            unityAds.ShowRewardedAd();
        }
    }

    public void SkipLevel() {
        gameData.UpdateLevel();
        UIManager.Instance.HideLevelFailed();
        StartGame();
    }
}
