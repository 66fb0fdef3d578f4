/*
 * Platform that hangs still until the player collides with it, then falls under gravity scale 5.
 * Once below y -10 it snaps back to its start position, with gravity, velocity, spin and rotation
 * cleared, ready to fall again.
 */
using UnityEngine;

public class Fallen : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector3 initialPosition;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = 0f;
        initialPosition = transform.position;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            rb.gravityScale = 5f;
        }
    }

    void Update()
    {
        if(transform.position.y < -10f)
        {
            transform.position = initialPosition;
            rb.gravityScale = 0f;
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0f;
            transform.rotation = Quaternion.identity;
        }
    }
}
