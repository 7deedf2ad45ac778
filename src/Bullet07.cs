/*
 * Bullet that flies straight ahead along its own forward axis at speed, except while paused.
 */
using UnityEngine;

public class Bullet07 : BulletAttribute
{
	private Vector3 pos;

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			base.thisTrans.Translate(Vector3.forward * base.speed * Time.deltaTime);
		}
	}
}
