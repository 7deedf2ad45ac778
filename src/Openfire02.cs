/*
 * Shows a flickering flash for half a second each time it is enabled. Every frame the scale is set
 * to a random 0.5 to 1.5 times the scale saved in Start, and the z angle to a random 0 to 90
 * degrees. The countdown holds while the game is paused. At the end the renderer is hidden and the
 * component disables itself.
 */
using UnityEngine;

public class Openfire02 : Openfire {
    float destroyTime;
    public Renderer fireRender;
    Transform _thisTransform;
    Vector3 scale;
    // Use this for initialization
    void Start() {
        _thisTransform = transform;
        scale = _thisTransform.localScale;
    }

    public void OnEnable() {
        destroyTime = 0.5f;
        fireRender.enabled = true;
    }

    void Update() {
        if (UIManager.gameState == UIManager.GameState.Pause) {
            return;
        }
        destroyTime -= Time.deltaTime;
        if (destroyTime <= 0f) {
            enabled = false;
            fireRender.enabled = false;
        }
        _thisTransform.localScale = scale * Random.Range(0.5f, 1.5f);
        _thisTransform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 90f));
    }
}
