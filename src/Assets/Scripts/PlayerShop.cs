/*
 * Skin shop. NextSkin and PreviousSkin cycle the shown skin and save it as Skin. Paid spends coins
 * from TotalCoin to mark the current skin bought, and isEquipedIcon stores it as isEquiped.
 * Ownership lives in pay, where 0 means bought; it is saved to PlayerPrefs as a comma-separated
 * string and reloaded every frame in Update. Skins, Characters and pay share one index, so they
 * need matching lengths.
 */
using System.Linq;
using TMPro;
using UnityEngine;

public class PlayerShop : MonoBehaviour
{
    /// <summary>
    /// Default ownership, where only index 0 starts free. LoadPayArray replaces this array whenever
    /// a saved value exists.
    /// </summary>
    private int[] pay = new int[]{0,1,1,1,1,1,1,1};
    public GameObject[] Skins;
    public int indexSkin;

    public Character[] Characters;

    public GameObject equip;
    public GameObject equiped;
    public GameObject iconPrice; 
    public TextMeshProUGUI priceIcon;

    public int isEquiped;
    public TotalCoin totalCoin;

    void Update()
    {
        LoadPayArray();

        isEquiped = PlayerPrefs.GetInt("isEquiped", 0);
        // This only turns the equipped state on; NextSkin and PreviousSkin switch it back to the
        // equip button.
        if(indexSkin == isEquiped)
        {
            equiped.SetActive(true);
            equip.SetActive(false);
        }

        // Bought skins hide the price icon and unbought ones show it.
        if(pay[indexSkin]==0)
        {
            iconPrice.SetActive(false);
        }
        else
        {
            iconPrice.SetActive(true);
        }

    }

    public void  Awake()
    {
        indexSkin = PlayerPrefs.GetInt("Skin",0);                      
        priceIcon.text = Characters[indexSkin].price.ToString();

        foreach(GameObject skin in Skins)
        {
            skin.SetActive(false);
        }
        Skins[indexSkin].SetActive(true);

    }

    public void NextSkin()
    {

        Skins[indexSkin].SetActive(false);

        indexSkin++;

        // Wraps forward, so with 8 skins index 7 goes to 0.
        if(indexSkin == Skins.Length)
        {
            indexSkin = 0;
        }
        Skins[indexSkin].SetActive(true);

        PlayerPrefs.SetInt("Skin" , indexSkin);
        equip.SetActive(true);
        equiped.SetActive(false);

        priceIcon.text = Characters[indexSkin].price.ToString();

    }

    public void PreviousSkin()
    {
        Debug.Log("PreviousSkin");
        Skins[indexSkin].SetActive(false);
        indexSkin--;

        // Wraps backward, so with 8 skins index 0 goes to 7.
        if (indexSkin == -1)
        {
            indexSkin = Skins.Length-1;
        }
        Skins[indexSkin].SetActive(true);

        PlayerPrefs.SetInt("Skin",indexSkin);
        equip.SetActive(true);
        equiped.SetActive(false);

        priceIcon.text = Characters[indexSkin].price.ToString();
    }



    public void Paid()
    {
        // The purchase goes through only if the balance covers the price; otherwise nothing
        // changes. A price of 1 against 3 coins leaves 2 saved and sets pay at this index to 0.
        if(Characters[indexSkin].price <= totalCoin.totalCoin)
        {
            totalCoin.totalCoin -= Characters[indexSkin].price;
            totalCoin.SaveCoin();
            pay[indexSkin] = 0;
            string value = string.Join(",", pay.Select(p => p.ToString()).ToArray());
            PlayerPrefs.SetString("pay", value);
            PlayerPrefs.Save();
        }
        
    }

    private void OnDisable()
    {
        // On disable, the Skin key is overwritten with the equipped index, so PlayerManager spawns
        // the equipped skin rather than the last one browsed.
        PlayerPrefs.SetInt("Skin", isEquiped);
        PlayerPrefs.Save();
    }

    public void isEquipedIcon()
    {
        PlayerPrefs.SetInt("isEquiped", indexSkin);
        PlayerPrefs.Save();
        isEquiped = PlayerPrefs.GetInt("isEquiped", 0);

    }

    public void LoadPayArray()
    {
        string loadedValue = PlayerPrefs.GetString("pay", "");
        if (!string.IsNullOrEmpty(loadedValue))
        {
            string[] stringArray = loadedValue.Split(',');
            pay = new int[stringArray.Length];
            for (int i = 0; i < stringArray.Length; i++)
            {
                // int.Parse throws on any entry that is not a number.
                pay[i] = int.Parse(stringArray[i]);
            }
        }
    }
}
