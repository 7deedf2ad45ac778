/*
 * After startDelay it fires forever. Each round fires num volleys, numTime apart, with one bullet
 * from every muzzle at that muzzle's yaw. A durationTime pause follows each round.
 */
using System.Collections;
using UnityEngine;

public class Flower01 : FlowerAttribute
{
	public float numTime;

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
					ObjectBuffer.InstantiateObject(this.buffer, this.bullet, this.bulletPos[j].position, Quaternion.Euler(0f, this.bulletPos[j].eulerAngles.y, 0f));
				}
				yield return new WaitForSeconds(this.numTime);
			}
			yield return new WaitForSeconds(this.durationTime);
		}
	}
}
