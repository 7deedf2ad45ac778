/*
 * Enemy gun that fires pooled bullets in timed cycles and turns its carriage, using the Parameter
 * entry chosen by paraIndex. Update starts a firing coroutine only while _isShoot is true and
 * clears it at once. The coroutine sets it back when its cycle ends, so one cycle runs at a time.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Settings for one firing mode; fireType and rotateType act only for values 0 and 1, and other
/// values do nothing.
/// </summary>
[Serializable]
public class Parameter
{
	public int fireType;

	public int rotateType;

	public int bulletPrefab;

	public Transform[] bulletPos;

	public float fireTime;

	public float intervalTime;

	public float singleIntervalTime;

	public int shootNum;

	public Transform gunCarriage;

	public float gunRotateSpeed = 80f;
}

public class BulletFlower : MonoBehaviour
{
	public Parameter[] parameter;

	public int paraIndex;

	private GameObject _thisObj;

	private bool _isShoot = true;

	private void GunCarriageRotate1()
	{
		if (PlayerManager.playerTransform != null)
		{
			Quaternion lookRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - this.parameter[this.paraIndex].gunCarriage.position);
			this.parameter[this.paraIndex].gunCarriage.rotation = Quaternion.Slerp(this.parameter[this.paraIndex].gunCarriage.rotation, Quaternion.Euler(0f, lookRotation.eulerAngles.y, 0f), Time.deltaTime * 2f);
		}
	}

	private void GunCarriageRotate2()
	{
		this.parameter[this.paraIndex].gunCarriage.Rotate(Vector3.up * Time.deltaTime * this.parameter[this.paraIndex].gunRotateSpeed);
	}

	private void OnEnable()
	{
		// Coroutines stop when the GameObject is deactivated, so a cycle cut short never resets
		// the gate; this restores it on reactivation.
		this._isShoot = true;
	}

	private IEnumerator Shoot1()
	{
		yield return new WaitForSeconds(this.parameter[this.paraIndex].fireTime);
		for (int i = 0; i < this.parameter[this.paraIndex].bulletPos.Length; i++)
		{
			// Skips spawns while the gun's GameObject is inactive.
			if (this._thisObj.active)
			{
				ObjectBuffer.InstantiateObject(2, this.parameter[this.paraIndex].bulletPrefab, this.parameter[this.paraIndex].bulletPos[i].position, this.parameter[this.paraIndex].bulletPos[i].rotation);
			}
		}
		yield return new WaitForSeconds(this.parameter[this.paraIndex].intervalTime);
		this._isShoot = true;
	}

	private IEnumerator Shoot2()
	{
		yield return new WaitForSeconds(this.parameter[this.paraIndex].fireTime);
		// Example: fireTime 1, shootNum 3, singleIntervalTime 0.2 and intervalTime 2 give a cycle
		// of 1 + 3 × 0.2 + 2 = 3.6 seconds.
		for (int i = 0; i < this.parameter[this.paraIndex].shootNum; i++)
		{
			for (int j = 0; j < this.parameter[this.paraIndex].bulletPos.Length; j++)
			{
				if (this._thisObj.active)
				{
					ObjectBuffer.InstantiateObject(2, this.parameter[this.paraIndex].bulletPrefab, this.parameter[this.paraIndex].bulletPos[j].position, this.parameter[this.paraIndex].bulletPos[j].rotation);
				}
			}
			yield return new WaitForSeconds(this.parameter[this.paraIndex].singleIntervalTime);
		}
		yield return new WaitForSeconds(this.parameter[this.paraIndex].intervalTime);
		this._isShoot = true;
	}

	private void Start()
	{
		this._thisObj = base.gameObject;
	}

	private void Update()
	{
		if (this.parameter[this.paraIndex].fireType == 0)
		{
			if (this._isShoot)
			{
				this._isShoot = false;
				base.StartCoroutine(this.Shoot1());
			}
		}
		else if (this.parameter[this.paraIndex].fireType == 1 && this._isShoot)
		{
			this._isShoot = false;
			base.StartCoroutine(this.Shoot2());
		}
		// Type 0 eases the carriage's yaw toward the player at rate 2; type 1 spins it at
		// gunRotateSpeed degrees per second.
		if (this.parameter[this.paraIndex].rotateType == 0)
		{
			this.GunCarriageRotate1();
		}
		else if (this.parameter[this.paraIndex].rotateType == 1)
		{
			this.GunCarriageRotate2();
		}
	}
}
