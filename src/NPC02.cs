/*
 * Handles the flower like NPC01 does, and also drops a bomb from pool group 2 while the player is
 * near.
 */
using UnityEngine;

public class NPC02 : NPC 
{
	public Flower01 flower;
	private int flowerNum;
	private float bombTime;
	
	void Awake()
	{
		flowerNum = flower.num;
	}
	
	public override void OnEnable() 
	{
		base.OnEnable();
		// The first bomb can come no sooner than 10 seconds after enabling. Later bombs come at
		// most every 30 seconds, and only while the player is within 50 units.
		bombTime = Time.time + 10;
		
		if(isBoss == true)
		{
			flower.num = 5;
		}
		else
		{
			flower.num = flowerNum;
		}
	}
	
	public override void Update () 
	{
		base.Update();
		
		if(UIManager.gameState != UIManager.GameState.Playing)
		{	
			flower.enabled = false;
			return;
		}
		
		if( npcDis <= 50 && Time.time > bombTime)
		{
			bombTime = Time.time + 30;
			ObjectBuffer.InstantiateObject(2,4,thisTransform.position,thisTransform.rotation);
		}
	}
	
	public override void DistanceAndPlayer()
	{
		base.DistanceAndPlayer();
		
		if(npcDis < 5.0f)
		{
			flower.enabled = true;
		}
		else
		{
			flower.enabled = false;
			
		}
	}
	
}
