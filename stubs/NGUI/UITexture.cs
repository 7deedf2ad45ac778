// Replacement for NGUI's UITexture: a widget showing a texture (callers use its alpha and enabled).
using UnityEngine;

public class UITexture : UIWidget
{
}
