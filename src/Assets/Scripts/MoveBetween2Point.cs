/*
 * Shuttles the object back and forth between PointA and PointB at a speed set to 7 in Start. A
 * speed of zero or less freezes it.
 */
using UnityEngine;

public class MoveBetween2Point : MonoBehaviour
{
    public GameObject PointA;
    public GameObject PointB;
    public float speed;
    bool movingTowardsB = true;

    void Start()
    {
        speed = 7f;
    }

    void Update()
    {
        if(speed > 0f)
        {
            if(movingTowardsB)
            {
                
                transform.position = Vector3.MoveTowards(transform.position, PointB.transform.position, speed * Time.deltaTime);
                // MoveTowards returns the target itself once it is within one step, so equality
                // holds on arrival and the direction flips.
                if(transform.position == PointB.transform.position)
                {
                    movingTowardsB = false;
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, PointA.transform.position, speed * Time.deltaTime);
                if(transform.position == PointA.transform.position)
                {
                    movingTowardsB = true;
                }
            }
        }
    }
    
    
}
