/*
 * Moves objects vertically between pointA and pointB with a waitTime pause at each end. While the
 * player's rigidbody touches objectCollider, the player is lifted or lowered by the same step.
 */
using UnityEngine;

public class Y_PlatformMoving : MonoBehaviour
{
    public Transform pointA, pointB, objects;

    public float speed;
    public Rigidbody2D player;
    public Collider2D objectCollider;

    public float waitTime;
    private float wait;

    private bool movingToB = true;

    void Update()
    {
        if (wait > 0)
        {
            wait -= Time.deltaTime;
            return;
        }

        else if (movingToB)
        {
            // Upward step of speed times Time.deltaTime. It starts upward.
            objects.position = new Vector3(objects.position.x, objects.position.y + speed * Time.deltaTime, objects.position.z);

            if (objects.position.y >= pointB.position.y)
            {
                movingToB = false;
                wait = waitTime;
            }
        }
        else
        {
            objects.position = new Vector3(objects.position.x, objects.position.y - speed * Time.deltaTime, objects.position.z);

            // Reaching pointA starts the next upward trip after the pause.
            if (objects.position.y <= pointA.position.y)
            {
                movingToB = true;
                wait = waitTime;
            }
        }

        // Direction is checked after the end tests, so on the frame the platform turns, the player
        // is moved one step the other way.
        if (player.IsTouching(objectCollider))
        {
            if (movingToB)
            {
                // Lifts the player by the platform's own step so the player stays on it.
                player.position = new Vector2(player.position.x, player.position.y + speed * Time.deltaTime);
            }
            else
            {
                player.position = new Vector2(player.position.x, player.position.y - speed * Time.deltaTime);
            }
        }
    }
}
