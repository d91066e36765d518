/*
 * One level's colours for the ground, both piece types, both holes and the grass.
 */
using UnityEngine;

[System.Serializable]
public class LevelColor
{
    public Color ground;
    public Color collectable1;
    public Color collectable2;
    public Color hole1;
    public Color hole2;
    public Color grass;
}
