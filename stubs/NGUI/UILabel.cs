// Replacement for NGUI's UILabel: a text and its font, plain data.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public UIFont font;
}
