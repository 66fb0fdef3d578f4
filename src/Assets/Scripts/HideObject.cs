/*
 * Shows every listed object at start and hides them all once an object tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class HideObject : MonoBehaviour
{
    public GameObject[] HideThisObject;

    void Start()
    {
        foreach (GameObject Object in HideThisObject)
        {
            Object.SetActive(true);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            foreach (GameObject Object in HideThisObject)
            {
                Object.SetActive(false);
            }
        }
    }
}
