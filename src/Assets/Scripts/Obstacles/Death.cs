/*
 * On touching an Obstacle by trigger or collision, swaps the visible sprite for the death object.
 * One second later it moves to the last save point, if any, and swaps back.
 */
using UnityEngine;

public class Death : MonoBehaviour
{
    public GameObject Sprite;
    public GameObject Die;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Obstacle"))
        {
            Dead();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Obstacle"))
        {
            Dead();
        }
    }

    void ReturnPos()
    {
        if (SavePoint.SavePos != null)
        {
            transform.position = SavePoint.SavePos.position;
        }
        Sprite.SetActive(true);
        Die.SetActive(false);
    }

    void Dead()
    {
        Sprite.SetActive(false);
        Die.SetActive(true);

        // Each hit schedules its own ReturnPos, so several hits within that second each run it.
        Invoke("ReturnPos", 1f);
    }
}
