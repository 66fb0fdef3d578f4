/*
 * When the player enters, shrinks the linked tree back to scale 0.05 and deactivates this trigger
 * so it fires once.
 */
using UnityEngine;

public class ResetGrowTree : MonoBehaviour
{
    public GameObject growTree;
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            growTree.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
            gameObject.SetActive(false);
        }
    }
}
