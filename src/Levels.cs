/*
 * The level screen's record of the chosen tile: LevelUnit's click reports its level and place.
 */
using UnityEngine;

public class Levels : MonoBehaviour
{
    public int selectLevelID;
    public Vector3 selectLevelPos;

    public void SelectLevelUnit(int levelID, Vector3 localPosition)
    {
        selectLevelID = levelID;
        selectLevelPos = localPosition;
    }
}
