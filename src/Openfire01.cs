/*
 * Each enable spawns one exp at this position with no rotation, then disables itself so the next
 * enable fires again.
 */
using UnityEngine;

public class Openfire01 : Openfire {
    public Transform exp;
    Transform thisTransform;

    void OnEnable() {
        if (thisTransform == null) {
            thisTransform = transform;
        }
        Object.Instantiate(exp, thisTransform.position, Quaternion.identity);
        enabled = false;
    }

}
