/*
 * Flickers a muzzle flash each unpaused frame. It sets a random scale between 0.5 and 1.5 and a
 * random 0 to 90 degree angle on the axis named by rotationAxis. With tankType 1 it first turns to
 * face the main camera.
 */
using System;
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour
{
	public int tankType;

	public string rotationAxis = "z";

	public Renderer fireRender;

	private Transform _thisTransform;

	private void Start()
	{
		this._thisTransform = base.transform;
	}

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			if (this.tankType == 1)
			{
				this._thisTransform.LookAt(Camera.mainCamera.transform);
			}
			this._thisTransform.localScale = Vector3.one * UnityEngine.Random.Range(0.5f, 1.5f);
			if (this.rotationAxis == "z")
			{
				this._thisTransform.localEulerAngles = new Vector3(this._thisTransform.localEulerAngles.x, this._thisTransform.localEulerAngles.y, UnityEngine.Random.Range(0f, 90f));
			}
			else if (this.rotationAxis == "x")
			{
				this._thisTransform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 90f), this._thisTransform.localEulerAngles.y, this._thisTransform.localEulerAngles.z);
			}
		}
	}
}
