/*
 * Reports a pot only once: the first trigger whose name contains PotTrigger tells MiniGolf and
 * plays the putt sound.
 */
using UnityEngine;

public class BallBehavior : MonoBehaviour
{
    bool potted;

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name.Contains("PotTrigger") && !potted)
        {
            potted = true;
            FindObjectOfType<MiniGolf>().OnBallPot();
            SoundManager.Instance.PlaySound(GameManager.SoundState.GOLFPUTSOUND);
        }
    }
}
