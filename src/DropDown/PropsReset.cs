/*
 * On player contact, frees the hinge from its limits. Five seconds later it stops and disables the
 * hinge motor and restores the limits.
 */
using System.Collections;
using UnityEngine;

public class PropsReset: MonoBehaviour
{

    private IEnumerator StopRotationAfterDelay(float delay)
    {
        HingeJoint2D hinge = GetComponent<HingeJoint2D>();
        hinge.useLimits = false;

        yield return new WaitForSeconds(delay);

        if (hinge != null)
        {
            var motor = hinge.motor;
            motor.motorSpeed = 0f;
            hinge.motor = motor;

            hinge.useMotor = false;
            hinge.useLimits = true;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Stop rotation after 5 seconds");
            // A second contact starts another coroutine, and each one restores the limits when its
            // own delay ends.
            StartCoroutine(StopRotationAfterDelay(5f));
        }
    }
}
