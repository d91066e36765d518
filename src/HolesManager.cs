/*
 * Instantiates a circle or square hole prefab for each HoleData, places it, applies the stored x
 * and z scale, and sets its type. The holes are kept in a list so DestroyHoles can remove them
 * when the level is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class HolesManager : MonoBehaviour
{
    public GameObject squareHolePrefab;
    public GameObject circleHolePrefab;

    public List<GameObject> holes;

    public void CreateHoles(HoleData[] holesData)
    {
        holes = new List<GameObject>();
        for (int i = 0; i < holesData.Length; i++)
        {
            GameObject hole = null;
            if (holesData[i].holeType == DynamicHoleType.Circle) {
                hole = Instantiate(circleHolePrefab);
            }
            else {
                hole = Instantiate(squareHolePrefab);
            }
            hole.transform.position = holesData[i].position;
            // A zero scale means none was stored, so the prefab's own scale is kept; y always
            // keeps the prefab's value.
            if(holesData[i].scale != Vector3.zero){
                hole.transform.localScale = new Vector3(holesData[i].scale.x, hole.transform.localScale.y, holesData[i].scale.z);    
            }
            hole.GetComponent<Hole>().SetType(holesData[i].collectableType);
            holes.Add(hole);
        }
    }

    public void DestroyHoles() {
        for (int i = 0; i < holes.Count; i++)
        {
            Destroy(holes[i]);
        }
    }
}
