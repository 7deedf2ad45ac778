/*
 * Swaps materials on a set of mesh and skinned renderers to show a hit flash. index picks a slot
 * shared by materialNormal and materialHit, and ChangeColor switches the normal slot. Flash shows
 * the hit material for 0.1 s before restoring the normal one. OnEnable resets to slot 0 and clears
 * the busy flag, so a flash cut short by deactivating the object does not leave Flash blocked.
 */
using UnityEngine;
using System.Collections;

public class MaterialFlash : MonoBehaviour {

	public MeshRenderer[] myRender;
	public SkinnedMeshRenderer[] skinRender;
	public Material[] materialNormal;
	public Material[] materialHit;
	
	int index = 0;
	
	bool _isFlash = false;
	
	void OnEnable()
	{
		_isFlash = false;
		index = 0;
		for(int i = 0;i<skinRender.Length; i++)
		{
			skinRender[i].material = materialNormal[index];
		}
		for(int i = 0;i<myRender.Length; i++)
		{
			myRender[i].material = materialNormal[index];
		}
	}	
	
	public void ChangeColor(int colorIndex) {
		index = colorIndex;
		for(int i = 0;i<skinRender.Length; i++)
		{
			skinRender[i].material = materialNormal[index];
		}
		for(int i = 0;i<myRender.Length; i++)
		{
			myRender[i].material = materialNormal[index];
		}
	}
	
	
	public void Flash()
	{
		// Calls made while a flash is running are ignored rather than restarting its timer.
		if(this._isFlash == false)
		{
			this._isFlash = true;
			StartCoroutine("FlashChange");
		}
	}
	
		
	IEnumerator FlashChange()
	{
		for(int i = 0;i<skinRender.Length; i++)
		{
			skinRender[i].material = materialHit[index];
		}
		for(int i = 0;i<myRender.Length; i++)
		{
			myRender[i].material = materialHit[index];
		}
		yield return new WaitForSeconds(0.1f);
		for(int i = 0;i<skinRender.Length; i++)
		{
			skinRender[i].material = materialNormal[index];
		}
		for(int i = 0;i<myRender.Length; i++)
		{
			myRender[i].material = materialNormal[index];
		}
		_isFlash = false;
	}
}
