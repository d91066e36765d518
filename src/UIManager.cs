/*
 * Acts as the scene's access point for the UI: other code reaches it through Instance and calls
 * its show, hide and update methods, which forward to the menu, HUD, level-complete, level-failed,
 * score-popup, mini-menu and message components. Score and level values are read from the shared
 * gameData asset. Instance is null until the first UIManager's Awake runs, and a later instance
 * never replaces it.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    #region Singleton

    static UIManager _instance;

    public static UIManager Instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    #region Fields

    public GameData gameData;
    public GameObject canvas;
    public Menu menu;
    public HUD hud;
    public LevelComplete levelComplete;
    public LevelFailed levelFailed;
    public ScorePoint scorePoint;
    public GameObject refreshIAP;
    public MiniMenu miniMenu;
    public Message message;

    #endregion

    #region Initialization Methods
    
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    #endregion

    #region Other Methods

    //Menu

    public void ShowMenu()
    {
        menu.Show();
    }

    public void HideMenu()
    {
        menu.Hide();
    }

    //HUD

    public void ShowHUD()
    {
        hud.Show();
        // Refreshes the level text and the level bar's labels from gameData each time the HUD is
        // shown.
        UpdateLevel();
    }

    public void HideHUD()
    {
        hud.Hide();
    }

    //Level complete

    public void ShowLevelComplete()
    {
        levelComplete.Show();
    }

    public void HideLevelComplete()
    {
        levelComplete.Hide();
    }

    //Level failed

    public void ShowLevelFailed()
    {
        levelFailed.Show();        
    }

    public void HideLevelFailed()
    {
        levelFailed.Hide();
    }

    //Update Score

    public void UpdateScore()
    {
        hud.UpdateScore(gameData.Score);
    }

    //Update Level

    public void UpdateLevel()
    {
        hud.UpdateLevel(gameData.Level);
    }

    public void SetLevel(int level)
    {
        hud.SetLevel(level);
    }

    public void UpdateLevelBar(float val)
    {
        hud.UpdateLevelBar(val);
    }

    public void ResetLevelBar()
    {
        hud.ResetLevelBar();
    }

    //UpdateScorePoint
    public void ShowScorePoint(Vector3 position)
    {
        // Converts the world position to screen pixels with the main camera and always shows a
        // non-bonus value of 1.
        scorePoint.ShowScorePoint(1, false, Camera.main.WorldToScreenPoint(position));
    }


    //Show message
    public void ShowMessage(string text)
    {
        message.Show(text);
    }

    //HideMiniMenu
    public void HideMiniMenu()
    {
        miniMenu.HideMenu();
    }

    #endregion
}
