/*
 * Forwards score, level, speed and level-progress updates to on-screen text fields and a LevelBar,
 * and shows or hides the whole HUD by toggling its game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    #region Fields

    public Text txtLevel;
    public Text txtScore;
    public Text txtSpeed;
    public LevelBar levelBar;

    #endregion

    #region Other Methods

    public void UpdateScore(int _score)
    {
        txtScore.text = _score.ToString();
    }

    public void UpdateLevel(int _level)
    {
        txtLevel.text = _level.ToString();
        levelBar.UpdateLevel(_level);
    }

    /// <summary>
    /// Unlike UpdateLevel, changes only the level text and leaves the LevelBar's current and next
    /// labels as they were.
    /// </summary>
    public void SetLevel(int level)
    {
        txtLevel.text = level.ToString();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void UpdateLevelBar(float val)
    {
        levelBar.UpdateFill(val);
    }

    public void ResetLevelBar()
    {
        levelBar.ResetFill();
    }

    public void UpdateSpeed(float val)
    {
        txtSpeed.text = val.ToString();
    }

    #endregion
}
