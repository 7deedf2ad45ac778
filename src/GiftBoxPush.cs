/*
 * Popup that offers the one gift box picked by UIManager.giftBoxPushID (0 to 4). On start it
 * pauses time in the menu state and fills the title, item icons, description and price sprite from
 * tables indexed by that id. It shows the normal layout for ids 0 to 2 and the tank layout for ids
 * 3 and 4. Buy starts a store purchase mapped from the id, and BuyChange then takes the Return
 * path, whose AnimateFinished restores the next menu before destroying the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftBoxPush : MonoBehaviour {

    public UITweener[] tweenTrans;
    bool isClickButton;
    string buttonName;

    public UILabel giftBoxTittleLabel;
    public UILabel giftInfoLabel;

    /// <summary>
    /// The title, icon and tip arrays are all indexed by giftBoxPushID, and each icon array lists
    /// sprite names for the item slots in slot order.
    /// </summary>
    string[] giftTittleArry = new string[] { "惊喜礼包", "超值礼包", "特惠大礼包", "雷神风暴大礼包", "赤色风暴大礼包" };

    string[] giftBox01 = new string[] { "UI_Shop_Attribute_CoinMagnet", "UI_Prop_FirePower", "Button_MaxFirePower_Enable", "UI_Shop_Attribute_Tank03_FirePower01", "ydjb" };
    string[] giftBox02 = new string[] { "UI_Shop_Attribute_CoinMagnet", "UI_Prop_FirePower", "Button_MaxFirePower_Enable", "UI_Shop_Attribute_Tank03_FirePower01", "ydjb" };
    string[] giftBox03 = new string[] { "UI_Shop_Attribute_CoinMagnet", "UI_Prop_FirePower", "Button_MaxFirePower_Enable", "UI_Shop_Attribute_Tank03_FirePower01", "ydjb" };
    string[] giftBox04 = new string[] { "UI_Shop_Attribute_CoinMagnet", "UI_Prop_FirePower", "Button_MaxFirePower_Enable", "ydjb", "UI_Shop_Prop_Tank02_Resurrection" };
    string[] giftBox05 = new string[] { "UI_Shop_Attribute_CoinMagnet", "UI_Prop_FirePower", "Button_MaxFirePower_Enable", "ydjb", "04_06" };

    string[] giftBoxTip = new string[] { "道具吸附*5 火力加倍*5  炸弹*5    雷神*2    金币10000", "道具吸附*10 火力加倍*10  炸弹*10    雷神*5    金币30000", "道具吸附*15 火力加倍*10  炸弹*10    雷神*5    金币50000", "道具吸附*10 火力加倍*5  炸弹*5    金币50000    购买即赠送雷神坦克！ （购买后礼包消失，只可购买一次）", "道具吸附*15 火力加倍*10  炸弹*10  金币80000   购买即赠送赤色风暴坦克！ （购买后礼包消失，只可购买一次）" };

    public UISprite giftPayCast;

    public List<UISprite> giftItemList = new List<UISprite>();
    public List<UISprite> tankGiftItemList = new List<UISprite>();
    public GameObject normalGiftBoxRoot;
    public GameObject tankGiftBoxRoot;

    public UISprite giftTankPayCast;

	// Use this for initialization
	void Start () {
        if (UIManager.gameState == UIManager.GameState.menu)
        {
            Time.timeScale = 0;
        }
        SetGiftBoxInfo();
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
                // In the menu state the popup leads into the run menu, so time is restored here.
                // Otherwise it goes back to GameFail when that was the previous state, and in any
                // other case the popup is only destroyed.
                if (UIManager.gameState == UIManager.GameState.menu)
                {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.run);
                    Time.timeScale = 1;
                    UIManager.UIManagerScript.RefrushSceneGiftUI();
                }
                else if (UIManager.preUiState == UIManager.UIState.GameFail)
                {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GameFail);
                }
                NGUITools.Destroy(gameObject);
                break;
        }

        buttonName = string.Empty;
        isClickButton = false;
    }

    void ButtonMessage(GameObject obj)
    {
        if (isClickButton)
        {
            return;
        }

        buttonName = obj.name;

        switch (obj.name)
        {
            case "Return":
                PlayAnimate();
                break;

            case "Buy":
                BuyGiftBoxPush();
                break;
        }
    }

    void SetGiftBoxInfo()
    {
        if (giftBoxTittleLabel && UIManager.giftBoxPushID < giftTittleArry.Length)
        {
            giftBoxTittleLabel.text = giftTittleArry[UIManager.giftBoxPushID];
        }

        string itemName = string.Empty;
        int index;
        // The loop runs over the normal item slots. Tank slots share the same index and are filled
        // only while that list is long enough, so any tank slots beyond the normal count are left
        // untouched.
        for (index = 0; index < giftItemList.Count; index++)
        {

            itemName = string.Empty;
            // An id outside 0 to 4 matches no case, which leaves itemName empty and hides every
            // slot.
            switch (UIManager.giftBoxPushID)
            {
                case 0:
                    if (index < giftBox01.Length)
                    {
                        itemName = giftBox01[index];
                    }
                    break;

                case 1:
                    if (index < giftBox02.Length)
                    {
                        itemName = giftBox02[index];
                    }
                    break;

                case 2:
                    if (index < giftBox03.Length)
                    {
                        itemName = giftBox03[index];
                    }
                    break;

                case 3:
                    if (index < giftBox04.Length)
                    {
                        itemName = giftBox04[index];
                    }
                    break;

                case 4:
                    if (index < giftBox05.Length)
                    {
                        itemName = giftBox05[index];
                    }
                    break;
            }
            if (giftItemList[index])
            {
                // A slot with no sprite name is deactivated rather than shown blank, and
                // MakePixelPerfect resizes each filled slot to its sprite.
                if (itemName == string.Empty)
                {
                    giftItemList[index].gameObject.SetActive(false);
                }
                else
                {
                    giftItemList[index].spriteName = itemName;
                    giftItemList[index].MakePixelPerfect();
                }
            }

            if (index < tankGiftItemList.Count && tankGiftItemList[index])
            {
                if (itemName == string.Empty)
                {
                    tankGiftItemList[index].gameObject.SetActive(false);
                }
                else
                {
                    tankGiftItemList[index].spriteName = itemName;
                    tankGiftItemList[index].MakePixelPerfect();
                }
            }

        }

        if (giftInfoLabel && UIManager.giftBoxPushID < giftBoxTip.Length)
        {
            giftInfoLabel.text = giftBoxTip[UIManager.giftBoxPushID];
        }

        if (giftPayCast)
        {
            // The price sprite name is built from the id, so id 2 gives 02_40_03.
            giftPayCast.spriteName = "02_40_0" + (UIManager.giftBoxPushID + 1);
        }

        if (giftTankPayCast)
        {
            giftTankPayCast.spriteName = "02_40_0" + (UIManager.giftBoxPushID + 1);
        }

        if (normalGiftBoxRoot)
        {
            // Exactly one root is active for ids 0 to 4, and an id outside that range hides both.
            normalGiftBoxRoot.SetActive(UIManager.giftBoxPushID == 1 || UIManager.giftBoxPushID == 2 || UIManager.giftBoxPushID == 0);
        }

        if (tankGiftBoxRoot)
        {
            tankGiftBoxRoot.SetActive(UIManager.giftBoxPushID == 4 || UIManager.giftBoxPushID == 3);
        }
    }

    void BuyGiftBoxPush()
    {
        // Id 0 buys item 8 and id 1 buys item 7, so the ids do not map in order; any other id
        // starts no purchase.
        switch (UIManager.giftBoxPushID)
        {
            case 0:
                MMSDK.Buy(8, gameObject);
                break;

            case 1:
                MMSDK.Buy(7, gameObject);
                break;

            case 2:
                MMSDK.Buy(9, gameObject);
                break;

            case 3:
                MMSDK.Buy(10, gameObject);
                break;

            case 4:
                MMSDK.Buy(11, gameObject);
                break;
        }
    }

    void BuyChange()
    {
        // Forcing Return makes the close animation end in AnimateFinished's Return branch, which
        // restores the menu and destroys the popup.
        buttonName = "Return";
        PlayAnimate();
    }
}
