using UnityEngine;

public class Bullet07 : BulletAttribute
{
	private Vector3 pos;

	public Bullet07()
	{
	}

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			base.thisTrans.Translate(Vector3.forward * base.speed * Time.deltaTime);
		}
	}
}
