/*
 * Stays still until the player collides with it, then moves up its local y at 3 units per second
 * and keeps moving.
 */
using UnityEngine;


public class Push : MonoBehaviour
{
    public float speed;

    void Start()
    {
        speed = 0f;
    }

    void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Player");
            speed = 3f;
        }
    }
}
