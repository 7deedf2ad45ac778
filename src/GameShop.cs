/*
 * Runs the shop screen. Start pauses the game, freezes time and spawns a preview camera and the
 * current tank model, and OnDestroy undoes all of this. The tab value selectType (0 attributes, 1
 * props) drives UpdateType, which fills labels and icons and then calls ChangeLevel for levels and
 * prices and ChangeShowInfo for the detail panel of the icon in selectIco. Purchases go through
 * PlayerManager.LessenGold: on success a tank level or a UIManager item count rises, and on
 * failure a gold warning and the add-gold screen appear. Exit buttons play tweens and lock input
 * through isClickButton, then AnimateFinished switches menus by buttonName and destroys the shop.
 * A second, list-based set of widgets (SetProp, SelectProp, BuyProp, ShowTankLock) shows a
 * four-item prop list with its own 1-based selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameShop : MonoBehaviour
{

    public UISprite tipGold; //提示不足按钮
    public GameObject showCameraPrefab;   //商店UI摄像机预制件
    private GameObject showCamera;  //商店UI摄像机
    public GameObject continueObj;   //继续游戏按钮
    public GameObject panel;   //显示坦克部分道具面板
    public UITexture showObj1; //显示坦克ICON
    public UISprite showObj2;   //显示道具图标
    public UISprite typeBack;   //种类类别背景
    public UILabel[] showInfo;  //显示对应道具信息
    public UILabel goldNum;     //显示游戏币数量

    public UITweener[] tweenTrans;   //开始时旋转动画创建
    public UILabel[] typeName;  //种类名称
    public UILabel[] currentLevel;   //当前等级
    public UILabel[] costGold;  //价格
    public UISprite[] typeSprite;    //类型道具图片
    public UISprite[] typeBackSprite;
    public UILabel[] upgrade; //升级／购买文字
    private string buttonName;  //当前选择按钮名称

    /// <summary>
    /// selectType: 0 is the attribute tab and 1 is the prop tab. UpdateType, ChangeLevel,
    /// ChangeShowInfo and UpgradeButton act only on these two values, and Start switches it to 1
    /// when the shop is opened as Shop02.
    /// </summary>
    [HideInInspector]
    public int selectType; //类型选项 0为属性，1为道具

    #region 数据
    private string[] attributeName;  //坦克属性名称
    private string[] propName;   //坦克道具名称
    private int[] propNum;    //道具购买数量
    private string[] attributeTip;  //属性提示
    private string[] propTip;   //道具提示
    private string upgradeName1;
    private string upgradeName2;

    /// <summary>
    /// Indexed by selectIco in the attribute tab. Slots 0 and 1 stay empty because ChangeShowInfo
    /// shows the tank texture for those two instead. The tank number in these strings is read when
    /// the component instance is created, so UpdateType builds the movement-speed sprite name
    /// itself.
    /// </summary>
    private string[] attributeShow = new string[]{   //坦克属性图片列表
        string.Empty,string.Empty,"UI_Shop_Attribute_Tank0"+(PlayerManager.currentTank+1)+"_MovementSpeed","UI_Shop_Attribute_FireRate","UI_Shop_Attribute_TurretSpeed","UI_Shop_Attribute_CoinMagnet"
    };
    /// <summary>
    /// Indexed by selectIco in the prop tab, so that index must stay below four here.
    /// </summary>
    private string[] propShow = new string[]{   //坦克道具图片列表
        "UI_Shop_Prop_Tank0"+(PlayerManager.currentTank+1)+"_Bomb","Button_MaxFirePower_Enable","UI_Shop_Prop_Tank0"+(PlayerManager.currentTank+1)+"_God","UI_Shop_Attribute_CoinMagnet"
    };

    //属性价格表，从1级到10级
    private int[] armorSpendMoney = new int[] { 290, 580, 1160, 2030, 3190, 4640, 6380, 8410, 10730, 13340, 0 };
    /// <summary>
    /// Each table has eleven entries indexed by the current level 0 to 10, giving the price of the
    /// next level. For example, level 3 costs 2030, and once bought, level 4 shows 3190. The
    /// trailing 0 is only displayed at level 10, because UpgradeButton refuses to upgrade from
    /// level 10.
    /// </summary>
    private int[] weaponsSpendMoney = new int[] { 290, 580, 1160, 2030, 3190, 4640, 6380, 8410, 10730, 13340, 0 };
    private int[] moveSpeedSpendMoney = new int[] { 290, 580, 1160, 2030, 3190, 4640, 6380, 8410, 10730, 13340, 0 };
    private int[] attackSpeedMoney = new int[] { 290, 580, 1160, 2030, 3190, 4640, 6380, 8410, 10730, 13340, 0 };
    private int[] turretSpeedMoney = new int[] { 290, 580, 1160, 2030, 3190, 4640, 6380, 8410, 10730, 13340, 0 };
    private int[] propsAdsorptionMoney = new int[] { 290, 580, 1160, 2030, 3190, 4640, 6380, 8410, 10730, 13340, 0 };

    //道具价格表
    private int bombMoney = 5000;
    /// <summary>
    /// Bomb, skill, god and coin magnet prices serve the prop tab in UpgradeButton and ChangeLevel.
    /// Double fire, super bomb, coin magnet and thunder god prices serve the list shop in SetProp
    /// and BuyProp.
    /// </summary>
    private int doubleFire = 8500;
    private int superBomb = 10000;
    private int thunderGod = 10000;
    private int skillMoney = 10000;
    private int doubleGoldMoney = 50000;
    private int godMoney = 20000;
    private int coinMagnetMoney = 3000;

    #endregion

    /// <summary>
    /// Set by PlayAnimate and cleared at the end of AnimateFinished. While it is true,
    /// ButtonMessage, IconBackButton and UpgradeButton return at once, so no second press lands
    /// during the exit animation.
    /// </summary>
    private bool isClickButton; //是否点击按钮状态

    #region 购买道具记录

    private int TDBombNum;   //临时保存道具数量
    private int TDSkillNum;
    private int TDDoubleGoldNum;
    private int TDResurrectionNum;
    private int TDGodNum;

    #endregion

    private UIFont currentFont;    //当前使用字体
    private float waitTime;  //商店总等待时间
    /// <summary>
    /// Set to 10 on a failed purchase and lowered by 0.1 on each TipGold call, so the warning
    /// sprite stays on for about 100 frames.
    /// </summary>
    private float tipTime;  //提示框显示时间

    void Start()
    {
        UIManager.gameState = UIManager.GameState.Pause;   //控制游戏暂停
        // Taken before the time scale is set to zero; OnDestroy subtracts it to record how long
        // the shop stayed open.
        waitTime = Time.time;  //开始计算时间
        if (showCamera == null)
        {
            showCamera = Instantiate(showCameraPrefab) as GameObject;    //创建相机
        }
        // Freezes scaled time while the shop is open, and OnDestroy sets it back to 1. Update
        // still runs every frame, which keeps the gold label and the warning countdown working.
        Time.timeScale = 0;
        InitShowTank();

        // Continue is only available when the shop was entered from tank selection; otherwise only
        // Return and CloseShop lead out.
        if (UIManager.preUiState != UIManager.UIState.SelectTank)   //当在游戏场景中进入时关闭继续按钮
        {
            NGUITools.SetActive(continueObj, false);
        }

        if (UIManager.uiState == UIManager.UIState.Shop02)  //设置选择状态
        {
            selectType = 1;
        }

        // Called once by hand so the gold label is filled before the first frame.
        Update();
        // Purchase quantities shown by SetProp for the four list props, matching what BuyProp
        // adds: 5, 3, 5 and 2.
        propNum = new int[] { 5, 3, 5, 2 };
        // The name and tip arrays must be filled before UpdateType and SetProp run below, since
        // both index into them. The English prop arrays have five entries and the Chinese ones
        // four.
        if (UIManager.currentLang == UIManager.Chinese)
        {
            currentFont = UIManager.UIManagerScript.uiFont[0];   //设置字体
            upgradeName1 = "升级";
            upgradeName2 = "购买";
            attributeName = new string[] { "炮塔升级", "护甲升级", "移动速度", "攻击速度", "瞄准速度", "道具吸附" };
            propName = new string[] { "火力加倍", "终极导弹", "道具吸取", "变身雷神" };
            attributeTip = new string[] { "提示：升级炮塔提高攻击强度", "提示：升级护甲防御减少伤害", "提示：提升坦克移动速度", "提示：提升坦克攻击速度", "提示：提升坦克锁定敌人速度", "提示：提升坦克自动吸附道具范围" };
            propTip = new string[] { "一段时间内火力加倍", "对关卡内所有敌人进行攻击", "坦克自动吸附附近道具和金币", "变身雷神持续打击敌人" };
        }
        else
        {
            currentFont = UIManager.UIManagerScript.uiFont[1];   //设置字体
            upgradeName1 = "UPG";
            upgradeName2 = "Buy";
            attributeName = new string[] { "Turret Level", "Armor Level", "Move speed", "Attack speed", "Aiming speed", "Props magnet" }; 
            propName = new string[] { "Bomb ", "Super missile", "Multiple coins", "Resurrection", "Invinciblez" };
            attributeTip = new string[] { "Tip: Upgrade Turrets increases attack power", "Tip: Upgrade Armor Defense harm reduction", "Tip: Upgrade tank movement speed", "Tip: Upgrade tank attack speed", "Tip: Enhance tank the speed of target enemy", "Tip: Upgrade props adsorption skill" };
            propTip = new string[] { "Tip: Buy enough bomb defense the enemy attack", "Tip: Bombed all enemies within the screen", "Tip: Obtained by multiple award gold", "Tip: Died after the resurrection", "Tip: Within the current level is invincible"};
        }

        //设置字体
        for (int i = 0; i < showInfo.Length; i++)
        {
            showInfo[i].font = currentFont;
        }
        for (int i = 0; i < typeName.Length; i++)
        {
            typeName[i].font = currentFont;
        }
        for (int i = 0; i < upgrade.Length; i++)
        {
            upgrade[i].font = currentFont;
        }

        // UpdateType draws the tab chosen by selectType; SetProp fills the separate list-based
        // prop shop.
        UpdateType();
        SetProp();
    }

    //不足按钮提示
    void TipGold() {

        // Called from Update every frame; it hides the warning once the countdown reaches zero or
        // below.
        if (tipTime <= 0)
        {
            tipGold.enabled = false;
        }
        else {
            tipGold.enabled = true;
            tipTime -= 0.1f;
        }
    }

    //按钮动画
    void PlayAnimate()
    {
        // Locks input until AnimateFinished runs, then plays each tween in the other direction
        // with Toggle.
        isClickButton = true;
        for (int i = 0; i < tweenTrans.Length; i++)
        {
            tweenTrans[i].Toggle();
        }
    }

    //动画到达目标时执行的方法
    void AnimateFinished()
    {
        //选择要执行的方法

        switch (buttonName)
        {
            // Return and CloseShop run the same steps. The menu to reopen depends on preUiState,
            // and when the shop came from a running level or the fail screen, the separate Shop02
            // menu object is destroyed as well before this shop destroys itself.
            case "Return":
                if (UIManager.preUiState == UIManager.UIState.SelectTank)   //当商店为坦克主菜单入口时
                {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectTank);
                }
                else if (UIManager.preUiState == UIManager.UIState.run)   //当商店是游戏时
                {
                    // Only the running-level path resumes gameState, which Start had set to Pause.
                    UIManager.gameState = UIManager.GameState.run;
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.run);
                    NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);

                }
                else if (UIManager.preUiState == UIManager.UIState.GameFail)   //从复活模式返回时
                {
                     UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GameFail);
                     NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);

                }

                NGUITools.Destroy(this.gameObject);
                break;
            case "Continue":   //继续游戏

                NGUITools.Destroy(this.gameObject);
                UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectLevel);
                break;
            case "KeyUpgrade":
                UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.KeyUpgrade);
                NGUITools.Destroy(this.gameObject);
                break;
            case "Pay":
                UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.Pay);
                NGUITools.Destroy(this.gameObject);
                break;
            case "CloseShop":
                if (UIManager.preUiState == UIManager.UIState.SelectTank)   //当商店为坦克主菜单入口时
                {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectTank);
                }
                else if (UIManager.preUiState == UIManager.UIState.run)   //当商店是游戏时
                {
                    UIManager.gameState = UIManager.GameState.run;
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.run);
                    NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);

                }
                else if (UIManager.preUiState == UIManager.UIState.GameFail)   //从复活模式返回时
                {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GameFail);
                    NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);

                }
                NGUITools.Destroy(this.gameObject);
                break;
            // Any other buttonName, including an empty one, opens the add-gold screen only while
            // payOne[1] is 0.
            default:
                if (UIManager.payOne[1] == 0)
                {
                    UIManager.UIManagerScript.ShowAddGold();
                }
                break;
        }

        // Resetting both fields reopens input for the button handlers and keeps a later call from
        // repeating this action.
        buttonName = string.Empty;
        isClickButton = false;
    }

    //销毁当前实例时清理相机和坦克
    void OnDestroy()
    {
        // Measured before timeScale is restored at the end of this method.
        NPCManager.shopTime = Time.time - waitTime;    //计算商店逗留用时
        if (showCamera != null)  //当存在相机时，销毁相机
        {
            Destroy(showCamera);
        }
        if (currentShowTank != null)  //当存在坦克时销毁
        {
            Destroy(currentShowTank);
        }
        // Unfreezes time whichever exit path destroyed this object.
        Time.timeScale = 1;
    }

    //按键消息
    void ButtonMessage(GameObject obj)
    {
        if (isClickButton)
        {
            return;
        }
        // Stored before the switch so that AnimateFinished can act on the same button after the
        // tweens. Attribute and Prop switch tabs at once, without animating.
        buttonName = obj.name;
        switch (buttonName)
        {
            case "Return":     //返回
                // A guideState of -2 blocks leaving the shop.
                if (NPCManager.guideState == -2)
                {
                    return;
                }
                // Calls the weapon, armor and attack-speed change methods on the player's weapons
                // script, but only when the shop was entered from a running level and that script
                // exists.
                if (UIManager.preUiState == UIManager.UIState.run && PlayerManager.WeaponsScript != null)
                {
                    PlayerManager.WeaponsScript.WeaponsChange();
                    PlayerManager.WeaponsScript.ArmorsChange();
                    PlayerManager.WeaponsScript.AttackSpeedChange();
                }
                // Progress is saved before the exit animation starts.
                UIManager.SaveData();
                PlayAnimate();
                break;
            case "Continue":   //继续游戏
                PlayAnimate();
                break;
            case "Attribute":  //属性按钮
                selectType = 0;
                UpdateType();
                break;
            case "Prop":       //道具按钮
                selectType = 1;
                UpdateType();
                break;
            case "Pay":
                PlayAnimate();
                break;
            case "KeyUpgrade":
                PlayAnimate();
                break;
            case "CloseShop":
                //返回

                if (NPCManager.guideState == -2)
                {
                    return;
                }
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

    //根据类型改变UI图片和显示属性
    void UpdateType()
    {

        // In the attribute tab, the buttons read the upgrade word and panel1 is shown. Slots 0 and
        // 1 get level-dependent sprites from ChangeSprite, while slots 2 to 5 get fixed ones.
        if (selectType == 0)   //当类型选定为属性时
        {

            //设置图片
            typeBack.spriteName = "Button_Shop_Attribute";
                for (int i = 0; i < upgrade.Length; i++)
                {
                    upgrade[i].text = upgradeName1;
                }
            NGUITools.SetActive(panel, false);
            NGUITools.SetActive(panel1, true);
            for (int i = 0; i < attributeName.Length; i++)
            {
                typeName[i].text = attributeName[i];
            }
            ChangeSprite();
            typeSprite[3].spriteName = "UI_Shop_Attribute_FireRate";
            typeSprite[4].spriteName = "UI_Shop_Attribute_TurretSpeed";
            typeSprite[5].spriteName = "UI_Shop_Attribute_CoinMagnet";
            // Built here from the current tank rather than taken from attributeShow.
            typeSprite[2].spriteName = "UI_Shop_Attribute_Tank0" + (PlayerManager.currentTank + 1) + "_MovementSpeed";


        }
        else if (selectType == 1)   //当属性选定为道具时
        {

            //设置图片
            typeBack.spriteName = "Button_Shop_Prop";
            for (int i = 0; i < upgrade.Length; i++)
            {
                upgrade[i].text = upgradeName2;
            }

            // Both panels are hidden in the prop tab.
            NGUITools.SetActive(panel, false);
            NGUITools.SetActive(panel1, false);
            // One typeName label is written per prop name, so typeName needs at least as many
            // entries as propName (five with English text).
            for (int i = 0; i < propName.Length; i++)
            {
                typeName[i].text = propName[i];
            }

            typeSprite[0].spriteName = "UI_Shop_Prop_Tank0" + (PlayerManager.currentTank + 1) + "_Bomb";
            typeSprite[1].spriteName = "Button_MaxFirePower_Enable";
            typeSprite[2].spriteName = "UI_Shop_Prop_Tank0" + (PlayerManager.currentTank + 1) + "_God";
            typeSprite[3].spriteName = "UI_Shop_Attribute_CoinMagnet";
        }
        // Switching tabs always reselects the first icon before levels, prices and the detail
        // panel are redrawn.
        selectIco = 0;
        ChangeLevel();
        ChangeShowInfo();
    }

    //改变等级信息
    void ChangeShowInfo()
    {
        //先设置ICOBack

        for (int i = 0; i < iconBack.Length; i++)
        {
            // Only the icon at selectIco gets the highlighted background.
            if (i == selectIco)
            {
                iconBack[i].spriteName = "Button_Shop_icon_Background02";
            }
            else
            {
                iconBack[i].spriteName = "Button_Shop_icon_Background01";
            }
        }

        if (selectType == 0)  //当为属性类型时改变显示面板信息
        {
            showInfo[0].text = attributeName[selectIco];
            showInfo[1].text = attributeTip[selectIco];
            // Icons 0 and 1 show the tank texture; the others show a sprite from attributeShow.
            if (selectIco <= 1)
            {
                showObj1.enabled = true;   //开启坦克图片
                showObj2.enabled = false;   //关闭道具图片
            }
            else
            {
                showObj1.enabled = false;   //关闭坦克图片
                showObj2.enabled = true;   //开启道具图片
                showObj2.spriteName = attributeShow[selectIco];   //显示对应道具图片
            }
        }
        else if (selectType == 1)  //当为道具类型时
        {
            // selectIco must be a valid index into propName, propTip and propShow here.
            showInfo[0].text = propName[selectIco];
            showInfo[1].text = propTip[selectIco];
            showObj1.enabled = false;   //关闭坦克图片
            showObj2.enabled = true;   //开启道具图片
            showObj2.spriteName = propShow[selectIco];   //显示对应道具图片
        }
    }

    //初始化被选择的坦克
    void InitShowTank()
    {
        // The tank model is spawned once and kept until OnDestroy. PlayerManager.currentTank must
        // index showTank.
        if (currentShowTank == null)
        {
            if (PlayerManager.currentTank != 2)
            {
                currentShowTank = Instantiate(showTank[PlayerManager.currentTank]) as GameObject;
            }
            else
            {
                currentShowTank = Instantiate(showTank[PlayerManager.currentTank]) as GameObject;
            }
        }
    }

    //改变坦克属性信息
    void ChangeLevel()
    {
        if (selectType == 0)
        {
            // Levels come from the current tank's attribute record and are shown out of 10, for
            // example "4/10".
            currentLevel[0].text = PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel.ToString() + "/10";
            currentLevel[1].text = PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel.ToString() + "/10";
            currentLevel[2].text = PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel.ToString() + "/10";
            currentLevel[3].text = PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel.ToString() + "/10";
            currentLevel[4].text = PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel.ToString() + "/10";
            currentLevel[5].text = PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel.ToString() + "/10";

            // Each price is the table entry at the current level, so a maxed level 10 shows 0.
            costGold[0].text = weaponsSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel].ToString(); //显示对应价格
            costGold[1].text = armorSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel].ToString();
            costGold[2].text = moveSpeedSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel].ToString();
            costGold[3].text = attackSpeedMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel].ToString();
            costGold[4].text = turretSpeedMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel].ToString();
            costGold[5].text = propsAdsorptionMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel].ToString();
        }
        else if (selectType == 1)
        {
            // Fixed quantities per purchase that match what UpgradeButton adds: 12 bombs, 2
            // skills, 1 god and 10 coin magnets. Slot 4 is blanked because the prop tab has no
            // fifth item.
            currentLevel[0].text = "X 12";
            currentLevel[1].text = "X 2";
            currentLevel[2].text = "X 1";
            currentLevel[3].text = "X 10";
            currentLevel[4].text = string.Empty;

            // Prices for the same four props, in slot order.
            costGold[0].text = string.Empty + bombMoney.ToString(); //显示对应价格
            costGold[1].text = string.Empty + skillMoney.ToString();
            costGold[2].text = string.Empty + godMoney.ToString();
            costGold[3].text = string.Empty + coinMagnetMoney.ToString();
        }
    }

    //更新每帧
    void Update()
    {
        // Refreshed every frame, so gold spent or added elsewhere shows at once.
        goldNum.text = PlayerManager.playerGoldNum.ToString();   //显示玩家当前金币数量
        TipGold();
    }

    //改变坦克图片
    void ChangeSprite()
    {
        // Tank index 2 always uses the first-tier turret and armor sprites.
        if (PlayerManager.currentTank == 2)
        {
            typeSprite[0].spriteName = "UI_Shop_Attribute_Tank03_FirePower01";
            typeSprite[1].spriteName = "UI_Shop_Attribute_Tank03_Armor01";
        }
        else
        {
            // The tier is level / 3 + 1 with integer division: levels 0-2 give 01, 3-5 give 02,
            // 6-8 give 03 and 9-10 give 04. For tank 0 at weapons level 7, this yields
            // UI_Shop_Attribute_Tank01_FirePower03.
            typeSprite[0].spriteName = "UI_Shop_Attribute_Tank0"+(PlayerManager.currentTank+1)+"_FirePower0" + (PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel / 3 + 1);
            typeSprite[1].spriteName = "UI_Shop_Attribute_Tank0" + (PlayerManager.currentTank + 1) + "_Armor0" + (PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel / 3 + 1);
        }
    }

    //选择按键
    void IconBackButton(GameObject obj)
    {
        if (isClickButton)
        {
            return;
        }
        // The icon object's name must be a plain integer, since int.Parse throws on anything else.
        // Only the highlight and the detail panel change here.
        selectIco = int.Parse(obj.name);   //得到选择ICO号
        ChangeShowInfo();
    }

    //购买到充值后
    void BuyChange()
    {
        // Redraws after a top-up; UpdateType also resets selectIco to 0.
        ChangeLevel();
        ChangeSprite();
        UpdateType();
    }

    //升级购买按钮
    void UpgradeButton(GameObject obj)
    {
        if (isClickButton)
        {
            return;
        }
        // In the attribute tab, buttons 1 to 6 map to weapons, armor, move speed, attack speed,
        // turret speed and props magnet levels, matching label slots 0 to 5. In the prop tab,
        // buttons 1 to 4 buy bombs, skills, god and coin magnets, and buttons 5 and 6 return
        // without doing anything.
        switch (obj.name)
        {
            case "UpgradeButton1":   //升级按钮1
                if (selectType == 0)   //当类型为属性时
                {
                    // At level 10 the method returns before ChangeShowInfo, leaving selectIco and
                    // the display unchanged.
                    if (PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel >= 10)   //当已经达到满级时，取消操作
                    {
                        return;
                    }
                    // The price is read at the current level before the increment; from level 0
                    // this charges 290 and moves to level 1.
                    if (PlayerManager.LessenGold(weaponsSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel]))  //当玩家游戏币足够时，游戏币扣除
                    {
                        PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel++;
                    }
                    else
                    {   //当金币不足时
                        // Starts the gold warning of about 100 frames and opens the add-gold
                        // screen; no level changes.
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                    // Refreshes the level text and prices, and the sprite in case the level
                    // crossed a tier boundary at 3, 6 or 9.
                    ChangeLevel();
                    ChangeSprite();
                }
                else if (selectType == 1)
                {
                    if (PlayerManager.LessenGold(bombMoney))   //当玩家游戏币足够时，游戏币扣除
                    {
                        UIManager.BombNum+=12;
                    }
                    else   //当金币不足时
                    {
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                }
                // Each branch points selectIco at its own slot, so the final ChangeShowInfo
                // highlights the button just used.
                selectIco = 0;

                break;
            case "UpgradeButton2":    //升级按钮2

                if (selectType == 0)  //当类型为属性时
                {
                    if (PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel >= 10)   //当已经达到满级时，取消操作
                    {
                        return;
                    }
                    if (PlayerManager.LessenGold(armorSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel]))  //当玩家游戏币足够时，游戏币扣除
                    {
                        PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel++;
                    }
                    else
                    {   //当金币不足时
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                    ChangeLevel();
                    ChangeSprite();
                }
                else if (selectType == 1)   //当类型为道具时
                {
                    if (PlayerManager.LessenGold(skillMoney))   //当玩家游戏币足够时，游戏币扣除
                    {
                        UIManager.SkillNum+=2;
                    }
                    else   //当金币不足时
                    {
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                }
                selectIco = 1;

                break;
            case "UpgradeButton3":   //升级按钮3

                if (selectType == 0)  //当类型为属性时
                {
                    if (PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel >= 10)   //当已经达到满级时，取消操作
                    {
                        return;
                    }
                    if (PlayerManager.LessenGold(moveSpeedSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel]))  //当玩家游戏币足够时，游戏币扣除
                    {
                        PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel++;
                    }
                    else
                    {   //当金币不足时
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                    ChangeLevel();
                    ChangeSprite();
                }
                else if (selectType == 1)   //当类型为道具时
                {
                    if (PlayerManager.LessenGold(godMoney))   //当玩家游戏币足够时，游戏币扣除
                    {
                        UIManager.GodNum++;
                    }
                    else   //当金币不足时
                    {
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                }
                selectIco = 2;

                break;
            case "UpgradeButton4":  //升级按钮4

                if (selectType == 0)   //当类型为属性时
                {
                    if (PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel >= 10)   //当已经达到满级时，取消操作
                    {
                        return;
                    }
                    if (PlayerManager.LessenGold(attackSpeedMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel]))  //当玩家游戏币足够时，游戏币扣除
                    {
                        PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel++;
                    }
                    else
                    {   //当金币不足时
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                    ChangeLevel();
                    ChangeSprite();
                }
                else if (selectType == 1)   //当类型为道具时
                {
                    if (PlayerManager.LessenGold(coinMagnetMoney))   //当玩家游戏币足够时，游戏币扣除
                    {
                        UIManager.CoinMagnetNum+=10;
                    }
                    else   //当金币不足时
                    {
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                }
                selectIco = 3;

                break;
            case "UpgradeButton5":  //升级按钮5

                if (selectType == 0)   //当类型为属性时
                {
                    if (PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel >= 10)   //当已经达到满级时，取消操作
                    {
                        return;
                    }
                    if (PlayerManager.LessenGold(turretSpeedMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel]))  //当玩家游戏币足够时，游戏币扣除
                    {
                        PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel++;
                    }
                    else
                    {   //当金币不足时
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                    ChangeLevel();
                    ChangeSprite();
                }
                else if (selectType == 1)   //当类型为道具时
                {
                    return;   //没有第五个道具
                }
                selectIco = 4;

                break;
            case "UpgradeButton6":  //升级按钮6

                if (selectType == 0)  //当类型为属性时
                {
                    if (PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel >= 10)   //当已经达到满级时，取消操作
                    {
                        return;
                    }
                    if (PlayerManager.LessenGold(propsAdsorptionMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel]))  //当玩家游戏币足够时，游戏币扣除
                    {
                        PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel++;
                    }
                    else
                    {   //当金币不足时
                        tipTime = 10;
                        UIManager.UIManagerScript.ShowAddGold();
                    }
                    ChangeLevel();
                    ChangeSprite();
                }
                else if (selectType == 1)   //当类型为道具时
                {
                    return;   //没有第六个道具
                }
                selectIco = 5;

                break;
        }

        // Reached after every purchase attempt, successful or not, except for the early returns.
        ChangeShowInfo();
    }

    /// <summary>
    /// Widgets for the list-based tank and prop shop, filled by ShowSelectTank, ShowTankLock,
    /// SetProp and SetSelectPropHighLight. Each of their loops is bounded by the list's own count.
    /// </summary>
    public List<GameObject> selectTankList = new List<GameObject>();  //选择坦克名称提示图片
    public List<GameObject> lockTankList = new List<GameObject>();         //锁定选项图片

    public List<UILabel> unlockTankPayList = new List<UILabel>();       //解锁价格
    public List<UILabel> tankNameList = new List<UILabel>();            //坦克名称

    public List<UISprite> propSpriteList = new List<UISprite>();        //道具图片
    public List<UILabel> propNameLabelList = new List<UILabel>();       //道具名称
    public List<UILabel> propCastLabelList = new List<UILabel>();       //道具开销
    public List<UISprite> propCastSpriteList = new List<UISprite>();     //道具开销类型图片
    public List<UILabel> propBuyCountLabelList = new List<UILabel>();   //道具开销数量

    /// <summary>
    /// 1-based: a value of n highlights propHighRectList[n - 1] and picks the n-th name and tip.
    /// BuyProp handles 1 to 4.
    /// </summary>
    private int selectProp = 1;                                         //选择要购买的道具  
    public UILabel goldLabel;                                           //显示金币
    public UILabel propInfoLabel;                                       //道具详情
    public UILabel propInfoNameLabel;                                   //道具名称
    public List<GameObject> propHighRectList = new List<GameObject>();  //道具选择高亮框

    /// <summary>
    /// Index of the highlighted icon in the tab shop. UpdateType sets it to 0, IconBackButton sets
    /// it from the icon name, and UpgradeButton sets it to the button's slot.
    /// </summary>
    private int selectIco;   //当前选择ICO

    public GameObject panel1; //增加坦克显示
    public GameObject[] showTank; //坦克显示
    private GameObject currentShowTank; //当前坦克
    public UISprite[] iconBack; //内UI ICO背景
    public GameObject unlockButton;//解锁按钮
    public GameObject upgradeButton;//升级按钮

    void ShowSelectTank()
    {
        // Only the entry at the current tank index is active.
        for (int i = 0; i < selectTankList.Count; i++)
        {
            if (i == PlayerManager.currentTank)
            {
                selectTankList[i].SetActive(true);
            }
            else
            {
                selectTankList[i].SetActive(false);
            }
        }
    }

    void ShowTankLock()
    {
        for (int i = 0; i < lockTankList.Count; i++)
        {
            // UIManager.tank[i] == 1 marks tank i as unlocked; entries past the end of that array
            // stay locked.
            if (i < UIManager.tank.Length && UIManager.tank[i] == 1)
            {
                lockTankList[i].SetActive(false);
            }
            else
            {
                lockTankList[i].SetActive(true);
            }
        }

        for (int i = 0; i < unlockTankPayList.Count; i++)
        {
            // Prices come from Global.unlockTankPay with the yuan sign appended; extra labels are
            // cleared.
            if (i < Global.unlockTankPay.Length)
            {
                unlockTankPayList[i].text = Global.unlockTankPay[i] + "元";
            }
            else
            {
                unlockTankPayList[i].text = string.Empty;
            }
        }

        for (int i = 0; i < tankNameList.Count; i++)
        {
            // Null labels are skipped, and labels at indices beyond 2 keep their text.
            if (tankNameList[i])
            {
                switch (i)
                {
                    case 0:
                        tankNameList[i].text = "天启";
                        break;
                    case 1:
                        tankNameList[i].text = "雷神";
                        break;
                    case 2:
                        tankNameList[i].text = "赤色风暴";
                        break;
                }
            }
        }

        // When both buttons exist, exactly one of them is shown, depending on whether the current
        // tank is unlocked.
        if (unlockButton)
        {
            unlockButton.SetActive(UIManager.tank[PlayerManager.currentTank] != 1);
        }

        if (upgradeButton)
        {
            upgradeButton.SetActive(UIManager.tank[PlayerManager.currentTank] == 1);
        }

        RefrushGold();
    }

    void RefrushGold()
    {
        // goldLabel only changes on these explicit calls, unlike goldNum, which Update refreshes
        // every frame.
        if (goldLabel)
        {
            goldLabel.text = PlayerManager.playerGoldNum.ToString();
        }
    }

    void SetProp()
    {
        // Five slots are visited, but prices are set only for slots 0 to 3, in the order double
        // fire, super bomb, coin magnet, thunder god. A fifth name appears only if both the label
        // list and propName have one.
        for (int i = 0; i < 5; i++)
        {
            if (i < propNameLabelList.Count && i < propName.Length)
            {
                propNameLabelList[i].text = propName[i];
            }
            if (i < propCastLabelList.Count)
            {
                if (i == 0)
                {
                    propCastLabelList[i].text = doubleFire.ToString();
                }
                else if (i == 1)
                {
                    propCastLabelList[i].text = superBomb.ToString();
                }
                else if (i == 2)
                {
                    propCastLabelList[i].text = coinMagnetMoney.ToString();
                }
                else if (i == 3)
                {
                    propCastLabelList[i].text = thunderGod.ToString();
                }
            }
            // Shows the per-purchase count from propNum, for example X5 for the first slot.
            if (i < propBuyCountLabelList.Count && i < propNum.Length)
            {
                propBuyCountLabelList[i].text = "X" + propNum[i].ToString();
            }
        }

        SetSelectPropHighLight();
        RefrushGold();
    }

    void SelectProp(GameObject obj)
    {
        // Takes the last two characters of the object name, so a name like Prop03 selects 3. The
        // name must be at least two characters long, and text that fails to parse leaves index at
        // 0.
        string indexStr = obj.name.Substring(obj.name.Length - 2);
        int index = 0;
        int.TryParse(indexStr, out index);
        selectProp = index;
        SetSelectPropHighLight();
    }

    void SetSelectPropHighLight()
    {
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

        // The tip and name update only when the label exists and selectProp - 1 is below the array
        // length.
        if (propInfoLabel && selectProp - 1 < propTip.Length)
        {
            propInfoLabel.text = propTip[selectProp - 1];
        }

        if(propInfoNameLabel && selectProp - 1 < propName.Length)
        {
            propInfoNameLabel.text = propName[selectProp - 1];
        }
    }

    void BuyProp()
    {
        // Each case charges its price and adds the count shown by SetProp: 5 double fire, 3 super
        // bombs, 5 coin magnets or 2 thunder god. On failure it starts the gold warning and opens
        // the add-gold screen.
        switch (selectProp)
        {
            case 1:
                if (PlayerManager.LessenGold(doubleFire))   //当玩家游戏币足够时，游戏币扣除
                {
                    UIManager.doubleFireNum+=5;
                }
                else   //当金币不足时
                {
                    tipTime = 10;
                    UIManager.UIManagerScript.ShowAddGold();
                }
                break;
            case 2:
                if (PlayerManager.LessenGold(superBomb))   //当玩家游戏币足够时，游戏币扣除
                {
                    UIManager.superBombNum+=3;
                }
                else   //当金币不足时
                {
                    tipTime = 10;
                    UIManager.UIManagerScript.ShowAddGold();
                }
                break;
            case 3:
                if (PlayerManager.LessenGold(coinMagnetMoney))   //当玩家游戏币足够时，游戏币扣除
                {
                    UIManager.CoinMagnetNum+=5;
                }
                else   //当金币不足时
                {
                    tipTime = 10;
                    UIManager.UIManagerScript.ShowAddGold();
                }
                break;
            case 4:
                if (PlayerManager.LessenGold(thunderGod))   //当玩家游戏币足够时，游戏币扣除
                {
                    UIManager.thunderGodNum+=2;
                }
                else   //当金币不足时
                {
                    tipTime = 10;
                    UIManager.UIManagerScript.ShowAddGold();
                }
                break;
        }
        // The gold label refreshes after every attempt, including a failed one or an unknown
        // selectProp.
        RefrushGold();
    }
}
