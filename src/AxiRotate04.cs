/*
 * Turns thisTrans flat toward the player each frame, while CountTarget maps a transform to a point
 * on the camera's line of sight through it.
 */
using UnityEngine;

public class AxiRotate04 : AxiRotate {
    private Quaternion rotate;
    private Transform cameraTransform;
    Ray ray;
    float a;
    float h;

    public void Update() {
        if (PlayerManager.playerTransform != null) {
            rotate = Quaternion.LookRotation(PlayerManager.playerTransform.position - thisTrans.position);
            thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation, Quaternion.Euler(0, rotate.eulerAngles.y, 0), Time.deltaTime * 5);
        }
    }

    public Vector3 CountTarget(Transform tra) {
        if (cameraTransform == null) {
            cameraTransform = Camera.main.transform;
        }
        ray = new Ray(cameraTransform.position, tra.position - cameraTransform.position);
        a = Vector3.Angle(ray.direction, Vector3.down);
        h = 5f;
        // Going h / cos(a) along the ray ends exactly h below the camera: with a at 60 degrees the
        // distance is 10, ending 5 units lower.
        return ray.GetPoint(h / Mathf.Cos((a / 180) * Mathf.PI));
    }

}
