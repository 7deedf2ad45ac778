/*
 * Pooled bullet that turns about its local right axis at 150 degrees per second for its first
 * second, then flies at speed 4. Between seconds 3 and 4 it steers toward a point 1.5 above the
 * player; after 4 it levels out, keeping its yaw.
 */
using UnityEngine;

public class Bullet05 : BulletAttribute
{
	private float t;

	private float startSpeed;

	private void Awake()
	{
		// Keeps the configured speed, because Update overwrites speed with 4 and a reused pooled
		// bullet must start from the original value.
		this.startSpeed = base.speed;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		this.t = 0f;
		base.speed = this.startSpeed;
		if (base.thisTrans == null)
		{
			base.thisTrans = base.transform;
		}
	}

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			this.t += Time.deltaTime;
			if (this.t < 1f)
			{
				base.thisTrans.Rotate(Vector3.right * Time.deltaTime * -150f);
			}
			else
			{
				base.speed = 4f;
			}
			if (PlayerManager.playerTransform)
			{
				if (this.t > 3f && this.t < 4f)
				{
					Quaternion lookRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position + new Vector3(0f, 1.5f, 0f) - base.thisTrans.position);
					base.thisTrans.rotation = Quaternion.Slerp(base.thisTrans.rotation, lookRotation, Time.deltaTime * 8f);
				}
				else if (this.t > 4f)
				{
					base.thisTrans.rotation = Quaternion.Slerp(base.thisTrans.rotation, Quaternion.Euler(0f, base.thisTrans.eulerAngles.y, 0f), Time.deltaTime * 13f);
				}
			}
			base.thisTrans.Translate(Vector3.forward * base.speed * Time.deltaTime);
		}
	}
}
