/*
 * Hurts the player once per second while within 1.5 units, starting immediately. After 5 seconds
 * the emitters stop and the object is destroyed 4 seconds later. The repeating check isn't
 * cancelled, so the pool can still hurt the player during that fade.
 */
using UnityEngine;

public class AcidShover : MonoBehaviour {
    public ParticleEmitter[] emitter;
    Transform thisTrans;
    int damage;
    [HideInInspector]
    public float npcDis = 1000f;
	// Use this for initialization
	void Start () {
        thisTrans = transform;
        InvokeRepeating("DistanceAndPlayer", 0f, 1f);
        Invoke("DestroyThis", 5);
        damage = NPCManager.currentWaveNum - PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
        // Damage is the wave number less the tank's armour value, with a floor of 5: wave 12 with
        // armour 10 gives 2, which is raised to 5.
        if (damage < 5) {
            damage = 5;
        }
	}

    public void DistanceAndPlayer() {
        if (PlayerManager.playerTransform) {
            npcDis = Vector3.Distance(PlayerManager.playerTransform.position, thisTrans.position);
            if (npcDis < 1.5f) {
                PlayerManager.ApplyNPCDamage(damage);
            }
        }
    }

    void DestroyThis() {
        for (int i = 0; i < emitter.Length; i++) {
            emitter[i].emit = false;
        }
        Object.Destroy(gameObject, 4);
    }

}
