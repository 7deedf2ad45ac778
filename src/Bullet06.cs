/*
 * Bullet that locks onto PlayerManager.playerTarget on the first frame it is non-null and keeps
 * that target for the rest of its flight, turning its yaw toward it while it is active.
 */
using UnityEngine;

public class Bullet06 : BulletAttribute
{
	private Transform target;

	private bool getTar;

	public override void OnEnable()
	{
		base.OnEnable();
		this.target = null;
		this.getTar = true;
	}

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			if (this.getTar)
			{
				this.target = PlayerManager.playerTarget;
				if (this.target != null)
				{
					this.getTar = false;
				}
			}
			// With no target, or an inactive one, it keeps its current heading.
			if (this.target != null && this.target.gameObject.active)
			{
				Quaternion lookRotation = Quaternion.LookRotation(this.target.position - base.thisTrans.position);
				base.thisTrans.rotation = Quaternion.Slerp(base.thisTrans.rotation, Quaternion.Euler(0f, lookRotation.eulerAngles.y, 0f), Time.deltaTime * 6f);
			}
			base.thisTrans.Translate(Vector3.forward * base.speed * Time.deltaTime);
		}
	}
}
