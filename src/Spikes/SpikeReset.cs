using UnityEngine;

public class SpikeReset : MonoBehaviour
{
    public GameObject FirstObject;
    private Vector3 FirstObjectPosition;

    void Start()
    {
        FirstObjectPosition = transform.position;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Invoke("Reset", 1.0f);
        }
    }

    void Reset()
    {
        Rigidbody2D dge = GetComponent<Rigidbody2D>();
        if (dge != null)
        {
            Destroy(dge);
        }
        transform.position = FirstObjectPosition;
    }
}
