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
            // At 60 fps, deltaTime times 60 is 1, so each step moves the offset by exactly u and v
            // times scale.
            os = new Vector2(os.x + u * scale * Time.deltaTime * 60, os.y + v * scale * Time.deltaTime * 60);
            mat.SetTextureOffset("_MainTex", os);
            t = 0;
        }
    }

}
