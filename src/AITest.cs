/*
 * Sets npcAI.direction[id] while any collider overlaps this trigger, and clears it on exit.
 */
using UnityEngine;

public class AITest : MonoBehaviour
{
	public  NPCAI	npcAI;
	public	int		id;
	
	void OnTriggerEnter(Collider other) 
	{
		npcAI.direction[id] = true;
	}
	
	void OnTriggerExit(Collider other) 
	{
		npcAI.direction[id] = false;
	}
}
