/*
 * Wave state the screens and foes read: the current wave (from 1), the time last spent in a shop,
 * and the guide's state (-2 while the guide blocks the shops' Return).
 */
using UnityEngine;

public class NPCManager : MonoBehaviour
{
    public static int currentWaveNum = 1;
    public static float shopTime;
    public static int guideState;
}
