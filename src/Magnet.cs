/*
 * While playing, gives any non-bomb object that enters its trigger a velocity toward the parent's
 * position, scaled by forceRatio, so objects farther away move faster.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
    public float forceRatio;

    void OnTriggerEnter(Collider other)
    {
        if (GetComponentInParent<Hole>().gameState.isPlaying && !other.gameObject.CompareTag("Bomb"))
        {
            Vector3 dir = gameObject.transform.parent.transform.position - other.gameObject.transform.position;
            other.GetComponent<Rigidbody>().velocity = dir * forceRatio;
        }
    }

}
