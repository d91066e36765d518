/*
 * Debug panel that pauses play while enabled, shows the level slider's value in a label, and can
 * save that value as the level before reloading scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugMenu : MonoBehaviour
{
    public Slider sliderLevel;
    public Text txtLevel;

    public GameState gameState;

    private void Start()
    {
        sliderLevel.onValueChanged.AddListener((float c) => { LevelChange(); } );
    }

    private void OnEnable()
    {
        gameState.isPlaying = false;
    }

    public void Hide()
    {
        gameState.isPlaying = true;
        this.gameObject.SetActive(false);
    }

    public void LevelChange()
    {
        txtLevel.text = sliderLevel.value.ToString();
    }

    public void ResetToLevel()
    {
        // Rounding handles a non-whole slider value, e.g. 3.6 saves as 4.
        PlayerPrefs.SetInt("level", Mathf.RoundToInt(sliderLevel.value) );
        Debug.Log("RESET");
        SceneManager.LoadScene(0);
    }
}
