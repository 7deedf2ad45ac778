/*
 * Drives a boss that faces and approaches the player until 3 units away, while two endless
 * coroutines attack on their own timers. Shoot01 fires two bullet01 shots one second apart,
 * switches on effects and spawns five bullets through ObjectBuffer at the bulletPos points. It
 * then waits 5 seconds, making a 7-second cycle. Skill waits 5 seconds, plays the skill animation
 * and drops skillObj where the player stood 1 second earlier. Both stop only when the game is
 * lost.
 */
using UnityEngine;
using System.Collections;

public class Boss06 : NPC {
    public Transform[] body;
    public Animation anima;

    public Transform bullet01;
    public Transform[] bulletPos;
    public Openfire effects;
    public Transform skillObj;

    public override void Start() {
        base.Start();
        // Skill is mixed only on body[0] and its children and sits on a higher layer than move, so
        // it can play over the walk on that part.
        anima["skill"].AddMixingTransform(body[0]);
        anima["move"].layer = 1;
        anima["skill"].layer = 2;
        // Started by name so that StopCoroutine with the same name can end them.
        StartCoroutine("Shoot01");
        StartCoroutine("Skill");

    }

    public override void Update() {
        base.Update();
        if (UIManager.gameState != UIManager.GameState.Playing) {
            if (UIManager.uiState == UIManager.UIState.GameFail) {
                StopCoroutine("Shoot01");
                StopCoroutine("Skill");
            }
            return;
        }
        if (PlayerManager.playerTransform) {
            Quaternion LookRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - thisTransform.position);
            thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.Euler(0, LookRotation.eulerAngles.y, 0), Time.deltaTime * 1);
            if (Vector3.Angle(PlayerManager.playerTransform.position - thisTransform.position, thisTransform.forward) > 4 || npcDis > 3) {
                if (!anima.IsPlaying("move")) anima.Play("move", PlayMode.StopSameLayer);

            }
            if (npcDis > 3) {
                thisTransform.Translate(Vector3.forward * Time.deltaTime * 1); ;
            }
        }
    }

    IEnumerator Shoot01() {
        while (true) {
            for (int j = 0; j < 2; j++) {
                Object.Instantiate(bullet01, thisTransform.position, thisTransform.rotation);
                yield return new WaitForSeconds(1);
            }
            effects.enabled = true;
            for (int i = 0; i < 5; i++) {
                // Needs at least five entries in bulletPos.
                ObjectBuffer.InstantiateObject(5, 3, bulletPos[i].position, bulletPos[i].rotation);
            }
            yield return new WaitForSeconds(5);
        }
    }

    IEnumerator Skill() {
        while (true) {
            yield return new WaitForSeconds(5);
            anima.Play("skill", PlayMode.StopAll);
            Vector3 pos = PlayerManager.playerTransform.position + new Vector3(0, 0.1f, 0);
            yield return new WaitForSeconds(1);
            Object.Instantiate(skillObj, pos, Quaternion.identity);
        }
    }
}
