/*
 * Spins the object by dir degrees per second about its local axes.
 */
using UnityEngine;

public class AxiRotate01 : AxiRotate {
	public Vector3 dir = new Vector3(5,0,0);
	
	// Update is called once per frame
	public void Update () {
		thisTrans.Rotate(dir*Time.deltaTime);
	}
}
