/*
 * Shows a text message in a popup; closing the popup hides it and then raises the destroyBanner
 * event for any registered listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using RoboRyanTron.Unite2017.Events;

public class Message : MonoBehaviour
{
    #region Fields

    public Text text;
    public Button closeButton;
    public GameEvent destroyBanner;

    #endregion

    #region Other Methods

    public void Show(string msg)
    {
        gameObject.SetActive(true);
        text.text = msg;
    }

    public void Close()
    {
        gameObject.SetActive(false);
        destroyBanner.Raise();
    }

    #endregion
}
