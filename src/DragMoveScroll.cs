/*
 * Passes NGUI drag deltas on this object to a MoveScroll, but only while this object is active.
 */
using UnityEngine;

public class DragMoveScroll : MonoBehaviour
{

    public MoveScroll scrollView;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnDrag(Vector2 delta)
    {
        if (scrollView && NGUITools.GetActive(this))
            scrollView.Drag(delta);
    }


}
