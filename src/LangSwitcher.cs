/*
 * Applies the current UI language to one widget whenever it is enabled or Change is called. It
 * picks the Chinese or English name, font and anchor, then shows the name as a sprite, or as label
 * text when no sprite is set. It also moves the object to the chosen anchor.
 */
using UnityEngine;

public class LangSwitcher : MonoBehaviour {

	public string nameCN;
	public string nameEN;
	public UISprite sprite;
	public UILabel label;
	public Transform posCN;
	public Transform posEN;

	private string currentName;
	private UIFont currentFont;
	private Transform currentTrans;

	void OnEnable()
	{
		Change();
	}

	public void Change()
	{
		if(UIManager.currentLang == UIManager.Chinese)
		{
			currentName = nameCN;
			if(label != null)
			{
				currentFont = UIManager.UIManagerScript.uiFont[0];
			}
			if(posCN != null)
			{
				currentTrans = posCN;
			}
		}
		else
		{
			currentName = nameEN;
			if(label != null)
			{
				currentFont = UIManager.UIManagerScript.uiFont[1];
			}

			if(posEN != null)
			{
				currentTrans = posEN;
			}
		}
		
		if(sprite != null)
		{
			if(currentName != string.Empty)
			{
				sprite.spriteName = currentName;
				sprite.enabled = true;
			}
			else
			{
				sprite.enabled = false;
			}
		} 
		else if(label != null)
		{
			label.font = currentFont;
			label.text = currentName;
		}
		// currentTrans keeps its previous value when this language's anchor is null, so the object
		// can stay at the other language's anchor.
		if(currentTrans != null)
		{
			transform.position = currentTrans.position;
		}
	}
	
}
