/*
 * Turns this object about the back axis at 250 degrees per second.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour
{
    public int speed;

    void Start()
    {
        // Overrides any speed set in the Inspector.
        speed = 250;
    }

    void Update()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * speed);
    }
}
