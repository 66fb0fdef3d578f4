/*
 * Waits one second after a Player-tagged collider enters the trigger, then moves that collider's
 * transform to Target's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public GameObject Target;


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Each entry starts its own coroutine, so repeated entries within the second queue
            // repeated moves.
            StartCoroutine(TeleportPlayerWithDelay(other, 1.0f));
        }
    }

    IEnumerator TeleportPlayerWithDelay(Collider2D player, float delay)
    {
        yield return new WaitForSeconds(delay);

        player.transform.position = Target.transform.position;
    }
}
