/*
 * Cycles the text through fully saturated hues for as long as it runs. PingPong sweeps hue from 0
 * to 1 and back, taking 10 seconds each way at speed 0.1.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChangeTextColor : MonoBehaviour
{
    public TextMeshProUGUI text;
    public float speed = 0.1f;

    private void Start()
    {
        speed = 0.1f;
        StartCoroutine(ChangeColor());
    }

    IEnumerator ChangeColor()
    {
        while (true)
        {
            float hue = Mathf.PingPong(Time.time * speed, 1f);
            text.color = Color.HSVToRGB(hue, 1f, 1f);
            yield return null;
        }
    }

}
