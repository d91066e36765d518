/*
 * Describes one level: its player and collectables prefabs, holes, bomb spots and the player's
 * start pose. A zero playerPosition keeps the prefab's position.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LevelData", menuName = "LevelData", order = 1)]
public class LevelData : ScriptableObject
{
    public GameObject player;
    public GameObject collectables;
    [SerializeField]
    public HoleData[] dynamicHoles;
    [SerializeField]
    public Vector3[] bombsPositions;
    public Vector3 playerRotation = Vector3.zero;
    public Vector3 playerPosition = Vector3.zero;
}
