/*
 * Builds and tears down a level and judges every collection. Initialize loads the level, applies
 * its palette, spawns the collectables and the player, and has the hole and bomb managers place
 * their objects; Clear undoes this. Collect gets a hole and the object entering it. During play it
 * fails the level on a bomb or a mismatched tag, counts matching collectables and completes the
 * level when the count reaches the Collectables total. Outside play it only hides bombs and marks
 * mismatches, with no score change or events.
 */
using System.Linq;
using EZCameraShake;
using RoboRyanTron.Unite2017.Events;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public GameData gameData;
    public GameState gameState;
    public GameColors gameColors;

    public GameEvent levelCompleteEvent;
    public GameEvent levelFailedEvent;
    public GameEvent vibrateEvent;

    public HolesManager holeManager;
    public BombsManager bombsManager;
    public Particles particles;

    GameObject collectablesInstance;
    GameObject player;
    int collectablesCount;
    
    
    public void Initialize() {
        // gameData.Initialize has to run first, because both the palette and the level data depend
        // on the level number it reads.
        gameData.Initialize();
        gameColors.SetColorPalette(gameData.Level);

        var data = gameData.GetCurrentLevelData();

        collectablesInstance = Instantiate(data.collectables);
        player = Instantiate(data.player);
        player.GetComponent<Player>().Initialize(data);
        holeManager.CreateHoles(data.dynamicHoles);
        bombsManager.InitializeBombs(data.bombsPositions);
        collectablesCount = 0;
    }


    public void Collect(GameObject hole,GameObject collectable)
    {
        if (gameState.isPlaying)
        {
            // A bomb ends the level at once: it is frozen and hidden, the camera shakes, and the
            // remaining collectables are thrown upward by Explode.
            if (collectable.CompareTag("Bomb"))
            {
                collectable.GetComponent<Rigidbody>().isKinematic = true;
                collectable.SetActive(false);
                CameraShaker.Instance.ShakeOnce(-3f, 2f, 1f, .01f);
                particles.ShowBombSplatter(collectable.transform.position);
                collectablesInstance.GetComponent<Collectables>().Explode();
                levelFailedEvent.Raise();
                return;
            }
            if (collectable.CompareTag(hole.tag))
            {
                vibrateEvent.Raise();
                collectable.SetActive(false);
                collectablesCount++;
                gameData.UpdateScore();
                // Fraction of the level collected; for example, 3 of 12 gives 0.25. The 1f keeps
                // the division in floating point.
                UIManager.Instance.UpdateLevelBar((1f*collectablesCount)/collectablesInstance.GetComponent<Collectables>().Count);
                UIManager.Instance.UpdateScore();
                UIManager.Instance.ShowScorePoint(collectable.transform.position);
                particles.ShowSplash(hole,collectable);
            }
            else
            {
                // The wrong collectable is frozen, enlarged by 20% and tinted with the death
                // material, and the collectable and hole colors turn gray.
                collectable.GetComponent<MeshRenderer>().material = gameColors.death;
                collectable.GetComponent<Rigidbody>().isKinematic = true;
                collectable.transform.localScale *= 1.2f;
                SetGrayScale();
                levelFailedEvent.Raise();
                return;
            }
            if (collectablesCount == collectablesInstance.GetComponent<Collectables>().Count)
            {
                // The level is advanced and saved before the completion event is raised, so the
                // next Initialize loads the next level.
                gameData.UpdateLevel();
                particles.ShowConfetti();
                levelCompleteEvent.Raise();
            }
        }
        else
        {
            bool sameType = collectable.CompareTag(hole.tag);
            if (collectable.CompareTag("Bomb"))
            {
                collectable.GetComponent<Rigidbody>().isKinematic = true;
                collectable.SetActive(false);
            }
            else if (!sameType) {
                collectable.GetComponent<MeshRenderer>().material = gameColors.death;
                collectable.transform.localScale *= 1.2f;
            }
        }
    }

    public void SetGrayScale() {
        gameColors.SetGrayScale();
    }

    public void Clear()
    {
        if (collectablesInstance != null) {
            Destroy(collectablesInstance);
        }
        if (player != null) {
            Destroy(player);
        }
        holeManager.DestroyHoles();
        bombsManager.ResetBombs();
    }
}
