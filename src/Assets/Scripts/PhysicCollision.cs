/*
 * Handles the player's trigger contacts. Coins raise and display the run total, Thorns cost a
 * heart and return the player to the last touched SavePoint, and WinPoint adds the run's coins to
 * TotalCoin in PlayerPrefs. SavePos here is this component's own, set by any SavePoint-tagged
 * trigger and separate from the static one on the SavePoint class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

public class PhysicCollision : MonoBehaviour
{
    private Transform SavePos;
    public GameObject Sprite;
    public GameObject Dead;
    public int Heart_Num = 2;

    public int Coin;
    public TextMeshProUGUI Coin_Count;
    public List<GameObject> Hearts;

    void Start()
    {
        Coin_Count.SetText(Coin.ToString(), true);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Coin"))
        {
            Coin +=1;
            Coin_Count.SetText(Coin.ToString(), true);
            Destroy(collision.gameObject);
        }

        if (collision.gameObject.CompareTag("Thorns"))
        {
            // Heart_Num indexes Hearts, so starting at 2 the list needs three entries, and heart 2
            // is removed first. At 0 the player is shown dead and time freezes a second later.
            if(Heart_Num == 0)
            {
                Debug.Log("Dead");

                Dead.SetActive(true);
                Sprite.SetActive(false);
                Delay();
            }
            else if (SavePos != null)
            {
                gameObject.transform.position = SavePos.position;
            }
            Destroy(Hearts[Heart_Num]);
            Heart_Num -=1;
        }

        if(collision.gameObject.CompareTag("SavePoint"))
        {
            SavePos = collision.gameObject.transform;
        }

        if(collision.gameObject.CompareTag("WinPoint"))
        {
            Win();
        }
    }

    async void Delay()
    {
        // Task.Delay counts wall-clock time, so timeScale does not slow it.
        await Task.Delay(1000);
        Time.timeScale = 0f;
    } 

    void Win()
    {
        Debug.Log("Win");
        int lastScore = PlayerPrefs.GetInt("TotalCoin");
        lastScore += Coin;
        PlayerPrefs.SetInt("TotalCoin", lastScore);
    }
}
