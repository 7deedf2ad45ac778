/*
 * The level screen: Start gives each LevelUnit child its level, lock and stars from Global (hard
 * levels in game mode 1), and keeps the record of the chosen tile that LevelUnit's click reports.
 */
using System.Collections.Generic;
using UnityEngine;

public class Levels : MonoBehaviour
{
    public int selectLevelID;
    public Vector3 selectLevelPos;

    void Start()
    {
        bool hard = UIManager.gameModeVal == 1;
        int firstID = hard ? 110001 : 100001;
        int unlockLevel = hard ? Global.hardUnlockLevel : Global.normalUnlockLevel;
        List<int> stars = hard ? Global.hardLevelStarList : Global.normalLevelStarList;
        LevelUnit[] units = GetComponentsInChildren<LevelUnit>();
        for (int i = 0; i < units.Length; i++)
        {
            int id = firstID + i;
            units[i].SetInitData(gameObject, id, id <= unlockLevel, i < stars.Count ? stars[i] : 0);
        }
    }

    public void SelectLevelUnit(int levelID, Vector3 localPosition)
    {
        selectLevelID = levelID;
        selectLevelPos = localPosition;
    }
}
