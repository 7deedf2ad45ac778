/*
 * Homing bullet. Each unpaused frame it turns toward the player's position, yaw only, and moves
 * forward along its own axis at speed.
 */
using UnityEngine;

public class Bullet02 : BulletAttribute
{
	private Quaternion rotate;

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			if (PlayerManager.playerTransform != null)
			{
				this.rotate = Quaternion.LookRotation(PlayerManager.playerTransform.position - base.thisTrans.position);
				base.thisTrans.rotation = Quaternion.Slerp(base.thisTrans.rotation, Quaternion.Euler(0f, this.rotate.eulerAngles.y, 0f), Time.deltaTime * 2f);
			}
			base.thisTrans.Translate(Vector3.forward * base.speed * Time.deltaTime);
		}
	}
}
