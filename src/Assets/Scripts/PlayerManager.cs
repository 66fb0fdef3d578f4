/*
 * In Awake, spawns the prefab chosen by the stored Skin index at this object's position.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public GameObject[] Players;
    private int Playerindex;
    void Awake()
    {
        Playerindex = PlayerPrefs.GetInt("Skin", 0);
        Instantiate(Players[Playerindex],transform.position,Quaternion.identity);
    }

}
