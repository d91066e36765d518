/*
 * Drags the player body with the mouse button while playing. On press it records the pointer's
 * world point at the body's distance from the camera, along with the body's position. Each later
 * frame sets a velocity that chases that start position plus 1.5 times the pointer's world
 * displacement. Releasing the button stops the body.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameState gameState;
    float moveForce = 6.5f;
    float moveRatio = 1.5f;
    Rigidbody rigidBody;
    bool isDragging;
    Vector3 swipeStartScreenPosition;
    Vector3 swipeStartWorldPosition;
    Vector3 originalPosition;

    void Awake()
    {
        rigidBody = GetComponent<Rigidbody>();
    }

    public void Initialize(LevelData _data)
    {
        transform.rotation = Quaternion.Euler(_data.playerRotation);
        // A zero position means none was set, so the prefab's position stays; y always keeps the
        // prefab's value.
        if (_data.playerPosition != Vector3.zero) {
            Vector3 position = new Vector3(_data.playerPosition.x, transform.position.y, _data.playerPosition.z);
            transform.position = position; 
        }
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && gameState.isPlaying)
        {
            if (!isDragging)
            {
                isDragging = true;
                swipeStartScreenPosition = Input.mousePosition;
                swipeStartScreenPosition.z = Vector3.Distance(transform.position, Camera.main.transform.position);
                swipeStartWorldPosition = Camera.main.ScreenToWorldPoint(swipeStartScreenPosition);
                originalPosition = transform.position;
            }
            else
            {
                Vector3 swipeCurrentScreenPosition = Input.mousePosition;
                swipeCurrentScreenPosition.z = Vector3.Distance(transform.position, Camera.main.transform.position);
                swipeCurrentScreenPosition = Camera.main.ScreenToWorldPoint(swipeCurrentScreenPosition);

                // The velocity is the remaining gap times moveForce, so a 1-unit gap gives 6.5
                // units per second, slowing as the body closes in.
                rigidBody.velocity = (originalPosition + moveRatio * (swipeCurrentScreenPosition - swipeStartWorldPosition) - transform.position) * moveForce;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            rigidBody.velocity = Vector3.zero;
        }

    }

}
