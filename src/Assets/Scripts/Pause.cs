/*
 * P toggles between frozen and normal time by setting timeScale to 0 or 1.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    private bool isPaused = false;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            isPaused = !isPaused;
            Time.timeScale = (isPaused) ? 0 : 1;
        }
    }
}
