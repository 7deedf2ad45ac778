/*
 * Scrolls the main texture offset of mat by u and v times scale, stepping whenever more than 0.01
 * seconds have built up.
 */
using UnityEngine;

public class TextrueMove : MonoBehaviour {
    public float t;
    public Material mat;
    public float u = -0.002f;
    public float v = -0.005f;
    public float scale = 1;
    Vector2 os = new Vector2(0, 0);


    // Update is called once per frame
    void Update () {
        t += Time.deltaTime;
        if (t > 0.01) {
            // Each step moves by the time built up since the last step. At 60 fps that is one
            // frame, and t times 60 is 1, so each step moves the offset by exactly u and v times scale.
            os = new Vector2(os.x + u * scale * t * 60, os.y + v * scale * t * 60);
            mat.SetTextureOffset("_MainTex", os);
            t = 0;
        }
    }

}
