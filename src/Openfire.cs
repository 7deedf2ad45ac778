/*
 * Empty base that lets one field hold either fire effect and switch it on through enabled.
 */
using UnityEngine;

public class Openfire : MonoBehaviour {

}
