/*
 * When a collectable of either tag collides with this object, it gets the death material and the
 * game-over event is raised; other collisions are ignored.
 */
using RoboRyanTron.Unite2017.Events;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bounds : MonoBehaviour
{
    public GameEvent gameOverEvent;
    public GameColors gameColors;

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Collectable1") || other.gameObject.CompareTag("Collectable2"))
        {
            other.gameObject.GetComponent<MeshRenderer>().material = gameColors.death;
            gameOverEvent.Raise();
        }
    }

}
