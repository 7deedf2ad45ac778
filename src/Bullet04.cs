/*
 * Two-phase bullet. For two seconds it only eases its height toward h. It then turns once to face
 * the player and flies forward, levelling out below height 1.3.
 */
using UnityEngine;

public class Bullet04 : BulletAttribute
{
	private float t;

	private bool lookPlayer;

	public float h = 1f;

	public override void OnEnable()
	{
		base.OnEnable();
		this.t = 0f;
		this.lookPlayer = false;
	}

	private void Update()
	{
		if (UIManager.gameState != UIManager.GameState.Pause)
		{
			// Without a player the bullet neither moves nor advances its timer.
			if (PlayerManager.playerTransform)
			{
				this.t += Time.deltaTime;
				if (this.t < 2f)
				{
					// Each frame closes about 3 × deltaTime of the remaining height gap, so the
					// approach slows as it nears h.
					base.thisTrans.position = Vector3.Lerp(base.thisTrans.position, new Vector3(base.thisTrans.position.x, this.h, base.thisTrans.position.z), Time.deltaTime * 3f);
				}
				else if (!this.lookPlayer)
				{
					// The flag makes the LookAt happen only once, on the first frame after two
					// seconds.
					this.lookPlayer = true;
					base.thisTrans.LookAt(PlayerManager.playerTransform.position);
				}
				else
				{
					if (base.thisTrans.position.y < 1.3f)
					{
						base.thisTrans.rotation = Quaternion.Slerp(base.thisTrans.rotation, Quaternion.Euler(0f, base.thisTrans.eulerAngles.y, 0f), Time.deltaTime * 8f);
					}
					base.thisTrans.Translate(Vector3.forward * Time.deltaTime * base.speed);
				}
			}
		}
	}
}
