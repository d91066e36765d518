/*
 * Plays three effects: a short-lived splash, a reused bomb splatter and a reused confetti burst.
 */
using UnityEngine;

public class Particles : MonoBehaviour
{
    public GameColors gameColors;
    public GameObject splashFX;
    public GameObject bombFX;
    GameObject splashFXInstance;
    GameObject bombFXInstance;
    public GameObject confetti;
    GameObject confettiInstance;

    public void ShowSplash(GameObject hole,GameObject collectable)
    {
        // Only one splash exists at a time; calls made within 0.5 seconds of a splash are ignored
        // until DestroySplash clears the field.
        if (splashFXInstance == null)
        {
            splashFXInstance = Instantiate(splashFX);
            Vector3 position = collectable.transform.position;
            position.y = 1.35f;
            splashFXInstance.transform.position = position;
            var main = splashFXInstance.GetComponent<ParticleSystem>().main;
            // The splash takes the collectable's color at 80% brightness and sits at its x and z,
            // at a fixed height of 1.35.
            main.startColor = collectable.GetComponent<MeshRenderer>().material.color * .8f;
            splashFXInstance.SetActive(true);
            Invoke("DestroySplash", .5f);
        }
    }

    void DestroySplash()
    {
        Destroy(splashFXInstance);
        splashFXInstance = null;
    }

    public void ShowConfetti()
    {
        if (confettiInstance == null)
        {
            confettiInstance = Instantiate(confetti);
        }
        confettiInstance.SetActive(true);
        // Confetti is instantiated once, hidden after 3 seconds and shown again on later calls.
        Invoke("HideConfetti", 3f);
    }

    void HideConfetti()
    {
        confettiInstance.SetActive(false);
    }

    public void ShowBombSplatter(Vector3 position)
    {
        if (bombFXInstance == null)
        {
            bombFXInstance = Instantiate(bombFX);
        }
        // The splatter keeps its own prefab height and takes only x and z from the bomb.
        position.y = bombFXInstance.transform.position.y;
        bombFXInstance.transform.position = position;
        bombFXInstance.SetActive(true);
        Invoke("HideBombSplatter", 1.75f);
    }

    void HideBombSplatter()
    {
        bombFXInstance.SetActive(false);
    }
}
