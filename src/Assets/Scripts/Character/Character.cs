/*
 * Serializable shop entry holding a name, a coin price and an unlock flag.
 */
using UnityEngine;
[System.Serializable]
public class Character 
{
    public string name;
    public int price;
    public bool isUnlock;
}
