/*
 * Drives a boss that eases its heading toward the player, walks forward until within stopDistance,
 * and switches between two attacks through the state string. Update starts the coroutine that
 * state names and clears state at once, so each attack starts only once. That coroutine sets the
 * next state when it ends. Shoot01 runs the flower attributes for 5 seconds. Lightning then warns
 * for 2 seconds, strikes 1 second later and rests 3 seconds, giving a cycle of about 11 seconds.
 */
using UnityEngine;
using System.Collections;

public class Boss01 : NPC {
    public FlowerAttribute[] flower;
    public Animation anima;
    private string state;

    public Transform lightObj;
    public MeshRenderer[] lightRenderer;
    public SequenceMap map;
    // Use this for initialization
    public override void Start() {
        base.Start();
        // Set here so the first Playing frame starts the flower attack.
        state = "shoot01";
    }

    // Update is called once per frame
    public override void Update() {
        base.Update();
        // This return comes before the state switch, so no new attack starts outside Playing,
        // though a coroutine already running carries on.
        if (UIManager.gameState != UIManager.GameState.Playing) {
            return;
        }
        if (PlayerManager.playerTransform) {
            Quaternion LookRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - thisTransform.position);
            // Only the yaw of the look rotation is kept, so the boss turns flat on the ground, and
            // the deltaTime factor eases the turn rather than snapping it.
            thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.Euler(0, LookRotation.eulerAngles.y, 0), Time.deltaTime * 1);
            if (Vector3.Angle(PlayerManager.playerTransform.position - thisTransform.position, thisTransform.forward) > 4 || npcDis > stopDistance) {
                if (!anima.IsPlaying("forward")) anima.Play("forward");

            }
            if (npcDis > stopDistance) {
                thisTransform.Translate(Vector3.forward * Time.deltaTime * 1); ;
            }
        }
        switch (state) {
            case "shoot01":
                StartCoroutine(Shoot01());
                // Cleared so later frames don't start the same coroutine again while it runs.
                state = string.Empty;
                break;
            case "shoot02":
                StartCoroutine(Lightning());
                state = string.Empty;
                break;
            default:
                break;
        }
    }

    IEnumerator Shoot01() {
        flower[0].enabled = true;
        flower[1].enabled = true;
        yield return new WaitForSeconds(5f);
        flower[0].enabled = false;
        flower[1].enabled = false;
        state = "shoot02";
        yield break;
    }

    IEnumerator Lightning() {
        for (int i = 0; i < lightRenderer.Length; i++) {
            lightRenderer[i].enabled = true;
        }
        map.enabled = true;
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < lightRenderer.Length; i++) {
            lightRenderer[i].enabled = false;
        }
        map.enabled = false;
        // The strike point is fixed here, 1 second before it lands, so a player who moves more
        // than 1.5 units from it in that time takes no damage.
        Vector3 pos = PlayerManager.playerTransform.position + new Vector3(0f, 0.5f, 0f);
        yield return new WaitForSeconds(1f);
        Object.Instantiate(lightObj, pos, Quaternion.identity);
        if (Vector3.Distance(PlayerManager.playerTransform.position, pos) < 1.5f) {
            PlayerManager.ApplyNPCDamage(30);
        }
        yield return new WaitForSeconds(3f);
        state = "shoot01";
        yield break;
    }

}
