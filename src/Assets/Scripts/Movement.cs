/*
 * Player controller. Each frame it sets horizontal velocity from input; while the ground-check
 * circle overlaps GroundMask, Space sets upward velocity to Propulsion. In the air, horizontal
 * input spins the sprite one degree per frame. While touching a Ground-layer object, the sprite
 * copies that object's rotation. Index and LadderMovement change SpeedValue, Propulsion and the
 * sprite's rotation.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public Transform GroundCheckTransform;
    public float GroundCheckRadius;
    public LayerMask GroundMask;
    public Rigidbody2D rb;
    public float Propulsion;
    public float SpeedValue;
    public Transform Sprite;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        GroundCheckRadius = 1f;
    }

    void Update()
    {
        // Falls back to the first child when no sprite was assigned.
        if(Sprite == null)
        {
            Sprite = transform.GetChild(0);
        }

        var HorizontalValue = Input.GetAxis("Horizontal");

        rb.velocity = new Vector2(HorizontalValue * SpeedValue, rb.velocity.y);

        if (OnGround() == true)
        {
            Vector3 playerRotation = Sprite.rotation.eulerAngles;
            Sprite.rotation = Quaternion.Euler(playerRotation);
            if(Input.GetKeyDown(KeyCode.Space))
            {
                // Replaces the whole velocity, so horizontal speed is zero until the next frame
                // sets it again.
                rb.velocity = Vector2.up * Propulsion;
            }
        }
        else
        {
            if (HorizontalValue > 0)
            {
                Sprite.Rotate(Vector3.back * 1f);
            }
            if (HorizontalValue < 0)
            {
                Sprite.Rotate(Vector3.back * -1f);
            }
        }
    }
    public bool OnGround()
    {
        return Physics2D.OverlapCircle(GroundCheckTransform.position, GroundCheckRadius, GroundMask);
    } 


    public void OnCollisionStay2D(Collision2D collision)
    {
        if (LayerMask.LayerToName(collision.gameObject.layer) == "Ground")
        {
            Sprite.rotation = collision.transform.rotation;     
        }

    }
}
