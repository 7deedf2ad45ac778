/*
 * Moves the bullet straight along its forward axis at speed units per second, frozen while paused.
 */
using UnityEngine;

public class Bullet01 : BulletAttribute {
	
	
	void Update () {
		if(UIManager.gameState == UIManager.GameState.Pause)return;
		thisTrans.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
