/*
 * Scene controls: wipe all PlayerPrefs and reload scene 0, reload without wiping, or flip the
 * debug menu's active state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reset : MonoBehaviour
{
    public GameObject debugMenu;
    public void ResetScene()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("RESET");
        SceneManager.LoadScene(0);
    }

    public void Reload()
    {
        SceneManager.LoadScene(0);
    }

    public void ToggleDebug()
    {
        debugMenu.SetActive(!debugMenu.activeSelf);
    }


}
