/*
 * On player contact, shows the Saved object and stores this transform in SavePoint.SavePos. This
 * class's own static SavePos is not written here.
 */
using UnityEngine;


public class ChangeSavePoint : MonoBehaviour
{
    public static Transform SavePos;
    public GameObject Saved;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Saved.SetActive(true);
            SavePoint.SavePos = transform;
        }
    }
}
