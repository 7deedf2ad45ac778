/*
 * Sets the object's scale, and the box collider's size with zero depth, from sizeCN when the
 * language is Chinese and from sizeEN otherwise. It runs on enable and can be called again after a
 * language change.
 */
using UnityEngine;

public class ChangeSpriteSize : MonoBehaviour
{
	public BoxCollider thisCollider;

	public Vector3 sizeCN;

	public Vector3 sizeEN;

	public void Change()
	{
		if (UIManager.currentLang == "Chinese")
		{
			base.transform.localScale = this.sizeCN;
			if (this.thisCollider != null)
			{
				this.thisCollider.size = new Vector3(this.sizeCN.x, this.sizeCN.y, 0f);
			}
		}
		else
		{
			base.transform.localScale = this.sizeEN;
			if (this.thisCollider != null)
			{
				this.thisCollider.size = new Vector3(this.sizeEN.x, this.sizeEN.y, 0f);
			}
		}
	}

	private void OnEnable()
	{
		this.Change();
	}
}
