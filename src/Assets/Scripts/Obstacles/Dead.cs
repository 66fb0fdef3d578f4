/*
 * When this object enters an Obstacle trigger, it moves to the last save point, or logs a message
 * if none has been touched.
 */
using UnityEngine;

public class Dead: MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Obstacle"))
        {
            if (SavePoint.SavePos != null)
            {
                transform.position = SavePoint.SavePos.position;
            }
            else
            {
                Debug.Log("SavePoint.SavePos is null. Make sure the player has touched a SavePoint.");
            }
        }
    }
}
