/*
 * Shakes the camera for two seconds after being enabled by wobbling one projection matrix entry.
 * It then restores the saved matrix and disables itself.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Camera thisCamera;

	private Matrix4x4 originalProjection;

	private float t;

	private void OnEnable()
	{
		this.t = 0f;
	}

	private void Start()
	{
		this.originalProjection = this.thisCamera.projectionMatrix;
	}

	private void Update()
	{
		this.t += Time.deltaTime;
		if (this.t < 2f)
		{
			Matrix4x4 projection = this.originalProjection;
			// Offsets m12 by up to ±0.05 at 80 radians per second of Time.time, always from the
			// original matrix, so offsets never accumulate.
			projection.m12 = projection.m12 + Mathf.Sin(Time.time * 80f) * 0.05f;
			this.thisCamera.projectionMatrix = projection;
		}
		if (this.t > 2f)
		{
			this.t = 0f;
			base.enabled = false;
			this.thisCamera.projectionMatrix = this.originalProjection;
		}
	}
}
