/*
 * Takes its child count at Awake as the level's collectable total; later changes to the children
 * do not update it. Explode waits 0.2 seconds, then launches every child upward at a random
 * velocity.
 */
using UnityEngine;

public class Collectables : MonoBehaviour
{
    int count;

    public int Count
    {
        get
        {
            return count;
        }
    }

    void Awake()
    {
        count = transform.childCount;
    }

    public void Explode() {
        Invoke("DelayedExplosion",.2f);
    }

    void DelayedExplosion() {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5, 5), Random.Range(40, 50), Random.Range(-5, 5));
        }
    }
}
