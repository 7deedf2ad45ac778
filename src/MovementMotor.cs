/*
 * Holds the movement, target, facing and turret direction vectors for other scripts to set and
 * read; Boundary holds a min/max pair.
 */
using UnityEngine;

class Boundary
{
    public Vector2 min = Vector2.zero;
    public Vector2 max = Vector2.zero;
}

public class MovementMotor : MonoBehaviour
{
		
    [HideInInspector] //移动方向
    public Vector3 movementDirection;
    [HideInInspector] //移动目标？
    public Vector3 movementTarget;
    [HideInInspector] //面向方向
    public Vector3 facingDirection;
    [HideInInspector]// Turret-炮塔方向
    public Vector3 turretDirection ;
}
