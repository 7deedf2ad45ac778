// Replacement for NGUI's UISpriteData: one sprite's name and pixel rectangle in its atlas.
using UnityEngine;

[System.Serializable]
public class UISpriteData
{
    public string name;
    public int x, y, width, height;
}
