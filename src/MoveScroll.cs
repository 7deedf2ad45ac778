/*
 * Scrolls the map horizontally by half the drag distance and clamps x to the range -990 to 190.
 */
using UnityEngine;

public class MoveScroll : MonoBehaviour
{
    Vector3 originPosition;
    float leftPos = -990.0f;
    float rightPos = 190;
    Vector3 moveDelta = new Vector3(0.0f, 0.0f, 0.0f);
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Drag(Vector2 delta)
    {

        transform.localPosition += new Vector3(delta.x * 0.5f, 0, 0);
        if (transform.localPosition.x < leftPos)
            transform.localPosition = new Vector3(leftPos, 0, 0);
        if (transform.localPosition.x > rightPos)
            transform.localPosition = new Vector3(rightPos, 0, 0);
    }
}
