/*
 * Spins this object about the z axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class SpikeRotate : MonoBehaviour
{
    public float rotationSpeed = 90f;

    void Update()
    {
        transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
    }
}
