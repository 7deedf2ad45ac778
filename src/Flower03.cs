/*
 * Fan pattern. Each volley fires from the first muzzle, spreading the yaw by angle per bullet, and
 * repeats num times per round with numTime and durationTime pauses.
 */
using System.Collections;
using UnityEngine;

public class Flower03 : FlowerAttribute
{
	public float numTime;

	public Openfire[] effects;

	public float angleNum;

	public int num = 1;

	public float angle = 30f;

	public override IEnumerator Flower()
	{
		yield return new WaitForSeconds(this.startDelay);
		while (true)
		{
			for (int i = 0; i < this.num; i++)
			{
				// j is compared with a float count, so angleNum 5 with angle 30 gives yaws of +0,
				// 30, 60, 90 and 120 degrees, and angleNum 2.5 gives three bullets.
				for (int j = 0; j < this.angleNum; j++)
				{
					if (this.effects.Length > 0)
					{
						this.effects[0].enabled = true;
					}
					ObjectBuffer.InstantiateObject(this.buffer, this.bullet, this.bulletPos[0].position, Quaternion.Euler(0f, this.bulletPos[0].eulerAngles.y + this.angle * j, 0f));
				}
				yield return new WaitForSeconds(this.numTime);
			}
			yield return new WaitForSeconds(this.durationTime);
		}
	}
}
