/*
 * Bullet aimed at the player when enabled, then flown straight ahead at speed. Once below height
 * 1.5, its pitch and roll ease back to level while its yaw is kept.
 */
using UnityEngine;

public class Bullet03 : BulletAttribute
{
	public override void OnEnable()
	{
		base.OnEnable();
		// OnEnable runs before Start on first activation, so thisTrans may still be unset here.
		if (base.thisTrans == null)
		{
			base.thisTrans = base.transform;
		}
		if (PlayerManager.playerTransform)
		{
			base.thisTrans.LookAt(PlayerManager.playerTransform.position);
		}
	}

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			if (PlayerManager.playerTransform)
			{
				if (base.thisTrans.position.y < 1.5f)
				{
					base.thisTrans.rotation = Quaternion.Slerp(base.thisTrans.rotation, Quaternion.Euler(0f, base.thisTrans.eulerAngles.y, 0f), Time.deltaTime * 8f);
				}
			}
			base.thisTrans.Translate(Vector3.forward * base.speed * Time.deltaTime);
		}
	}
}
