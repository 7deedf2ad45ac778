/*
 * Keeps at most one instance of a prefab as a child of this object. Calling Attach with the prefab
 * already attached returns the existing child. With another prefab it destroys the old child,
 * instantiates the new one and snaps it onto this point, and with null it only clears the point.
 */
using UnityEngine;

/// <summary>
/// Inventory system is not actually tied to equipment, but can easily be used to manage equipment.
/// Item attachment point is the object that will be created as a child of this game object when a piece
/// of equipment is attached. For example, the sword and the shield would be such points.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// Type of equipment Item Attachment Point is expected to hold.
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// The last prefab passed to Attach, compared so an unchanged prefab is not rebuilt.
	/// </summary>
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Optimization to prevent unnecessarily destroying and re-creating the exact same thing
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			if (mChild != null) Object.Destroy(mChild);
			
			if (mPrefab != null)
			{
				Transform t = transform;
				
				// Instantiate the new child
				mChild = Object.Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				
				// Parent this object to the transform
				ct.parent = t;
				
				// Parenting keeps world values, so the local pose is reset explicitly. Scale in
				// particular goes back to one rather than compensating for this point's scale.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
