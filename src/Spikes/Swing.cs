/*
 * Swings this object about z with angle direction × sin(Timer) × angle, where Timer grows by speed
 * per second. At angle 30 and direction 1 it sways between −30° and 30°, with a period of
 * 2π/speed, about 3.14 s at speed 2.
 */
using UnityEngine;

public class Swing : MonoBehaviour
{
    [SerializeField]
    private float speed = 2f;

    [SerializeField]
    private int direction;

    [SerializeField]
    private float angle = 30f;

    private float currentAngle;
    private float Timer;



    void Update()
    {
        Timer += Time.deltaTime * speed;

        // With direction left at 0, the result is always 0 and the object does not move.
        float rotationAngle = direction * Mathf.Sin(Timer) * angle;

        transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotationAngle + currentAngle));
    }
}
