/*
 * Serializable entry pairing a game's name and sprite with its Android and iOS URLs.
 */
using UnityEngine;

[System.Serializable]
public class CrossPromotionGameData
{
    public string Name;
    public Sprite Sprite;
    public string AndroidURL;
    public string IOSURL;
}
