/*
 * Turns the flower on only while the player is within 5 units, sets flower.num to 5 for bosses
 * (and back to its own count for a normal foe), and switches the flower off whenever the game is not
 * playing.
 */
using UnityEngine;

public class NPC01 : NPC
{
	public Flower01 flower;
	private int flowerNum;
	
	void Awake()
	{
		flowerNum = flower.num;
	}
	
	public override void OnEnable() 
	{
		base.OnEnable();
		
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
		}
	}
	
	public override void DistanceAndPlayer()
	{	
		base.DistanceAndPlayer();
		
		if(npcDis < 5.0f)
		{
			flower.enabled =true;
		}
		else
		{
			flower.enabled = false;
		}
	}
}
