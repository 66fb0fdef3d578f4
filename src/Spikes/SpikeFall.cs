/*
 * Holds FallThisObject in place with zero gravity, then drops it when the player enters this
 * trigger.
 */
using UnityEngine;

public class SpikeFall : MonoBehaviour
{
    public GameObject FallThisObject;

    void Start()
    {
        // Requires a Rigidbody2D on the object at start.
        FallThisObject.GetComponent<Rigidbody2D>().gravityScale = 0;
    }

    void Update()
    {
     
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Debug.Log("Fall");
            Rigidbody2D rb = FallThisObject.GetComponent<Rigidbody2D>();
            // Adds a body if none is present, such as after SpikeReset.Reset removes its own.
            if (rb == null)
            {
                rb = FallThisObject.AddComponent<Rigidbody2D>();
            }
            rb.gravityScale = 2;
            // The large mass makes collisions barely slow the fall.
            rb.mass = 10000;
        }
    }
}
