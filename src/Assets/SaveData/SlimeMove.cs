/*
 * Moves this object along its local right axis at speed times direction units per second, and sets
 * its rotation when its x passes the Right or Left marker's x.
 */
using UnityEngine;

public class SlimeMove : MonoBehaviour
{
    private int speed = 3;
    public int direction;
    public GameObject Left;
    public GameObject Right;

    void Start()
    {
        direction = 1;
    }


    void Update()
    {
        // Translate works in local space by default, so the y rotation set below also changes
        // which world direction this step goes.
        transform.Translate(Vector3.right * speed * direction * Time.deltaTime);

        if (transform.position.x > Right.transform.position.x)
        {
            // Only this branch changes direction.
            direction = -1;
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        if (transform.position.x < Left.transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }
}
