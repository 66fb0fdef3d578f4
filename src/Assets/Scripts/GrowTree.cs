/*
 * Grows the object while the player touches it and reveals the obstacle once it is large. Each
 * ChangeScale call adds 0.05 per axis and repeats every 0.05 seconds; once x scale passes 10 the
 * step becomes zero and the obstacle is enabled.
 */
using UnityEngine;

public class GrowTree : MonoBehaviour
{
    public Vector3 scaleChange;
    public GameObject Obstacle;

    void Start()
    {
        scaleChange = new Vector3(0.05f, 0.05f, 0.05f);
        Obstacle.SetActive(false);
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag =="Player")
        {
            ChangeScale();
            InvokeRepeating("ChangeScale", 0.05f, 0.05f);
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Growth stops on exit only below x scale 2; leaving at, say, 3 lets the repetition
            // keep growing it until it passes 10.
            if(transform.localScale.x < 2f)
            {
                CancelInvoke("ChangeScale");
            }
            if(transform.localScale.x < 10f)
            {
                scaleChange = new Vector3(0.05f, 0.05f, 0.05f);    
            }
        }
    }

    void ChangeScale()
    {
        transform.localScale += scaleChange;
        if(transform.localScale.x > 10f)
        {
            scaleChange = new Vector3(0f, 0f, 0f);
            Obstacle.SetActive(true);
        }
    }
}
