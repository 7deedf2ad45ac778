// Replacement for NGUI's UIWidget: the common part of the widgets (tint and alpha), plain data.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha { get { return color.a; } set { color.a = value; } }

    public virtual void MakePixelPerfect() { }
}
