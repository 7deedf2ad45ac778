/*
 * Pooled strike that points straight down when enabled and falls at 10 units per second. Below y =
 * 0 it returns to the pool, turns on the player manager's shake component and spawns pool 1 item
 * 12 just above the impact point.
 */
using UnityEngine;

public class SkillBullet : MonoBehaviour
{
	public GameObject Explosion;

	public Transform target;

	private Transform _thisTransform;

	private void Start()
	{
		if (this._thisTransform == null)
		{
			this._thisTransform = base.transform;
		}
	}

	private void OnDisable()
	{
		this.target = null;
	}

	private void OnEnable()
	{
		// OnEnable can run before Start on first activation, so the transform is cached here too.
		if (this._thisTransform == null)
		{
			this._thisTransform = base.transform;
		}
		this._thisTransform.eulerAngles = new Vector3(90f, 0f, 0f);
	}

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			this._thisTransform.Translate(Vector3.forward * 10f * Time.deltaTime);
			if (this._thisTransform.position.y < 0f)
			{
				ObjectBuffer.DestroyBufferObject(base.gameObject);
				PlayerManager.playerManagerScript.shake.enabled = true;
				ObjectBuffer.InstantiateObject(1, 12, this._thisTransform.position + new Vector3(0f, 0.1f, 0f), this._thisTransform.rotation);
			}
		}
	}
}
