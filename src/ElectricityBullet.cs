/*
 * Pooled electric shot that flies forward at 10 units per second. It returns to ObjectBuffer when
 * it hits an enemy trigger, passes five seconds or leaves fixed x/z bounds. AddHitEnemy and
 * GetEnemy form a chain: each call damages one enemy with weakening damage, records it, and draws
 * a Line to the next unhit enemy in range.
 */
using System;
using UnityEngine;

public class ElectricityBullet : MonoBehaviour
{
	public GameObject linePrefab;

	/// <summary>
	/// Its enabled flag marks a live shot; it is cleared on the first enemy hit so that later
	/// triggers are ignored.
	/// </summary>
	public MeshRenderer bulletMesh;

	public GameObject selfDestruction;

	private Line line;

	private Transform _thisTransform;

	public Collider[] aroundEnemy;

	private GameObject preEnemy;

	private GameObject currentEnemy;

	private int hitNum;

	private float _destroyTime;

	private float _currentDamage;

	public float damage = 3f;

	private float range = 90f;

	private GameObject[] HitEnemy = new GameObject[5];

	private void Start()
	{
		this._thisTransform = base.transform;
	}

	private void OnEnable()
	{
		this._destroyTime = Time.time + 5f;
		this.bulletMesh.enabled = true;
		this.hitNum = 0;
	}

	private void Update()
	{
		if (this.bulletMesh.enabled)
		{
			this._thisTransform.Translate(Vector3.forward * 10f * Time.deltaTime);
			Vector3 pos = this._thisTransform.position;
			if (Time.time > this._destroyTime || pos.x > 0.75f || pos.x < -9.7f || pos.z > 8.5f || pos.z < -8.5f)
			{
				if (this.selfDestruction != null)
				{
					UnityEngine.Object.Instantiate(this.selfDestruction, this._thisTransform.position, this._thisTransform.rotation);
				}
				ObjectBuffer.DestroyBufferObject(base.gameObject);
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Enemy" && this.bulletMesh.enabled)
		{
			this.bulletMesh.enabled = false;
			if (UIManager.firePowerProp <= 0f)
			{
				// With no fire-power boost the damage is the weapons value at the current level;
				// with a boost it is entry 10 of the table.
				this._currentDamage = PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel];
			}
			else
			{
				this._currentDamage = PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[10];
			}
			other.gameObject.SendMessage("ApplyPlayDamage", this._currentDamage, SendMessageOptions.DontRequireReceiver);
			ObjectBuffer.DestroyBufferObject(base.gameObject);
		}
	}

	private void AddHitEnemy(GameObject obj)
	{
		this.HitEnemy[this.hitNum] = obj;
		this.preEnemy = obj;
		// Collects colliders within range of the enemy just hit, as candidates for the next link.
		this.aroundEnemy = Physics.OverlapSphere(this.preEnemy.transform.position, this.range, 32768);
		if (UIManager.firePowerProp <= 0f)
		{
			this._currentDamage = this.damage + this.damage * PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel];
			// Each earlier link removes 20% of the base. With damage 3 and weapons value 0.5 the
			// base is 4.5, and at hitNum 2 it is 4.5 − 4.5 × 2 × 0.2 = 2.7.
			this._currentDamage = this._currentDamage - this._currentDamage * this.hitNum * 0.2f;
		}
		else
		{
			this._currentDamage = this.damage + this.damage * PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[10];
			this._currentDamage = this._currentDamage - this._currentDamage * this.hitNum * 0.2f;
		}
		obj.SendMessage("ApplyPlayDamage", this._currentDamage, SendMessageOptions.DontRequireReceiver);
		this.hitNum++;
		// At four hits the chain ends and the shot goes back to the pool.
		if (this.hitNum >= 4)
		{
			this.hitNum = 4;
			ObjectBuffer.DestroyBufferObject(base.gameObject);
		}
		this.GetEnemy();
	}

	private void GetEnemy()
	{
		for (int i = 0; i < this.aroundEnemy.Length; i++)
		{
			if (this.CheckEnemy(this.aroundEnemy[i].gameObject))
			{
				GameObject lineObj = (GameObject)UnityEngine.Object.Instantiate(this.linePrefab, Vector3.zero, Quaternion.identity);
				this.line = lineObj.GetComponent<Line>();
				this.line.point[0] = this.preEnemy.transform;
				this.currentEnemy = this.aroundEnemy[i].gameObject;
				this.line.point[1] = this.currentEnemy.transform;
				// Only the first unhit candidate gets a link; with none left the shot is returned
				// to the pool.
				return;
			}
		}
		ObjectBuffer.DestroyBufferObject(base.gameObject);
	}

	/// <summary>
	/// Returns false when obj is among the first hitNum recorded enemies.
	/// </summary>
	private bool CheckEnemy(GameObject obj)
	{
		for (int i = 0; i < this.hitNum; i++)
		{
			if (obj == this.HitEnemy[i])
			{
				return false;
			}
		}
		return true;
	}
}
