/*
 * Each frame casts a ray from the main camera through this bullet, up to 100 units, against
 * Npc_Layer. On a collider tagged Npc_tag it sets the bullet's damage from the weapons table,
 * applies it to the NPC and ends the bullet via DestroyObj.
 */
using UnityEngine;

public class RayTest01 : MonoBehaviour
{
	public BulletAttribute att;

	protected Transform thisTrans;

	private Transform gameCameraTrans;

	private RaycastHit hit;

	private LayerMask layer;

	private void Start()
	{
		this.thisTrans = base.transform;
		this.gameCameraTrans = Camera.main.transform;
		this.layer = 1 << LayerMask.NameToLayer("Npc_Layer");
	}

	private void Update()
	{
		if (Physics.Raycast(this.gameCameraTrans.position, this.thisTrans.position - this.gameCameraTrans.position, out this.hit, 100f, this.layer) && this.hit.collider.tag == "Npc_tag")
		{
			if (UIManager.firePowerProp <= 0f)
			{
				this.att.damage = PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel];
			}
			else
			{
				// During a fire-power boost, entry 10 of the table replaces the current level's
				// value.
				this.att.damage = PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[10];
			}
			this.hit.collider.GetComponent<NpcApplyDamage>().ApplyDamage(this.att.damage);
			this.att.DestroyObj();
		}
	}
}
