/*
 * Removes the coin when a Player touches it and adds one to the linked CoinCount.
 */
using UnityEngine;

public class DestroyCoin : MonoBehaviour
{
    public CoinCount coinCount;
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Coine");
        if(other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Coin");
            // Unity defers the destruction to the end of the frame, so the following Count call
            // still runs.
            Destroy(gameObject);
            coinCount.Count();
        }
    }
}
