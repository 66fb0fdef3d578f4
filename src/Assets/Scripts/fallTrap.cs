/*
 * When the player enters, switches the body to dynamic so it falls. Five seconds later it makes
 * the body kinematic again, clears its velocity, moves it to respawnPoint and activates that
 * point's object. isFalling keeps another entry from scheduling a second respawn in the meantime.
 */
using UnityEngine;

public class fallTrap : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool isFalling = false;
    public Transform respawnPoint;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player") && !isFalling)
        {
            rb.isKinematic = false;
            isFalling = true;
            Invoke("respawn", 5f);
        }
    }

    void respawn()
    {
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        rb.angularDrag = 0f;
        isFalling = false;
        transform.position = respawnPoint.position;
        respawnPoint.gameObject.SetActive(true);
    }
}
