/*
 * Steps through an h by l grid of frames on the material's main texture, advancing one frame every
 * 0.08 seconds and wrapping after the last.
 */
using UnityEngine;

public class SequenceMap : MonoBehaviour {
    public int h;
    public int l;
    public Material material;

    float t;
    int index;

	// Update is called once per frame
	void Update () {
        t += Time.deltaTime;
        if (t > 0.08f) {
            t = 0;
            index++;
            if (index > h * l - 1) {
                index = 0;
            }
            Vector2 scale = new Vector2(1f / h, 1f / l);
            int col = index % h;
            int row = index / h;
            // Frames count from the top left: with h 4, l 2 and index 5, row is 1 and col is 1,
            // giving scale (0.25, 0.5) and offset (0.25, 0).
            Vector2 offset = new Vector2(col * scale.x, 1 - scale.y - row * scale.y);
            material.SetTextureOffset("_MainTex", offset);
            material.SetTextureScale("_MainTex", scale);

        }
	}
}
