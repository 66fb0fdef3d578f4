/*
 * Hides Torch at start and shows it once a collider tagged Player enters this object's trigger.
 */
using UnityEngine;

public class ShowTorch : MonoBehaviour
{
    public GameObject Torch;
    void Start()
    {
        Torch.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            Debug.Log("Torch");
            Torch.SetActive(true);
        }
    }
}
