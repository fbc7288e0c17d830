/*
 * Scores each target at most once. The first contact with the player ball, or with a target that
 * already knows the player, adds a point to that player and reopens its shoot panel.
 */
using UnityEngine;

public class TargetCounter : MonoBehaviour
{
    bool used;
    public GameObject PlayerObject;
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (used == false)
            {
                // The flag is set before scoring, so any later contact on this target adds
                // nothing.
                used = true;
                PlayerObject = collision.gameObject;
                PlayerObject.GetComponent<PlayerController>().CollidedBalls++;
                PlayerObject.GetComponent<PlayerController>().ShootPanel.SetActive(true);
            }

        }

        if (collision.gameObject.CompareTag("Target"))
        {
            if (used == false)
            {
                used = true;
                // This target takes the player reference from the target that struck it, so a
                // chain of hits credits the same player.
                PlayerObject = collision.gameObject.GetComponent<TargetCounter>().PlayerObject;
                PlayerObject.GetComponent<PlayerController>().CollidedBalls++;
                PlayerObject.GetComponent<PlayerController>().ShootPanel.SetActive(true);
            }

        }
    }
}
