/*
 * Moves the object left at speed and has it destroyed 14 seconds after the first frame.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    public float speed;
    float TimeDes = 14f;

    void Update()
    {
       transform.Translate(Vector3.left * speed * Time.deltaTime);
       Destroy(gameObject, TimeDes);
    }
}
