/*
 * Each frame eases the camera toward the target, held 10 units back on z, using SmoothDamp with a
 * 0.3 second smoothing time.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    private Vector3 offset = new Vector3(0f, 0f, -10);
    private float smoothTime = 0.3f;
    /// <summary>
    /// SmoothDamp carries its velocity through this field by ref from one frame to the next.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    private void Update()
    {
        Vector3 targetPosition = target.position + offset;
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
    }
}
