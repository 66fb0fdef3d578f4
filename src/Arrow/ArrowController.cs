/*
 * Moves an arrow rightward once the player is both right of and above the checkpoint, and hides it
 * after it passes its target's x. Speed stays zero from Start until that condition first holds,
 * and is then set to 30 each frame.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public float speed;
    public GameObject Target;
    public GameObject CheckPoint;
    public GameObject Player;
    void Start()
    {
        speed = 0f;
        Player = GameObject.FindWithTag("Player");
    }

    void Update()
    {
        if(transform.position.x > Target.transform.position.x)
        {
            gameObject.SetActive(false);
        }
        transform.Translate(Vector3.right * speed * Time.deltaTime);
        if(Player.transform.position.x > CheckPoint.transform.position.x && Player.transform.position.y > CheckPoint.transform.position.y)
        {
            speed = 30f;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("StopPos"))
        {
            Debug.Log("Stop");
            // Destroy(this) removes only this component, so the arrow stops moving but stays in
            // the scene.
            Destroy(this);
        }
    }
}
