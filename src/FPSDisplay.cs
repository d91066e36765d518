/*
 * Smooths frame time each frame and draws the resulting frames-per-second value in the top-right
 * corner of the screen with the immediate-mode GUI.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    #region Fields

    private float deltaTime = 0.0f;

    #endregion

    #region Update Call

    private void Update()
    {
        // Moves the average 10% toward the latest frame time; from 0 with a 0.02 s frame it
        // becomes 0.002.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    #endregion

    #region Other Methods

    private void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h);
        style.alignment = TextAnchor.UpperRight;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{1:0.} fps", msec, fps);
        GUI.Label(rect, text, style);
    }

    #endregion
}
