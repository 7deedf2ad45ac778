/*
 * Gives chasing foes health, boss promotion and player-distance polling. OnEnable fills health
 * from the per-type, per-wave table and measures distance into npcDis every half second for NPCAI
 * and subclasses to read. OnDisable stops that polling and undoes boss promotion, so a pooled
 * reuse starts as a normal foe.
 */
using UnityEngine;

public class NPC : Enemy
{
	public int   id;
	public NpcApplyDamage   damageScript;
	public Material[] materialNormal;
	public Material[] materialHit;
	public float 	stopDistance = 2;
	[HideInInspector] public float	npcDis = 1000;
	
	protected bool isBoss;
	
	public virtual void Update()
	{
		if(UIManager.uiState == UIManager.UIState.GameFail && IsInvoking("DistanceAndPlayer") ) 
		{
			CancelInvoke("DistanceAndPlayer");
		}
	}
	
	public void ChangeAttribute(Vector3 scale)
	{
		isBoss = true;
		
		if(thisTransform == null)
		{
			thisTransform = transform;
		}
		
		thisTransform.localScale = scale;
		
		// Index 0 is kept for normal foes, so a boss picks a material pair from index 1 up to
		// Length-1.
		int materialIndex = Random.Range(1 , materialNormal.Length);
		
		damageScript.mat[0] = materialNormal[materialIndex];
		damageScript.mat[1] = materialHit[materialIndex];
		
		// Runs again so that health is recomputed now that isBoss is set.
		OnEnable();
		damageScript.OnEnable();
	}
			
	void Reset()
	{
		if(isBoss == true)
		{	
			isBoss = false;
			thisTransform.localScale = Vector3.one;
			
			damageScript.mat[0] = materialNormal[0];
			damageScript.mat[1] = materialHit[0];
		}
	}
		
	void UpdateBlood()
	{
		// Wave numbers count from 1, hence the -1. For example, a base of 100 becomes 200 in mode
		// 1 and 12000 for a boss in that mode.
		damageScript.maxBlood = NPCAttribute.npcID[id].NpcBlood[NPCManager.currentWaveNum-1];
		
		if(UIManager.gameModeVal == 1)
		{
			damageScript.maxBlood = damageScript.maxBlood*2;
		}
		
		if(isBoss == true)
		{
			damageScript.maxBlood = damageScript.maxBlood * 60;
		}
		
		damageScript.curBlood = damageScript.maxBlood;
	}
	
	
	public virtual void OnEnable() 
	{
		UpdateBlood();
		
		npcDis = 1000;
		
		if(thisTransform == null)
		{
			thisTransform = transform;
		}
		
		InvokeRepeating( "DistanceAndPlayer", 0, 0.5f);
	}
	
	public virtual void OnDisable() 
	{
		CancelInvoke("DistanceAndPlayer");
		Reset();
	}
	
	public virtual void DistanceAndPlayer()
	{
		if(PlayerManager.playerTransform != null)
		{
			npcDis = Vector3.Distance(thisTransform.position , PlayerManager.playerTransform.position);
		}
	}
}
