// Replacement for NGUI's UISprite: an atlas sprite by name with a fill amount, plain data.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public float fillAmount = 1f;

    public override void MakePixelPerfect()
    {
        UISpriteData sd = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sd != null) transform.localScale = new Vector3(sd.width, sd.height, transform.localScale.z);
    }
}
