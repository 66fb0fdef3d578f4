/*
 * Lets the player climb inside a Ladder trigger. Update reads vertical input and latches climbing
 * once any input is given there. FixedUpdate then drives vertical velocity at 8 units per input
 * unit, with gravity off and the sprite upright.
 */
using UnityEngine;

public class LadderMovement : MonoBehaviour
{
    private float speed = 8f;
    private Movement movement;
    private float vertical;
    public bool isClimbing;
    private bool isLadder;

    public Rigidbody2D rb;

    void Start()
    {
        movement = GetComponent<Movement>();
    }

    void Update()
    {
        vertical = Input.GetAxis("Vertical");
        if (isLadder && Mathf.Abs(vertical) > 0f)
        {
            isClimbing = true;
        }
    }
    void FixedUpdate()
    {
        if (isClimbing)
        {
            rb.gravityScale = 0f;
            rb.velocity = new Vector2(rb.velocity.x, vertical * speed);
            movement.Sprite.rotation = Quaternion.Euler(0,0,0);
        }
        else
        {
            // When not climbing, gravity is set back to 5 on every physics step.
            rb.gravityScale = 5f;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Ladder"))
        {
            isLadder = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.CompareTag("Ladder"))
        {
            isLadder = false;
            // Leaving the ladder also clears climbing, so gravity returns on the next physics
            // step.
            isClimbing = false;
        }
    }

}
