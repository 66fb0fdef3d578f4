/*
 * Records this object's starting position. One second after solid contact with the player, it
 * removes the object's Rigidbody2D and moves it back there.
 */
using UnityEngine;

public class SpikeReset : MonoBehaviour
{
    public GameObject FirstObject;
    private Vector3 FirstObjectPosition;

    void Start()
    {
        FirstObjectPosition = transform.position;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Each contact schedules another reset.
            Invoke("Reset", 1.0f);
        }
    }

    void Reset()
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            // Removing the body stops the fall. SpikeFall adds a new one on the next trigger.
            Destroy(rb);
        }
        transform.position = FirstObjectPosition;
    }
}
