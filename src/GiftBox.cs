/*
 * Shop panel for five gift boxes. It pauses time while open, fills in names and prices, shows the
 * contents of the box the player picks, and starts a store purchase for the selected box. Closing
 * plays the tween set, and AnimateFinished then restores the menu recorded in UIManager.preUiState
 * before destroying the panel; OnDestroy resumes time. Boxes 4 and 5 are one-time purchases and
 * are hidden from UIManager flags by ShowDisposableGiftBox, which runs at start and again after
 * those purchases.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftBox : MonoBehaviour
{
    bool isClickButton;
    public UITweener[] tweenTrans;
    string buttonName;

    /// <summary>
    /// The name, tip and price arrays are parallel and indexed by box number minus one; each price
    /// is shown with a currency suffix appended.
    /// </summary>
    string[] giftBoxName = new string[] { "惊喜礼包", "超值礼包", "特惠大礼包", "雷神风暴大礼包", "赤色风暴大礼包" };
    string[] giftBoxTip = new string[] { "道具吸附*5 火力加倍*5  炸弹*5    雷神*2    金币10000", "道具吸附*10 火力加倍*10  炸弹*10    雷神*5    金币30000", "道具吸附*15 火力加倍*10  炸弹*10    雷神*5    金币50000", "道具吸附*10 火力加倍*5  炸弹*5    金币50000    购买即赠送雷神坦克！ （购买后礼包消失，只可购买一次）", "道具吸附*15 火力加倍*10  炸弹*10  金币80000   购买即赠送赤色风暴坦克！ （购买后礼包消失，只可购买一次）" };

    int[] giftBoxCast = new int[] { 10, 15, 20, 18, 29 };

    public List<UISprite> propSpriteList = new List<UISprite>();
    public UILabel propInfoLabel;

    public List<UILabel> giftBoxNameLabelList = new List<UILabel>();

    public UILabel propInfoNameLabel;

    public List<UILabel> propCastLabelList = new List<UILabel>();
    public List<UISprite> propCastSpriteList = new List<UISprite>();
    public List<GameObject> giftBoxRootList = new List<GameObject>();

    /// <summary>
    /// One-based number of the selected box, so box 1 reads array slot 0.
    /// </summary>
    int selectProp = 1;
    public List<GameObject> propHighRectList = new List<GameObject>();

    void Start()
    {
        // Time stays frozen until OnDestroy sets timeScale back to 1, whichever path destroys the
        // panel.
        Time.timeScale = 0;
        SetProp();
    }

    // Update is called once per frame
    void Update()
    {

    }


    void PlayAnimate()
    {
        isClickButton = true;
        for (int i = 0; i < tweenTrans.Length; i++)
        {
            tweenTrans[i].Toggle();
        }
    }

    public void AnimateFinished()
    {
        switch (buttonName)
        {
            case "Return":
                // Return goes back to the menu recorded before the shop opened. Coming from run or
                // GameFail, the Shop02 menu held by the UI manager is also destroyed, and for any
                // other state only this panel is removed.
                if (UIManager.preUiState == UIManager.UIState.SelectTank)
                {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectTank);
                    
                }
                else if (UIManager.preUiState == UIManager.UIState.run)
                {
                    UIManager.gameState = UIManager.GameState.run;
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.run);
                    NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);
                }
                 else if (UIManager.preUiState == UIManager.UIState.GameFail)
                {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GameFail);
                    NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);
                }
				NGUITools.Destroy(gameObject);
                break;

            case "Buy":
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectLevel);
                break;
        }

        buttonName = string.Empty;
        isClickButton = false;
    }

    void OnDestroy()
    {
        Time.timeScale = 1;
    }

    void ButtonMessage(GameObject obj)
    {
        if (isClickButton)
        {
            return;
        }

        buttonName = obj.name;
        switch (buttonName)
        {
            case "Return":
                // Return does nothing while NPCManager.guideState is -2, and isClickButton stays
                // false, so later presses are still handled.
                if (NPCManager.guideState == -2)
                {
                    return;
                }
                // Only when returning to a running game with a weapons script present does it
                // re-run the weapon, armor and attack-speed updates, and it does this before
                // saving.
                if (UIManager.preUiState == UIManager.UIState.run && PlayerManager.WeaponsScript != null)
                {
                    PlayerManager.WeaponsScript.WeaponsChange();
                    PlayerManager.WeaponsScript.ArmorsChange();
                    PlayerManager.WeaponsScript.AttackSpeedChange();
                }
                UIManager.SaveData();
                PlayAnimate();
                break;
        }
    }

    void SetProp()
    {
        // The loop is capped at five boxes and checks each label list's length, so a scene with
        // fewer labels still works; the price index needs no array check because giftBoxCast holds
        // five entries.
        for (int i = 0; i < 5; i++)
        {
            if (i < giftBoxNameLabelList.Count && i < giftBoxName.Length)
            {
                giftBoxNameLabelList[i].text = giftBoxName[i];
            }
            if (i < propCastLabelList.Count)
            {
                propCastLabelList[i].text = giftBoxCast[i] + "元";
            }
        }

        // The hidden-box layout must run before the highlight because it resets selectProp to 1,
        // and the highlight then reads that value.
        ShowDisposableGiftBox();
        SetSelectPropHighLight();

    }

    void SelectProp(GameObject obj)
    {
        // The box number comes from the last two characters of the clicked object's name, so a
        // name ending in 03 selects box 3; a non-numeric ending fails to parse and gives 0.
        string str = obj.name.Substring(obj.name.Length - 2);


        int num = 0;
        int.TryParse(str, out num);

        selectProp = num;

        SetSelectPropHighLight();

    }

    void SetSelectPropHighLight()
    {
        // Only the highlight at slot selectProp - 1 is active; selectProp 2, for example,
        // activates slot 1 and deactivates the rest.
        for (int i = 0; i < propHighRectList.Count; i++)
        {
            if (i == selectProp - 1)
            {
                propHighRectList[i].SetActive(true);
            }
            else
            {
                propHighRectList[i].SetActive(false);
            }
        }

        if (propInfoLabel && selectProp - 1 < giftBoxTip.Length)
        {
            propInfoLabel.text = giftBoxTip[selectProp - 1];
        }

        if (propInfoNameLabel && selectProp - 1 < giftBoxName.Length)
        {
            propInfoNameLabel.text = giftBoxName[selectProp - 1];
        }


    }

    void BuyProp()
    {
        // Each box number maps to a fixed store item id, and the ids are not in box order: box 1
        // uses 8, box 2 uses 7 and box 3 uses 9.
        switch (selectProp)
        {
            case 1:
                MMSDK.Buy(8, gameObject);
                break;

            case 2:
                MMSDK.Buy(7, gameObject);
                break;

            case 3:
                MMSDK.Buy(9, gameObject);
                break;

            case 4:
                MMSDK.Buy(10, gameObject);
                break;

            case 5:
                MMSDK.Buy(11, gameObject);
                break;
        }
    }

    void BuyChange()
    {
        // Only the one-time boxes 4 and 5 change the layout after a purchase; each re-runs the
        // hiding, which resets the selection to box 1, and then redraws the highlight.
        switch (selectProp)
        {
            case 4:
                ShowDisposableGiftBox();
                SetSelectPropHighLight();
                break;

            case 5:
                ShowDisposableGiftBox();
                SetSelectPropHighLight();
                break;
        }

    }

    void ShowDisposableGiftBox()
    {
        // Once the first one-time box is owned, slot 3 is hidden and slots 2 and 4 are moved to x
        // 200 and 400. If only the second is owned, slot 4 is hidden without moving anything.
        if (UIManager.thunderGodGiftBox == 1)
        {
            giftBoxRootList[2].transform.localPosition = new Vector3(200, 0, 0);
            giftBoxRootList[4].transform.localPosition = new Vector3(400, 0, 0);
            giftBoxRootList[3].SetActive(false);
        }
        if (UIManager.redStormGiftBox == 1)
        {
            giftBoxRootList[4].SetActive(false);
        }

        // The selection is reset because the box that was selected may now be hidden.
        selectProp = 1;
    }
}
