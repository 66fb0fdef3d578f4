/*
 * Counts coins collected in the current scene and shows the count each frame. When this component
 * is disabled, including when the scene unloads, it adds the count to TotalCoin and saves it.
 */
using TMPro;
using UnityEngine;

public class CoinCount : MonoBehaviour
{
    public TotalCoin totalCoin;
    public TextMeshProUGUI CoincountText;
    public int coinCount;

    void Start()
    {
        coinCount = 0;
    }

    void Update()
    {
        CoincountText.text = coinCount.ToString();
    }

    public void Count()
    {
        coinCount++;
    }
    private void OnDisable()
    {
        totalCoin.totalCoin += coinCount; 

        totalCoin.SaveCoin();
    }
}
