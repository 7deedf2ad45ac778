// Replacement for NGUI's UIFont: a font asset the labels point at (its identity is all callers use).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
