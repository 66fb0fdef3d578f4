/*
 * Chases the player while the player's x lies between the start and end markers, with the Walk
 * animation on, and turns to face the player by the sign of its x scale. Colliding with the player
 * sends the player to the last save point, if one has been set.
 */
using UnityEngine;

public class Monsters : MonoBehaviour
{
    public Animator animator;
    public float speed = 2f;
    public GameObject player;
    public GameObject start;
    public GameObject end;
    void Update()
    {
        if (player.transform.position.x >= start.transform.position.x && player.transform.position.x <= end.transform.position.x)
        {
            animator.SetBool("Walk", true);
            Vector2 direction = (player.transform.position - transform.position).normalized;
            // MoveTowards caps each step at speed times frame time. At 2 units a second and 60 fps
            // the monster moves about 0.033 units a frame and never overshoots the player.
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
            if (direction.x > 0)
            {
                transform.localScale = new Vector2(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else if (direction.x < 0)
            {
                transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
        }
        else
        {
            animator.SetBool("Walk", false);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (SavePoint.SavePos != null)
            {
                player.transform.position = SavePoint.SavePos.position;
            }
        }
    }
}
