/*
 * Keeps a pool of ten score popups cloned under this object and hands each request to the first
 * inactive one; a popup deactivates itself when its animation ends.
 */
using UnityEngine;

public class ScorePoint : MonoBehaviour {

    #region Fields

    public GameObject pointAnimation;
    public GameObject[] pointAnimationsPool;

    #endregion

    #region Update Calls

    void Start()
    {
        pointAnimationsPool = new GameObject[10];

        for (int i = 0; i < pointAnimationsPool.Length; i++)
        {
            // Deactivating the template first makes every clone start inactive, and so available.
            pointAnimation.SetActive(false);
            pointAnimationsPool[i] = Instantiate(pointAnimation, transform);
        }

    }
    #endregion

    #region Other Methods

    public void ShowScorePoint(int val, bool bonus, Vector3 position)
    {
        for (int i = 0; i < pointAnimationsPool.Length; i++)
        {
            // With all ten busy, the request is dropped.
            if(!pointAnimationsPool[i].activeSelf)
            {
                pointAnimationsPool[i].SetActive(true);
                pointAnimationsPool[i].GetComponent<PointAnimation>().ShowScorePoint(val, bonus, position);
                break;
            }
        }
        
    }

    #endregion

}
