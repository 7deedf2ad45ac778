/*
 * Any trigger entry ends the bullet through DestroyObj. Only for an Enemy tag does it first set
 * damage from the weapons table and apply it through that enemy's NpcApplyDamage.
 */
using UnityEngine;

public class TriggerTest : MonoBehaviour
{
	public BulletAttribute att;

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Enemy")
		{
			if (UIManager.firePowerProp <= 0f)
			{
				this.att.damage = PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel];
			}
			else
			{
				this.att.damage = PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[10];
			}
			other.GetComponent<NpcApplyDamage>().ApplyDamage(this.att.damage);
		}
		this.att.DestroyObj();
	}
}
