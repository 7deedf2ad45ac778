/*
 * Base class that caches the transform in Start for subclasses to use in Update.
 */
using UnityEngine;

public class AxiRotate : MonoBehaviour {
	protected Transform thisTrans;
	// Use this for initialization
	public void Start () {
		thisTrans = transform;
	}
}
