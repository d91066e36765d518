/*
 * Animates one floating score popup: it places the text at a screen position, sets it to "+value",
 * lifts it 50 units while fading in and out, and finally deactivates its own game object so
 * ScorePoint can reuse it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class PointAnimation : MonoBehaviour
{
    #region Fields

    public Text txtScorePoint;
    public float txtScorePointX;
    public float txtScorePointY;

    #endregion

    #region Other Methods

    public void ShowScorePoint(int val, bool bonus, Vector3 position)
    {
        if (bonus)
        {
            txtScorePoint.color = Color.white;
            txtScorePoint.fontSize = 60;
            txtScorePointX = position.x;
            txtScorePointY = position.y;
        }
        else
        {
            txtScorePoint.color = Color.white;
            txtScorePoint.fontSize = 60;
            txtScorePointX = position.x;
            txtScorePointY = position.y;
        }

        StartCoroutine(ShowScorePointCoroutine(val, bonus, position));
    }

    IEnumerator ShowScorePointCoroutine(int val, bool bonus, Vector3 position)
    {
        // Zero-duration tweens snap the text invisible and to the target position before the
        // visible animation starts.
        txtScorePoint.DOFade(0, 0);
        txtScorePoint.gameObject.transform.DOMoveX(position.x, 0);
        txtScorePoint.gameObject.transform.DOMoveY(position.y, 0);

        if (bonus)
            txtScorePoint.text = "+" + val.ToString();
        else
            txtScorePoint.text = "+" + val.ToString();

        // Rises from the stored Y set in ShowScorePoint, which equals position.y, e.g. from 300 to
        // 350 over 0.4 s.
        txtScorePoint.gameObject.transform.DOMoveY(txtScorePointY + 50, 0.4f);
        txtScorePoint.DOFade(1, 0.15f);
        yield return new WaitForSeconds(0.3f);
        txtScorePoint.DOFade(0, 0.2f);
        yield return new WaitForSeconds(0.2f);

        gameObject.SetActive(false);
    }

    #endregion
}
