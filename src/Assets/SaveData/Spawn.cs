/*
 * Spawns copies of obstacle at this object's position while Player is both right of and above
 * CheckPoint. Spawns are spaced at least spawnDelay seconds apart.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    public GameObject obstacle;
    public float spawnDelay = 2f;
    private float spawnTime;
    public GameObject Player;
    public GameObject CheckPoint;

    void Update()
    {
        if (Player.transform.position.x > CheckPoint.transform.position.x &&
            Player.transform.position.y > CheckPoint.transform.position.y &&
            Time.time >= spawnTime)
        {
            // spawnTime starts at 0, so the first spawn happens on the first frame the position
            // test passes.
            spawnTime = Time.time + spawnDelay;
            Instantiate(obstacle, transform.position, Quaternion.identity);
        }
    }
}
