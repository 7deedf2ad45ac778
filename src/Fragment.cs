/*
 * Returns its object to ObjectBuffer three seconds after each enable, so every pooled reuse
 * restarts the timer.
 */
using UnityEngine;

public class Fragment : MonoBehaviour 
{
	void OnEnable() 
	{
		Invoke("DestroyThis",3);
	}
	
	private void DestroyThis()
	{
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
