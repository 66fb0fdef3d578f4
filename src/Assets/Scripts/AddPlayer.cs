/*
 * When an object tagged Player enters this trigger, its Rigidbody2D is assigned to the player
 * field of the linked X_PlatformMoving.
 */
using UnityEngine;

public class AddPlayer : MonoBehaviour
{
    public X_PlatformMoving x_PlatformMoving;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            Rigidbody2D playerRigidbody = other.GetComponent<Rigidbody2D>();
            x_PlatformMoving.player = playerRigidbody;
            Debug.Log("Player added to X_PlatformMoving");
        }
    }
}
