/*
 * Makes this object pulse in size by adding scaleChange to localScale every 0.05 seconds. The sign
 * of scaleChange flips whenever the x scale leaves the 0.9 to 1.1 band.
 */
using UnityEngine;

public class Zoom : MonoBehaviour
{
    public Vector3 scaleChange;

    void Start()
    {
        // Replaces any Inspector value.
        scaleChange = new Vector3(0.05f, 0.05f, 0.05f);
        InvokeRepeating("ChangeScale", 0.05f, 0.05f);
    }

    void ChangeScale()
    {
        transform.localScale += scaleChange;

        // Only x is tested, and the step is applied before the test, so scale goes past the band
        // by up to one step before turning back.
        if (transform.localScale.x > 1.1f)
        {
            scaleChange = -scaleChange;
        }
        else if (transform.localScale.x < 0.9f)
        {
            scaleChange = -scaleChange;
        }
    }
}
