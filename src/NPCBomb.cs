/*
 * Bomb foe with 40 health on each enable that hurts a PC-tagged toucher for 30 and then explodes.
 */
using UnityEngine;

public class NPCBomb : Enemy 
{
	public NpcApplyDamage   damageScript;
	public GameObject   explosion ;
	
	public void OnEnable() 
	{		
		damageScript.curBlood = damageScript.maxBlood = 40;
	}
	
	
	/// <summary>
	/// Overrides without calling base, so the bomb leaves no drops and adds no score.
	/// </summary>
	public override void Dead() 
	{
		ObjectBuffer.DestroyBufferObject(gameObject);
		GameObject explosionEffect = (GameObject)Instantiate(explosion , thisTransform.position+new Vector3(0,0,0) , Quaternion.identity);
	}
	
	void OnTriggerEnter ( Collider other) 
	{
		if(other.tag == "PC")
		{
			PlayerManager.ApplyNPCDamage(30);
			Dead();
		}
	}
}
