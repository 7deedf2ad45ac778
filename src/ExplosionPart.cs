/*
 * Serializable data for one explosion piece: object, delay, hqOnly flag and vertical offset.
 */
using System;
using UnityEngine;

[Serializable]
public class ExplosionPart
{
	public GameObject gameObject;

	public float delay;

	public bool hqOnly;

	public float yOffset;
}
