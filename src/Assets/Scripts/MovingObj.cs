/*
 * On Space, slides the object from pointA to pointB at speed units per second in a coroutine.
 * isMoving stops another press from starting a second run until the object reaches pointB.
 */
using System.Collections;
using UnityEngine;

public class MovingObj : MonoBehaviour
{
    public Transform pointA;
    public Transform pointB;
    public float speed = 1f;

    private float journeyLength;
    private float startTime;
    private bool isMoving = false;

    void Start()
    {
        journeyLength = Vector3.Distance(pointA.position, pointB.position);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space) && !isMoving)
        {
            StartCoroutine(MoveObject());
        }
    }

    IEnumerator MoveObject()
    {
        
        isMoving = true;
        float distanceCovered = 0;
        startTime = Time.time;
        
        while(distanceCovered < journeyLength)
        {
            // With a journey of 4 and speed 1, after 2 seconds distanceCovered is 2 and the object
            // sits halfway. The fraction uses the previous frame's distance, so the first frame
            // places it exactly at pointA.
            float fractionOfJourney = distanceCovered/journeyLength;
            this.transform.position = Vector3.Lerp(pointA.position, pointB.position, fractionOfJourney);
            distanceCovered = (Time.time - startTime) * speed;
            yield return null;
        }
        
        this.transform.position = pointB.position;
        isMoving = false;
    }
}
