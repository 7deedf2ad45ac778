/*
 * Turns the object toward the player on the yaw axis only, at a Slerp rate of five times
 * deltaTime, and holds its rotation when there is no player.
 */
using UnityEngine;

public class AxiRotate02 : AxiRotate {
	
	Quaternion rotate;
	
	// Update is called once per frame
	public void Update () {
		if(PlayerManager.playerTransform!=null){
			rotate = Quaternion.LookRotation(PlayerManager.playerTransform.position-thisTrans.position);
			thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation,Quaternion.Euler(0,rotate.eulerAngles.y,0),Time.deltaTime*5);
		}
	}
}
