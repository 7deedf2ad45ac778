/*
 * Low-health warning. During play the overlay's alpha pulses while HP is above 0 and below 20;
 * otherwise, and at game over, it is hidden.
 */
using UnityEngine;

public class DeathFlash : MonoBehaviour
{
	public UITexture deadthSprite;

	private float a;

	private void Update()
	{
		if (UIManager.gameState == UIManager.GameState.GameMode)
		{
			if (PlayerManager.playerHP <= 0f)
			{
				this.deadthSprite.alpha = 0f;
			}
			else if (PlayerManager.playerHP >= 20f)
			{
				this.deadthSprite.alpha = 0f;
			}
			else
			{
				// PingPong of Time.time × 3 over 1 goes from 0 to 1 and back every two thirds of a
				// second.
				this.a = Mathf.PingPong(Time.time * 3f, 1f);
				this.deadthSprite.alpha = this.a;
			}
		}
		else if (UIManager.gameState == UIManager.GameState.GameOver)
		{
			this.deadthSprite.alpha = 0f;
		}
	}
}
