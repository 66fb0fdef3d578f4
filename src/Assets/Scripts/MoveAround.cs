/*
 * Orbits the object around Center on the z axis at 200 degrees per second.
 */
using UnityEngine;

public class MoveAround : MonoBehaviour
{
    public GameObject Center;
    int speed = 200;
    void Update()
    {
        transform.RotateAround(Center.transform.position, Vector3.forward, speed * Time.deltaTime);
    }
}
