/*
 * Shared base for pooled bullets. Enabling schedules SelfDestroy after destroyTime. A hit calls
 * DestroyObj, which damages the player or plays the enemy-hit sound, then returns the object to
 * ObjectBuffer.
 */
using System;
using UnityEngine;

public class BulletAttribute : MonoBehaviour
{
	public int id;

	public bool player;

	[HideInInspector]
	public int damage;

	public GameObject destroyParticle;

	public GameObject selfDestruction;

	public AudioClip hitTheEnemy;

	protected Transform thisTrans;

	public GameObject iceObj;

	public float speed = 5f;

	public float destroyTime = 1f;

	public void Start()
	{
		if (this.thisTrans == null)
		{
			this.thisTrans = base.transform;
		}
	}

	public virtual void OnEnable()
	{
		base.Invoke("SelfDestroy", this.destroyTime);
	}

	public void OnDisable()
	{
		// Cancels the pending timer so a bullet returned to the pool early is not removed again by
		// a stale call after reuse.
		base.CancelInvoke("SelfDestroy");
	}

	public void SelfDestroy()
	{
		if (this.selfDestruction != null)
		{
			UnityEngine.Object.Instantiate(this.selfDestruction, this.thisTrans.position, this.thisTrans.rotation);
		}
		ObjectBuffer.DestroyBufferObject(base.gameObject);
	}

	public void DestroyObj()
	{
		if (!this.player)
		{
			// Damage is the NPC's value for the current wave, with waves counted from 1, minus the
			// armor value at the player's armor level, for example 10 − 3 = 7.
			this.damage = NPCAttribute.npcID[this.id].NpcDamage[NPCManager.currentWaveNum - 1] - PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
			// A result of zero or below, such as 2 − 5, is raised to 1, so every hit does some
			// damage.
			if (this.damage <= 0)
			{
				this.damage = 1;
			}
			// With a 20% chance, and only while StopMove is nonzero, spawns iceObj on the player
			// and sets StopMove to zero.
			if (this.iceObj && UIManager.StopMove != 0f && UnityEngine.Random.value < 0.2f)
			{
				UIManager.StopMove = 0f;
				UnityEngine.Object.Instantiate(this.iceObj, PlayerManager.playerTransform.position, Quaternion.identity);
			}
			PlayerManager.ApplyNPCDamage(this.damage);
		}
		else
		{
			UIManager.PlayMusic(this.hitTheEnemy);
		}
		ObjectBuffer.DestroyBufferObject(base.gameObject);
		if (this.destroyParticle)
		{
			UnityEngine.Object.Instantiate(this.destroyParticle, this.thisTrans.position, this.thisTrans.rotation);
		}
	}
}
