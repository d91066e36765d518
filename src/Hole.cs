/*
 * A hole takes its tag from the collectable type it accepts, so LevelManager can match
 * collectables by comparing tags. It uses the hole1 material for Collectable1 and hole2 for any
 * other type. Anything that enters its trigger is passed on, together with the hole, through
 * collectEvent.
 */
using RoboRyanTron.Unite2017.Events;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Hole : MonoBehaviour
{
    public GameEventCollect collectEvent;
    public GameColors gameColors;
    public GameState gameState;

    public GameObject internalHole;
    public MeshRenderer holeMeshRender;
    Collider holeCollider;

    void Awake()
    {
        holeCollider = GetComponent<Collider>();
        holeMeshRender = internalHole.GetComponent<MeshRenderer>();
    }

    public void SetType(CollectableType _type)
    {
        gameObject.tag = _type.ToString();
        switch (_type)
        {
            case CollectableType.Collectable1:
                SetMaterial(gameColors.hole1);
                break;
            default: 
                SetMaterial(gameColors.hole2);
                break;
        }
    }

    void SetMaterial(Material _material)
    {
        holeMeshRender.material = _material;
    }

    void OnTriggerEnter(Collider other)
    {
        collectEvent.Raise(gameObject,other.gameObject);
    }

}
