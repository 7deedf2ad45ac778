/*
 * Extends the hook along its local z axis at 5 units per second until z reaches 8, then pulls it
 * back to 3. Each frame rayTest casts from the main camera through the hook against the Player
 * layer. A hit on a collider tagged PC while StopMove is nonzero catches the player, starts the
 * pull-back and stores the player's offset. A caught player is carried with the hook. At the end
 * the player is damaged once per shoot animation, until StopMove returns to 1 after 1 second.
 */
using UnityEngine;

public class Hook : MonoBehaviour {
    public Animation anima;
    bool state = false;
    float t;
    public Transform thisTrans;
    Vector3 delta;
    RaycastHit hit;
    LayerMask layer1;
    LayerMask playerLayer;
	// Use this for initialization
	void Start () {
        playerLayer = 1 << LayerMask.NameToLayer("Player");
        anima["shoot"].speed = 0.3f;
	}

    void OnDestroy() {
        // Restores StopMove so that a destroyed hook doesn't leave the player caught.
        UIManager.StopMove = 1f;
    }
    void OnEnable() {
        state = false;
        t = 0f;
    }
	
	// Update is called once per frame
	void Update () {
        rayTest();
        if (!state) {
            if (thisTrans.localPosition.z < 8) {
                thisTrans.Translate(Vector3.forward * Time.deltaTime * 5);
            }
            else {
                state = true;
            }
        }
        else if (thisTrans.localPosition.z > 3) {
            thisTrans.Translate(-Vector3.forward * Time.deltaTime * 5);
            if (UIManager.StopMove <= 0.0f) {
                PlayerManager.playerTransform.position = thisTrans.position + delta;
            }
        }
        else {
            if (UIManager.StopMove <= 0.0f) {
                t += Time.deltaTime;
                if (t > 1f) {
                    UIManager.StopMove = 1f;
                }
                if (!anima.IsPlaying("shoot")) {
                    anima.Play("shoot");
                    PlayerManager.ApplyNPCDamage(10);
                }
            }
            else {
                // Reached when nothing was caught or once the hold has ended, and Boss07
                // re-enables the hook for the next throw.
                enabled = false;
            }
        }
	}

    public void rayTest() {
        if (Physics.Raycast(Camera.main.transform.position, thisTrans.position - Camera.main.transform.position, out hit, 100, playerLayer)) {
            if (hit.collider.tag == "PC" && UIManager.StopMove != 0) {
                state = true;
                delta = PlayerManager.playerTransform.position - thisTrans.position;
                UIManager.StopMove = 0.0f;
            }
        }
    }

}
