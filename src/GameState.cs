using UnityEngine;

/// <summary>
/// Shared between the managers, so one round's state is seen by all of them.
/// </summary>
[CreateAssetMenu(fileName = "GameState", menuName = "GameState", order = 1)]
public class GameState : ScriptableObject
{
    public bool isPlaying;
    public int playCount;
}
