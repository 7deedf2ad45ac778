/*
 * Base death handling for foes: Dead detaches the object, spawns one of the death effects through
 * NGUI, rolls a drop, hands the object back to ObjectBuffer, adds extra pooled effects at the
 * lowest quality setting and credits 10 points.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	[HideInInspector]public Transform	thisTransform;
	private int  coinNum = 1;
	public GameObject[] deadlySpecialEffect;
	
	public virtual void Start()
	{
		if(thisTransform == null)
		{
			thisTransform = transform;
		}
	}
	
	private void InitProp()
	{
		int randomProp = Random.Range(0,100);
	
		// randomProp is 0–99, so 0–1 (2%) drops one item from pool group 3, 2–4 and 9–99 (94%)
		// drop coins, and 5–8 (4%) drop nothing.
		if(randomProp >= 0 && randomProp < 2)
		{
			ObjectBuffer.InstantiateObject(3,Random.Range(0,4),thisTransform.position,Quaternion.identity);
		}
		else if(randomProp < 5 || randomProp >= 9)
		{
			coinNum = Random.Range(1,4);
			for(int i = 0 ; i<coinNum ; i++)		//生成金币
			{
				ObjectBuffer.InstantiateObject(3,5,thisTransform.position 
				                               + new Vector3(Random.Range(-0.5f,0.5f),0, Random.Range(-0.5f,0.5f)), Quaternion.identity);
			}
		}
	}
	
	private void DeadSpecialEffect()
	{
		if(deadlySpecialEffect.Length != 0)
		{
			// Picks entry 0 or 1 (entry 0 when there is only one), because the int overload of
			// Random.Range excludes its upper bound.
			GameObject deadlySpecialEffectInstance = NGUITools.AddChild(UIManager.SpecialEffect,deadlySpecialEffect[ Random.Range(0 , Mathf.Min(2, deadlySpecialEffect.Length)) ]); 
			deadlySpecialEffectInstance.GetComponent<SpecialEffect>().createPos = thisTransform.position;

		}
	}
	
	public virtual void Dead()
	{
		thisTransform.parent = null;
		
		DeadSpecialEffect();
		InitProp();
		
		ObjectBuffer.DestroyBufferObject(gameObject);
		
		if(UIManager.gameQuality == 0)
		{
			ObjectBuffer.InstantiateObject(4,0 ,thisTransform.position,Quaternion.Euler(-90,0,0));
		}
			
		if(UIManager.gameQuality == 0)
		{
			ObjectBuffer.InstantiateObject(4,Random.Range(1,3) ,thisTransform.position,Quaternion.Euler(-90,0,0));
		}
		
		PlayerManager.AddScore(10);
	}
}
