/*
 * Plays the push clip when the ball touches a Player or Bot, and the win or lose clip at the
 * PointsB or PointsP goal, through the Music found on the Audio-tagged object.
 */
using UnityEngine;

public class BallSound : MonoBehaviour
{
    private Music audioSound;

    private void Awake()
    {
        audioSound = GameObject.FindGameObjectWithTag("Audio").GetComponent<Music>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Bot")
        {
            audioSound.PlaySFX(audioSound.push);
        }
        if (other.tag == "PointsB")
        {
            audioSound.PlaySFX(audioSound.youwin);
        }
        if (other.tag == "PointsP")
        {
            audioSound.PlaySFX(audioSound.youlose);
        }
    }

}
