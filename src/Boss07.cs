/*
 * Drives a wheeled boss that keeps its three flower attributes and all AxiRotate components
 * running while it faces and follows the player. It re-enables its hook every 5 seconds, starting
 * 5 seconds after Start. When the game is lost it switches all of these off and cancels the
 * repeating call. Needs at least three flowers and four wheels.
 */
using UnityEngine;

public class Boss07 : NPC {
    public FlowerAttribute[] flower;
    public Transform[] wheel;
    public AxiRotate[] axi;
    public Hook hook;

    // Use this for initialization
    public override void Start() {
        base.Start();
        flower[0].enabled = true;
        flower[1].enabled = true;
        flower[2].enabled = true;
        for (int i = 0; i < axi.Length; i++) {
            axi[i].enabled = true;
        }
        // Hook.OnEnable resets the hook only when it was disabled, so a hook still out is not
        // restarted by a later call.
        InvokeRepeating("Shoot01", 5, 5);
    }

    // Update is called once per frame
    public override void Update() {
        base.Update();
        if (UIManager.gameState != UIManager.GameState.Playing) {
            if (UIManager.uiState == UIManager.UIState.GameFail) {
                flower[0].enabled = false;
                flower[1].enabled = false;
                flower[2].enabled = false;
                for (int i = 0; i < axi.Length; i++) {
                    axi[i].enabled = false;
                }
                CancelInvoke("Shoot01");
            }
            return;
        }
        if (PlayerManager.playerTransform) {
            Quaternion LookRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - thisTransform.position);
            thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.Euler(0, LookRotation.eulerAngles.y, 0), Time.deltaTime * 1);
            if (Vector3.Angle(PlayerManager.playerTransform.position - thisTransform.position, thisTransform.forward) > 4 || npcDis > stopDistance) {
                // wheel[0] steers toward the player's yaw, and wheels 1 to 3 roll at 60 degrees
                // per second about their local x axis, but only while the boss is turning or
                // closing in.
                wheel[0].rotation = Quaternion.Slerp(wheel[0].rotation, Quaternion.Euler(0, LookRotation.eulerAngles.y, 0), Time.deltaTime * 1);
                wheel[3].Rotate(Vector3.right * 60 * Time.deltaTime);
                wheel[1].Rotate(Vector3.right * 60 * Time.deltaTime);
                wheel[2].Rotate(Vector3.right * 60 * Time.deltaTime);
            }
            if (npcDis > stopDistance) {
                thisTransform.Translate(Vector3.forward * Time.deltaTime); ;
            }
        }
    }

    void Shoot01() {
        hook.enabled = true;
    }
}
