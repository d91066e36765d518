/*
 * Editor helper that writes the assigned hole objects into the LevelData asset. Each hole's
 * position and scale are copied. Its type is Square when its name contains "Square" and Circle
 * otherwise, and its collectable type is Collectable1 when tagged so and Collectable2 otherwise.
 * Save marks the asset dirty so that AssetDatabase.SaveAssets writes it to disk.
 */
using UnityEngine;
using UnityEditor;


public class LevelEditor : MonoBehaviour
{
    public LevelData level;
    public GameObject[] dynamicHoles;



    public void SaveAsset(){
        level.dynamicHoles = new HoleData[dynamicHoles.Length];
        for (int i = 0; i < level.dynamicHoles.Length; i++)
        {
            level.dynamicHoles[i] = new HoleData();
            level.dynamicHoles[i].position = dynamicHoles[i].transform.position;
            level.dynamicHoles[i].scale = dynamicHoles[i].transform.localScale;
            if (dynamicHoles[i].name.Contains("Square")) {
                level.dynamicHoles[i].holeType = DynamicHoleType.Square;
            }
            else {
                level.dynamicHoles[i].holeType = DynamicHoleType.Circle;
            }

            if (dynamicHoles[i].CompareTag("Collectable1"))
            {
                level.dynamicHoles[i].collectableType = CollectableType.Collectable1;
            }
            else {
                level.dynamicHoles[i].collectableType = CollectableType.Collectable2;
            }
        }
        Save();
    }

    public void Save(){
        EditorUtility.SetDirty(level);
        AssetDatabase.SaveAssets();
    }

	
}
