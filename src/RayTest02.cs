/*
 * Casts a ray each frame from the main camera through this bullet against the Player layer. On a
 * collider tagged PC it calls DestroyObj, which for a non-player bullet damages the player.
 */
using UnityEngine;

public class RayTest02 : MonoBehaviour
{
	public BulletAttribute att;

	protected Transform thisTrans;

	private Transform gameCameraTrans;

	private RaycastHit hit;

	private LayerMask layer;

	private void Start()
	{
		this.thisTrans = base.transform;
		this.gameCameraTrans = Camera.main.transform;
		this.layer = 1 << LayerMask.NameToLayer("Player");
	}

	private void Update()
	{
		if (Physics.Raycast(this.gameCameraTrans.position, this.thisTrans.position - this.gameCameraTrans.position, out this.hit, 100f, this.layer) && this.hit.collider.tag == "PC")
		{
			this.att.DestroyObj();
		}
	}
}
