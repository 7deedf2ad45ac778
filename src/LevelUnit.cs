/*
 * Draws one level-select tile with a lock sign or background and its star sprites. SetInitData
 * stores the level ID, lock state, star count and callback object, then redraws. It also turns off
 * the redraw in Start, so Start draws the defaults only if no data was set first. ClickAction
 * reports the level ID and local position to the callback's Levels component.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUnit : MonoBehaviour
{

    int levelUnitID;
    bool levelUnitUnlock;
    int levelUnitStar;
    GameObject callbackGameObject;
    public UISprite lockSignSprite;
    public UISprite backGround;
    public List<UISprite> levelStarBackGroundList = new List<UISprite>();
    public List<UISprite> levelStarForGroundList = new List<UISprite>();

    bool isAutoRefrush = true;

    // Use this for initialization
    void Start()
    {
        if (isAutoRefrush)
            RefrushUI();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetInitData(GameObject callback, int levelID, bool isUnlock, int levelStar)
    {
        levelUnitID = levelID;
        levelUnitUnlock = isUnlock;
        levelUnitStar = levelStar;
        callbackGameObject = callback;
        // Setting this before Start runs stops Start from redrawing with the default locked,
        // zero-star values.
        isAutoRefrush = false;
        RefrushUI();

    }
    void RefrushUI()
    {
        if (lockSignSprite)
            lockSignSprite.gameObject.SetActive(!levelUnitUnlock);
        if (backGround)
            backGround.gameObject.SetActive(levelUnitUnlock);
        for (int i = 0; i < levelStarBackGroundList.Count; i++)
        {
            if (levelStarBackGroundList[i])
            {
                // Every star background appears once at least one star is earned, and all are
                // hidden at zero.
                if (0 < levelUnitStar)
                    levelStarBackGroundList[i].gameObject.SetActive(true);
                else
                    levelStarBackGroundList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < levelStarForGroundList.Count; i++)
        {
            if (levelStarForGroundList[i])
            {
                // The first levelUnitStar foreground sprites are shown; 2 stars with 3 sprites
                // lights indices 0 and 1.
                if (i < levelUnitStar)
                    levelStarForGroundList[i].gameObject.SetActive(true);
                else
                    levelStarForGroundList[i].gameObject.SetActive(false);
            }
        }
    }

    void ClickAction()
    {
        Debug.Log(this.transform.position);
        Debug.Log(this.transform.localPosition);
        if (callbackGameObject && callbackGameObject.GetComponent<Levels>())
            callbackGameObject.GetComponent<Levels>().SelectLevelUnit(levelUnitID, transform.localPosition);
    }
}
