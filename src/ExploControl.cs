/*
 * Plays an explosion: Start plays the clip, then spawns each ExplosionPart after its own delay at
 * this object's position raised by the part's yOffset. It destroys itself 0.5 s after the latest
 * spawn or particle lifetime ends.
 */
using UnityEngine;
using System.Collections;

public class ExploControl : MonoBehaviour {

	public ExplosionPart[] ambientEmitters;

	public AudioClip exploClip;
	// Use this for initialization
	void Start () {
		float longestTime = 0;
		
		if(exploClip)
		{
			UIManager.PlayMusic(exploClip);
		}
		for (int i = 0; i < ambientEmitters.Length; ++i){
			StartCoroutine(InstantiateDelayed(ambientEmitters[i]));
			longestTime = Mathf.Max(longestTime, ambientEmitters[i].delay);
			
			if(ambientEmitters[i].gameObject.particleEmitter)
			{
				// For example, a part with delay 0.2 and maxEnergy 2 plus a part with delay 1 and
				// no emitter give longestTime 2.2, so the object is destroyed at 2.7 s.
				longestTime = Mathf.Max(longestTime, ambientEmitters[i].delay + ambientEmitters[i].gameObject.particleEmitter.maxEnergy);
			}
		}

		Destroy(gameObject, longestTime + 0.5f);
	}
	IEnumerator InstantiateDelayed(ExplosionPart part) 
	{
		yield return new WaitForSeconds(part.delay);
		Instantiate(part.gameObject, transform.position + Vector3.up * part.yOffset, Quaternion.identity);
	}
}
