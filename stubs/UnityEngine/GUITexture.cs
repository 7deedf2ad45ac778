// Stand-in for Unity's GUITexture: a screen-space image placed at its transform's viewport
// position, sized by localScale (fractions of the screen) and grown by pixelInset.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y,
                w + pixelInset.width, h + pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition)
        {
            Rect r = GetScreenRect();
            return screenPosition.x >= r.x && screenPosition.x <= r.x + r.width && screenPosition.y >= r.y && screenPosition.y <= r.y + r.height;
        }
    }
}
