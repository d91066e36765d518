/*
 * Holds the current level number and the score. Initialize reads the level from PlayerPrefs under
 * "level", writing 1 when the key is absent, and UpdateLevel saves it after each increment. The
 * score resets to 0 on Initialize and lives only in memory.
 */
using UnityEngine;


[System.Serializable]
[CreateAssetMenu(fileName = "GameData", menuName = "GameData", order = 1)]
public class GameData : ScriptableObject
{
    public LevelData[] levels;
    public LevelData[] extraLevels;
    int level;
    int score;

    public int Level
    {
        get
        {
            return level;
        }
    }

    public int Score
    {
        get
        {
            return score;
        }
    }

    public void Initialize()
    {
        level = GetLevelFromPlayerPrefs();
        score = 0;
        UIManager.Instance.UpdateScore();
    }

    public LevelData GetCurrentLevelData() {
        // Levels 1 to levels.Length map directly; above that the extraLevels repeat. For example,
        // with 10 levels and 3 extras, level 12 gives (12-1)%3 = 2.
        if (level <= levels.Length)
        {
            return levels[level - 1];
        }
        else {	
            return extraLevels[(level - 1) % extraLevels.Length];
        }
    }

    public LevelData GetExtraLevelData() {
        return extraLevels[(level - 1) % extraLevels.Length];
    }

    public LevelData GetLevelData(int _level) {
        return levels[_level-1];
    }

    public void UpdateLevel()
    {
        level++;
        SaveLevelToPlayerPrefs();
    }

    public void UpdateScore() {
        score++;
    }

    int GetLevelFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("level"))
        {
            return PlayerPrefs.GetInt("level");
        }
        else
        {
            PlayerPrefs.SetInt("level", 1);
            return 1;
        }
    }

    void SaveLevelToPlayerPrefs()
    {
        PlayerPrefs.SetInt("level", level);
    }


}
