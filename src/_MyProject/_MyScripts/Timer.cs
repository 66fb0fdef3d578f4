/*
 * Runs a countdown of up to eight hours and shows it as HH:MM:SS. The remaining time and a
 * wall-clock stamp are stored in PlayerPrefs when the object is disabled or the app quits, and
 * real time passed since then is subtracted at Start. At zero the open button appears; RanDomCoin
 * then adds coins to TotalCoin, and ResetTime starts the next eight hours.
 */
using TMPro;
using UnityEngine;

public class Timer : MonoBehaviour
{
    /// <summary>
    /// 28800 seconds is eight hours.
    /// </summary>
    private float time = 28800;
    public TotalCoin Coin;
    public GameObject Panel;
    public TextMeshProUGUI TimeText;
    public GameObject OpenButton;
    public int allcoin;
    public TextMeshProUGUI RandomCoinText;

    void Start()
    {

        if (PlayerPrefs.HasKey("SavedTime") && PlayerPrefs.HasKey("SavedSystemTime"))
        {
            time = PlayerPrefs.GetFloat("SavedTime");

            // RoundtripKind reads back the "o" format written on save.
            System.DateTime savedTime = System.DateTime.Parse(PlayerPrefs.GetString("SavedSystemTime"), null, System.Globalization.DateTimeStyles.RoundtripKind);
            var timeElapsed = System.DateTime.Now - savedTime;
            // Time away can exceed what was left. For example, 100 s saved with 300 s elapsed
            // gives −200, which Update clamps to 0.
            time -= (float)timeElapsed.TotalSeconds;
        }
    }

    void Update()
    {
        // Once at zero the time stays at zero until ResetTime is called.
        if (time <= 0)
        {
            time = 0;
            OpenButton.SetActive(true);
        }
        else if (time > 0)
        {
            time -= Time.deltaTime;
            OpenButton.SetActive(false);
        }

        // For example, 3725 s gives 1 h, 62 % 60 = 2 min and 5 s, shown as "01:02:05".
        int hours = Mathf.FloorToInt((time / 3600));
        int minutes = Mathf.FloorToInt(time / 60) % 60;
        int seconds = Mathf.FloorToInt(time % 60);

        TimeText.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);

        // Copies the coin total each frame.
        allcoin = Coin.totalCoin;
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetFloat("SavedTime", time);


        string currentSystemTime = System.DateTime.Now.ToString("o");
        PlayerPrefs.SetString("SavedSystemTime", currentSystemTime);

        PlayerPrefs.Save();
    }

    void OnDisable()
    {
        // OnDisable also runs when the scene unloads, so the time is stored even when leaving
        // without quitting.
        PlayerPrefs.SetFloat("SavedTime", time);


        string currentSystemTime = System.DateTime.Now.ToString("o");
        PlayerPrefs.SetString("SavedSystemTime", currentSystemTime);

        PlayerPrefs.Save();
    }

    public void ResetTime()
    {
        time = 28800;
    }

    public void HidePanel()
    {
        Panel.SetActive(false);
    }

    public void ShowPanelAfterDelay()
    {
        Invoke("ShowPanel", 2.2f);
    }

    private void ShowPanel()
    {
        Panel.SetActive(true);
    }

    public void RanDomCoin()
    {
        // The integer overload excludes the maximum, giving 10 to 39.
        int randomCoin = Random.Range(10, 40);
        RandomCoinText.text = string.Format("{0} Coins", randomCoin);
        Coin.totalCoin += randomCoin;
        // Writes at once, so the reward survives a crash.
        Coin.SaveCoin();
    }
}
