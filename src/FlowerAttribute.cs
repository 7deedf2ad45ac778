/*
 * Base for firing patterns. Enabling starts the Flower coroutine by name and disabling stops it;
 * subclasses override Flower with their pattern.
 */
using System.Collections;
using UnityEngine;

public class FlowerAttribute : MonoBehaviour
{
	public int bullet;

	public Transform[] bulletPos;

	public float startDelay;

	public int buffer = 2;

	public float durationTime = 0.5f;

	public virtual IEnumerator Flower()
	{
		yield return new WaitForSeconds(0f);
	}

	public virtual void OnDisable()
	{
		// StopCoroutine with a name halts only coroutines started by that name, as OnEnable does.
		base.StopCoroutine("Flower");
	}

	public virtual void OnEnable()
	{
		base.StartCoroutine("Flower");
	}
}
