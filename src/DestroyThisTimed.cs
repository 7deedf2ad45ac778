/*
 * Destroys its whole game object destroyTime seconds after Start, and with zero it goes at the end
 * of that frame.
 */
using UnityEngine;

public class DestroyThisTimed : MonoBehaviour {
    public float destroyTime;

    // Use this for initialization
    void Start() {
        Object.Destroy(gameObject, destroyTime);
    }

}
