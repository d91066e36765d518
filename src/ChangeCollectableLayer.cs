/*
 * Trigger zone for collectables and bombs. While inside, they are moved onto the LayerOnEnter
 * layer and pulled down by 2 units of velocity per physics step. On exit, collectables go to
 * LayerOnExit and bombs go back to layer 18, the same layer BombsManager gives them.
 */
using UnityEngine;

public class ChangeCollectableLayer : MonoBehaviour
{
    public int LayerOnEnter;
    public int LayerOnExit;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Collectable1") || other.gameObject.CompareTag("Collectable2") || other.gameObject.CompareTag("Bomb")) {
            other.gameObject.layer = LayerOnEnter;
            PullCollectableDown(other.gameObject);
        }
    }

    /// <summary>
    /// Stay repeats the enter work, so the downward pull keeps acting for every physics step the
    /// object stays inside.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Collectable1") || other.gameObject.CompareTag("Collectable2") || other.gameObject.CompareTag("Bomb")) {
            other.gameObject.layer = LayerOnEnter;
            PullCollectableDown(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Collectable1") || other.gameObject.CompareTag("Collectable2")) {
            other.gameObject.layer = LayerOnExit;
        }
        else if (other.gameObject.CompareTag("Bomb")) {
            other.gameObject.layer = 18;
        }
    }

    void PullCollectableDown(GameObject collectable) {
        var velocity = collectable.GetComponent<Rigidbody>().velocity;
        velocity.y -= 2f;
        collectable.GetComponent<Rigidbody>().velocity = velocity;
    }
}
