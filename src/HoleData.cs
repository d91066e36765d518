using UnityEngine;

[System.Serializable]
public class HoleData
{
    public Vector3 position;
    public Vector3 scale;
    public DynamicHoleType holeType;
    public CollectableType collectableType;
}

public enum DynamicHoleType
{
    Square,
    Circle
}

/// <summary>
/// The value names are the pieces' tags, so a hole takes its type's name as its tag.
/// </summary>
public enum CollectableType
{
    Collectable1,
    Collectable2
}
