/*
 * Turns the flower on only while the player is within 5 units, sets flower.num to 5 for bosses,
 * and switches the flower off whenever the game is not playing.
 */
using UnityEngine;

public class NPC01 : NPC
{
	public Flower01 flower;
	
	public override void OnEnable() 
	{
		base.OnEnable();
		
		if(isBoss == true)
		{
			flower.num = 5;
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
