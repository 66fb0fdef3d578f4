/*
 * Patrols between startPoint and endPoint at moveSpeed and turns 180 degrees about y on each
 * arrival. Gravity is switched off on any Rigidbody2D attached.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour
{
    public Transform startPoint;
    public Transform endPoint;
    public float moveSpeed = 2f;
    private bool movingToEndPoint = true;
    private Vector3 targetPosition;
    private Transform currentTarget;
    private Rigidbody2D rb;

    void Start()
    {
        targetPosition = endPoint.position;
        rb = GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.gravityScale = 0;
        }
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
        // MoveTowards lands exactly on the target, so equality holds on arrival, and the flip then
        // aims at the other end.
        if (transform.position == endPoint.position || transform.position == startPoint.position)
        {
            transform.Rotate(0f, 180f, 0f);
            movingToEndPoint = !movingToEndPoint;
            targetPosition = movingToEndPoint ? endPoint.position : startPoint.position;
        }
    }
}
