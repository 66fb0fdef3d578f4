/*
 * Each frame copies this object's position onto the object tagged PlayerManager.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject follow;
    void Start()
    {
        follow = GameObject.FindWithTag("PlayerManager");
    }

    void Update()
    {
        follow.transform.position = transform.position;
    }
}
