/*
 * Drives a ball between two rows of target points and ends the round at a goal. Start aims it at a
 * random PlayPoints entry, and Update steps it toward currentTarget, which Bot also reads each
 * frame. A Bot contact re-aims it at a random PlayPoints entry, and a Player contact maps the
 * current PlayPoints slot and the mouse hold time to a BotPoints slot. The goal tags show the lose
 * or win image and freeze time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{

    public float speed = 3f;
    public Transform[] BotPoints;
    public Transform[] PlayPoints;
    public Transform currentTarget;
    Player player;

    public Image lose;
    public Image win;

    private void Start()
    {
        player = FindObjectOfType<Player>();
        lose.gameObject.SetActive(false);
        win.gameObject.SetActive(false);
        RandomTargetPlay();
        // Time.timeScale is global and survives scene reloads, so this clears the zero set by
        // PauseGame or YouWin.
        Time.timeScale = 1;
    }

    private void Update()
    {
        if (currentTarget != null)
        {
            // With speed 3 at 60 frames per second the ball advances 0.05 units a frame, and it
            // does not move while timeScale is zero.
            transform.position = Vector3.MoveTowards(transform.position, currentTarget.position, speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Bot"))
        {
            RandomTargetPlay();
        }

        if (other.CompareTag("Player") && player != null)
        {
            // Measured here, as Player's own callback on this contact may come after this one.
            float holdTime = Time.time - player.HoldMouse;
            // This is zero when the button went down in this same frame, so that contact does not
            // steer.
            if (holdTime > 0)
            {
                int index = Target(player.LeftOrRight(), holdTime, currentTarget);
                // -1 means no button is held, so the target is kept.
                if (index >= 0)
                {
                    currentTarget = BotPoints[index];
                }
            }

        }

        if (other.CompareTag("PointsP"))
        {
            PauseGame();
        }

        if (other.CompareTag("PointsB"))
        {
            YouWin();
        }
    }

    /// <summary>
    /// Maps the PlayPoints entry being approached to a BotPoints index. Each full half second of
    /// hold moves one slot down with the left button (1) or one slot up with the right button (2),
    /// clamped to 0..4. Example: left held 1.2 s from PlayPoints[3] fails the 0.5 and 1 checks and
    /// stops at &lt; 1.5, returning 1. PlayPoints needs at least five entries.
    /// </summary>
    int Target(int leftORright, float HoldTime, Transform currentTarget)
    {
        switch (leftORright)
        {
            case 1:
                if (currentTarget == PlayPoints[4])
                {
                    if (HoldTime < 0.5f)
                    {
                        return 4;
                    }
                    if (HoldTime < 1)
                    {
                        return 3;
                    }
                    if (HoldTime < 1.5f)
                    {
                        return 2;
                    }
                    if (HoldTime < 2f)
                    {
                        return 1;
                    }
                    return 0;

                }
                if (currentTarget == PlayPoints[3])
                {
                    if (HoldTime < 0.5f)
                    {
                        return 3;
                    }
                    if (HoldTime < 1)
                    {
                        return 2;
                    }
                    if (HoldTime < 1.5f)
                    {
                        return 1;
                    }
                    return 0;
                }
                if (currentTarget == PlayPoints[2])
                {
                    if (HoldTime < 0.5f)
                    {
                        return 2;
                    }
                    if (HoldTime < 1)
                    {
                        return 1;
                    }
                    return 0;
                }
                if (currentTarget == PlayPoints[1])
                {
                    if (HoldTime < 0.5f)
                    {
                        return 1;
                    }
                    return 0;
                }
                return 0;
            case 2:
                if (currentTarget == PlayPoints[0])
                {
                    if (HoldTime < 0.5f)
                    {
                        return 0;
                    }
                    if (HoldTime < 1)
                    {
                        return 1;
                    }
                    if (HoldTime < 1.5f)
                    {
                        return 2;
                    }
                    if (HoldTime < 2f)
                    {
                        return 3;
                    }
                    return 4;
                }

                if (currentTarget == PlayPoints[1])
                {
                    if (HoldTime < 0.5f)
                    {
                        return 1;
                    }
                    if (HoldTime < 1f)
                    {
                        return 2;
                    }
                    if (HoldTime < 1.5f)
                    {
                        return 3;
                    }
                    return 4;
                }

                if (currentTarget == PlayPoints[2])
                {
                    if (HoldTime < 0.5f)
                    {
                        return 2;
                    }
                    if (HoldTime < 1)
                    {
                        return 3;
                    }
                    return 4;
                }

                if (currentTarget == PlayPoints[3])
                {
                    if (HoldTime < 0.5f)
                    {
                        return 3;
                    }
                    return 4;
                }
                return 4;
            default:
                // LeftOrRight gives 0 when no button is held.
                return -1;
        }
    }

    /// <summary>
    /// With an empty PlayPoints the target stays as it was. The int overload of Random.Range
    /// excludes its upper bound, so every index can come up.
    /// </summary>
    void RandomTargetPlay()
    {
        if (PlayPoints.Length > 0)
        {
            currentTarget = PlayPoints[Random.Range(0, PlayPoints.Length)];
        }
    }

    /// <summary>
    /// A zero timeScale makes deltaTime zero, so Update stops moving the ball. LoadScene.ResetGame
    /// sets it back to 1.
    /// </summary>
    void PauseGame()
    {
        lose.gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Same freeze as PauseGame, showing the win image instead.
    /// </summary>
    void YouWin()
    {
        win.gameObject.SetActive(true);
        Time.timeScale = 0;
    }

}
