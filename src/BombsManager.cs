/*
 * Keeps a reusable pool of bomb objects parented to this manager. InitializeBombs places one bomb
 * at each given position and turns its physics on. It takes an inactive pooled bomb when there is
 * one and instantiates a new one otherwise. ResetBombs freezes and deactivates every pooled bomb
 * so the next level can reuse them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BombsManager : MonoBehaviour
{
    public GameObject bombPrefab;
    public List<GameObject> bombsPool;

    void Start()
    {
        bombsPool = new List<GameObject>();
    }

    public void InitializeBombs(Vector3[] positions)
    {
        // Each position keeps its x and z, but y is forced to 2.6 and the yaw is picked at random
        // between 0 and 180 degrees.
        for (int i = 0; i < positions.Length; i++)
        {
            var bomb = GetBombFromPool();
            bomb.layer = 18;
            bomb.GetComponent<Rigidbody>().isKinematic = false;
            bomb.transform.rotation = Quaternion.Euler(0,Random.Range(0,180),0);
            bomb.transform.position = new Vector3(positions[i].x, 2.6f, positions[i].z);
            bomb.SetActive(true);
        }
    }

    GameObject GetBombFromPool()
    {
        for (int i = 0; i < bombsPool.Count; i++)
        {
            // Any bomb that is deactivated, by ResetBombs or when collected, can be handed out
            // again.
            if (!bombsPool[i].activeSelf)
            {
                return bombsPool[i];
            }
        }
        var bomb = Instantiate(bombPrefab,transform);
        bombsPool.Add(bomb);
        return bomb;
    }

    public void ResetBombs()
    {
        for (int i = 0; i < bombsPool.Count; i++) {
            // Made kinematic before deactivating, so a reused bomb stays still until
            // InitializeBombs turns physics back on.
            bombsPool[i].GetComponent<Rigidbody>().isKinematic = true;
            bombsPool[i].SetActive(false);
        }
    }
}
