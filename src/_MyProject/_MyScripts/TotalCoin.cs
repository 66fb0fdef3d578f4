/*
 * Holds the player's coin count. It loads the count from PlayerPrefs at Start, shows it in
 * TotalCoinText each frame and stores it back on disable, quit or SaveCoin, which Timer.RanDomCoin
 * calls after adding coins.
 */
using TMPro;
using UnityEngine;

public class TotalCoin : MonoBehaviour
{
    public TextMeshProUGUI TotalCoinText;
    public int totalCoin;

    void Start()
    {
        if (PlayerPrefs.HasKey("TotalCoin"))
        {
            // Without a stored key, the Inspector value is kept.
            totalCoin = PlayerPrefs.GetInt("TotalCoin");
        }
    }

    void Update()
    {
        // The text is optional, so instances without a label still keep and save the count.
        if (TotalCoinText != null)
        {
            TotalCoinText.text = string.Format("{0}", totalCoin);
        }
    }

    void OnDisable()
    {
        // Sets the value without calling Save.
        PlayerPrefs.SetInt("TotalCoin", totalCoin);
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("TotalCoin", totalCoin);
        PlayerPrefs.Save();
    }

    public void SaveCoin()
    {
        PlayerPrefs.SetInt("TotalCoin", totalCoin);
        PlayerPrefs.Save();
    }
}
