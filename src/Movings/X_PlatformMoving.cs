/*
 * Moves floors along x between pointA and pointB like the obstacle mover, pausing waitTime at each
 * end. It also shifts the player's rigidbody by the same step while the player touches
 * objectCollider, so the player rides along.
 */
using UnityEngine;

public class X_PlatformMoving : MonoBehaviour
{
    public Transform pointA, pointB, floors;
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
            // Returning here also skips carrying the player, which matches the platform standing
            // still.
            return;
        }

        if (movingToB)
        {
            floors.position = new Vector3(floors.position.x + speed * Time.deltaTime, floors.position.y, floors.position.z);

            if (floors.position.x >= pointB.position.x)
            {
                movingToB = false;
                wait = waitTime;
            }
        }
        else
        {
            floors.position = new Vector3(floors.position.x - speed * Time.deltaTime, floors.position.y, floors.position.z);

            if (floors.position.x <= pointA.position.x)
            {
                movingToB = true;
                wait = waitTime;
            }
        }

        // Direction is read after the end check, so on a turning frame the player is shifted
        // opposite to the platform's last step. For example, at speed 2 and 50 fps the platform
        // moves +0.04 while the player moves −0.04.
        if (player.IsTouching(objectCollider))
        {
            if (movingToB)
            {
                // The player gets the same step as the platform, speed times Time.deltaTime.
                player.position = new Vector2(player.position.x + speed * Time.deltaTime, player.position.y);
            }
            else
            {
                player.position = new Vector2(player.position.x - speed * Time.deltaTime, player.position.y);
            }
        }
    }
}
