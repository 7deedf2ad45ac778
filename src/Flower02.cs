/*
 * Sequential pattern. After startDelay, each round fires num passes, and each pass shoots one
 * bullet per muzzle in turn, turnTime apart. It enables the matching Openfire effect when one
 * exists.
 */
using System.Collections;
using UnityEngine;

public class Flower02 : FlowerAttribute
{
	public float numTime;

	public float turnTime;

	public Openfire[] effects;

	public int num = 1;

	public override IEnumerator Flower()
	{
		yield return new WaitForSeconds(this.startDelay);
		while (true)
		{
			for (int i = 0; i < this.num; i++)
			{
				for (int j = 0; j < this.bulletPos.Length; j++)
				{
					// effects may be shorter than bulletPos; muzzles past its end fire without an
					// effect.
					if (this.effects.Length > j)
					{
						this.effects[j].enabled = true;
					}
					ObjectBuffer.InstantiateObject(this.buffer, this.bullet, this.bulletPos[j].position, Quaternion.Euler(0f, this.bulletPos[j].eulerAngles.y, 0f));
					yield return new WaitForSeconds(this.turnTime);
				}
				yield return new WaitForSeconds(this.numTime);
			}
			yield return new WaitForSeconds(this.durationTime);
		}
	}
}
