/*
 * Once enabled, calls a method named DistanceAndPlayer by name right away and then every half
 * second.
 */
using UnityEngine;

public class DistanceAndPlayer : MonoBehaviour 
{
	void OnEnable() 
	{
		InvokeRepeating( "DistanceAndPlayer", 0, 0.5f);
	}
	
	void Update () 
	{
	}
}
