/*
 * Drives a minion that turns quickly toward the player and charges at 3 units per second. On each
 * frame it is within 1 unit, it applies 100 damage to its own damageScript and 10 to the player.
 * Dead removes the object at once without calling the base method.
 */
using UnityEngine;

public class Boss0601 : NPC {
    public GameObject explodeObj;
    public Transform explodePos;
    public Animation anima;

    // Use this for initialization
    public override void Start() {
        base.Start();
        // Plays the move animation at five times normal speed.
        anima["move"].speed = 5;
    }

    public override void Dead() {
        Object.Destroy(thisTransform.gameObject);

    }
    // Update is called once per frame
    public override void Update() {
        base.Update();
        if (UIManager.gameState != UIManager.GameState.Playing) {
            return;
        }
        if (PlayerManager.playerTransform) {
            Quaternion LookRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - thisTransform.position);
            thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.Euler(0, LookRotation.eulerAngles.y, 0), Time.deltaTime * 5);
            if (npcDis > 1) {
                thisTransform.Translate(Vector3.forward * Time.deltaTime * 3); ;
            }
            else {
                damageScript.ApplyDamage(100);
                PlayerManager.ApplyNPCDamage(10);
            }
        }
    }
}
