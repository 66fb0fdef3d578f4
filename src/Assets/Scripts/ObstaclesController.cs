/*
 * Obstacle that stays idle until the player is right of and above CheckPoint. It then moves along
 * its local x, in the sign of direction, at 13 units per second while spinning at 150 degrees per
 * second. Colliding with the player sends the player to the shared save position. Whenever the
 * player's position equals that save position, the obstacle returns to its start and halts, which
 * re-arms the trap.
 */
using UnityEngine;

public class ObstaclesController : MonoBehaviour
{
    public float speed;
    public GameObject CheckPoint;
    public GameObject Player;
    public float direction;
    public float rotationSpeed;
    private Rigidbody2D rb;
    private Vector3 initialPosition;
    public SavePoint SavePoint;

    void Start()
    {
        speed = 0f;
        rotationSpeed = 0f;
        rb = GetComponent<Rigidbody2D>();
        initialPosition = transform.position;
    }

    void Update()
    {
        if (Player != null && CheckPoint != null)
        {
            if (Player.transform.position.x > CheckPoint.transform.position.x && Player.transform.position.y > CheckPoint.transform.position.y)
            {
                speed = 13f;
                rotationSpeed = 150f;
            }
        }
        // Translation is in Self space while the object also rotates, so its path curves rather
        // than running straight.
        transform.Translate(Vector2.right * direction * speed * Time.deltaTime, Space.Self);

        transform.Rotate(0f, 0f, rotationSpeed * Time.deltaTime);

        // The check needs the SavePoint field to be assigned, yet the position comes from the
        // static SavePoint.SavePos. global:: reaches the type because the field of the same name
        // hides it.
        if (Player != null && SavePoint != null && global::SavePoint.SavePos != null)
        {
            if(Player.transform.position == global::SavePoint.SavePos.position)
            {
                transform.position = initialPosition;
                rb.velocity = Vector2.zero;
                speed = 0f;
                rotationSpeed = 0f;
            }
        }
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Dead");
            if (global::SavePoint.SavePos != null)
            {
                Player.transform.position = global::SavePoint.SavePos.position;
            }
        }
    }
}
