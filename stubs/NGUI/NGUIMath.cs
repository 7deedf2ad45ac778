// Replacement for NGUI's NGUIMath: pixel rectangles (top-left origin) to texture coordinates.
using UnityEngine;

public static class NGUIMath
{
    public static Rect ConvertToTexCoords(Rect rect, int width, int height)
    {
        if (width == 0 || height == 0) return rect;
        return new Rect(rect.x / width, 1f - (rect.y + rect.height) / height, rect.width / width, rect.height / height);
    }
}
