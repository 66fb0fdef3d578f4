/*
 * Rotates the object by tocDoXoay degrees around z on each physics step, so the rate depends on
 * the fixed timestep.
 */
using UnityEngine;

public class circleTrap : MonoBehaviour
{
    public float tocDoXoay = 5f;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        transform.Rotate(0f, 0f, tocDoXoay);
    }
}
