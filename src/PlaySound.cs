/*
 * Holds only an index for other code to read; its Start is empty and plays nothing.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
    public int index;
	// Use this for initialization
	void Start () {
	
	}
}
