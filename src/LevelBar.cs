/*
 * Drives a level progress bar: tweens its fill toward a target, labels the current and next level,
 * and tints the next-level marker when the fill reaches full.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelBar : MonoBehaviour
{
    #region Fields

    public Image fillImage;
    public Text currentLevelText;
    public Text nextLevelText;
    public GameObject nextLevelUI;
    public GameObject currentLevelUI;
    public GameObject backgroundUI;
    public GameColors gameColors;

    #endregion

    #region Other Methods

    public void UpdateFill(float val)
    {
        // Only an exact 1.0 marks completion; the marker takes the fill color at once, while the
        // fill tween still runs for 0.2 s.
        fillImage.DOFillAmount(val, 0.2f);

        //Complete a level

        if(val == 1.0f)
        {
            NextLevelUIComplete();
        }
    }

    public void ResetFill()
    {
        fillImage.fillAmount = 0.0f;
        nextLevelUI.GetComponent<Image>().color = gameColors.HTMLToColor("#5D5D5D");
    }

    public void UpdateLevel(int _level)
    {
        currentLevelText.text = _level.ToString();
        nextLevelText.text = (_level + 1).ToString();
    }

    private void NextLevelUIComplete()
    {
        nextLevelUI.GetComponent<Image>().color = fillImage.color;
    }

    #endregion
}
