/*
 * When a Player enters, overwrites its Movement speed and jump force with this zone's values. It
 * logs an error if the player has no Movement component.
 */
using UnityEngine;
public class Index : MonoBehaviour
{
    public float Speedchange;

    public float Jumpchange;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Movement playerMovement = other.gameObject.GetComponent<Movement>();
            if (playerMovement != null)
            {
                playerMovement.SpeedValue = Speedchange;
                playerMovement.Propulsion = Jumpchange;
            }
            else
            {
                Debug.LogError("No Movement component found on Player object.");
            }
        }
    }
}
