/*
 * On player contact, shows Saved and stores this transform in the static SavePos, which respawn
 * code in several scripts reads.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour
{
    public static Transform SavePos;
    public GameObject Saved;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            Saved.SetActive(true);
            SavePos = transform;
        }
    }
}
