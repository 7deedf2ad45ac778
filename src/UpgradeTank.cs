/*
 * Tank upgrade screen for three tanks, indices 0 to 2. Start selects the player's current tank,
 * and RefrushUI redraws the whole screen: gold, attribute names and icons, levels, costs and bars,
 * the spawned preview models, and the lock and arrow state. UpgrageLevel pays gold from the cost
 * tables to raise one attribute by a level, up to 10. UpgrageLevelMax records the chosen attribute
 * in UIManager.onceUpgradeMaxType and passes product 12 to MMSDK.Buy. Return and Pay play the
 * tweens, and AnimateFinished then opens the next menu and destroys this one.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 坦克升级界面
/// </summary>
public class UpgradeTank : MonoBehaviour {
    //tween动画面板
    public UITweener[] tweenTrans;
    //判断是否已经点击按钮
    private bool isClickButton;
    //保存按钮名称
    private string buttonName;
    //金币数量
    public UILabel goldCoinLabel;
    //升级的坦克
    private int selectUpgradeTank;
    //选择的栏数
    private int selectType;
    //广告提示
    private float tipTime;
    //保存升级的键
    private int selectIco;

    #region 升级坦克的消耗
    //升级护甲
    private int[] armorSpendMoney = { 1160, 2320, 4640, 8120, 12760, 18560, 25520, 33640, 42920, 53360, 0 };
    //升级武器
    private int[] weaponsSpendMoney = { 1160, 2320, 4640, 8120, 12760, 18560, 25520, 33640, 42920, 53360, 0 };
    //移动速度
    private int[] moveSpeedSpendMoney = { 1160, 2320, 4640, 8120, 12760, 18560, 25520, 33640, 42920, 53360, 0 };
    //攻击速度
    private int[] attackSpeedMoney = { 1160, 2320, 4640, 8120, 12760, 18560, 25520, 33640, 42920, 53360, 0 };
    //炮塔速度
    private int[] turretSpeedMoney = { 1160, 2320, 4640, 8120, 12760, 18560, 25520, 33640, 42920, 53360, 0 };
    //道具吸引半径
    private int[] propsAdsorptionMoney = { 1160, 2320, 4640, 8120, 12760, 18560, 25520, 33640, 42920, 53360, 0 };
    #endregion

    //坦克UI的图片
    public UISprite[] typeSprite;
    //坦克现在的等级
    public UILabel[] currentLevel;
    //坦克属性进度条
    public UISprite[] typeBarSprite;
    //坦克升级的消耗
    public UILabel[] costGold;
    //属性名称描述
    public UILabel[] typeName;
    //展示坦克资源
    public GameObject[] showTankPrefab;
    //坦克名称
    public UILabel tankName;
    //升级界面解锁坦克的金额
    public UILabel unlockCastLabel;
    //锁住坦克显示的图标
    public GameObject unlockSign;
    //解锁按钮的父物体
    public GameObject unlockButton;
    //左边按钮
    public GameObject leftButton;
    //右边按钮
    public GameObject rightButton;
    //属性描述
    private string[] attributeName = { "炮塔升级", "护甲升级", "移动速度", "攻击速度", "瞄准速度" };
    //展示的坦克列表
    private List<GameObject> showTankList = new List<GameObject>();
    //展示的坦克材质球列表
    public List<GameObject> renderTextureList = new List<GameObject>();

    // Use this for initialization
    void Start() {
        //获得当前在使用的坦克
        selectUpgradeTank = PlayerManager.currentTank;
        // selectUpgradeTank must be set before RefrushUI runs, because RefrushUI indexes
        // UIManager.tank, playerAttribute and the sprite names with it.
        RefrushUI();
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// 播放动画
    /// </summary>
    void PlayAnimate() {
        // This flag blocks ButtonMessage and UpgrageLevel until AnimateFinished clears it;
        // UpgrageLevelMax does not check it.
        isClickButton = true;
        for (int i = 0; i < tweenTrans.Length; i++) {
            tweenTrans[i].Toggle();
        }
    }

    /// <summary>
    /// 动画播放完成回调
    /// </summary>
    public void AnimateFinished() {
        // Pay opens the Pay menu. Return goes back to the menu named by UIManager.preUiState; for
        // the run and GameFail states it also destroys the Shop02 menu, and for run it resumes the
        // game state. In every Return case this panel is destroyed, even when preUiState matches
        // none of the three.
        switch (buttonName) {
            case "Pay":
                UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.Pay);
                NGUITools.Destroy(gameObject);
                break;
            case "Return":
                if (UIManager.preUiState == UIManager.UIState.SelectTank) {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectTank);
                } else if (UIManager.preUiState == UIManager.UIState.run) {
                    UIManager.gameState = UIManager.GameState.run;
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.run);
                    NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);
                } else if (UIManager.preUiState == UIManager.UIState.GameFail) {
                    UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GameFail);
                    NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);
                }
                NGUITools.Destroy(gameObject);
                break;
        }
        // Resetting the name and the flag lets the next button press through.
        buttonName = string.Empty;
        isClickButton = false;
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    /// <param name="obj"></param>
    void ButtonMessage(GameObject obj) {
        //如果已经点击过按钮就终止交互
        if (isClickButton) {
            return;
        }
        buttonName = obj.name;
        switch (buttonName) {
            case "Return":
                #region 新手引导流程
                // While NPCManager.guideState is -2, Return does nothing: buttonName is already
                // set to "Return", but no animation starts.
                if (NPCManager.guideState == -2) {
                    return;
                }
                #endregion
                // When returning into a running game, the current weapons script's WeaponsChange,
                // ArmorsChange and AttackSpeedChange are called before the data is saved and the
                // panel animates out.
                if (UIManager.preUiState == UIManager.UIState.run && PlayerManager.WeaponsScript != null) {
                    PlayerManager.WeaponsScript.WeaponsChange();
                    PlayerManager.WeaponsScript.ArmorsChange();
                    PlayerManager.WeaponsScript.AttackSpeedChange();
                }
                UIManager.SaveData();
                PlayAnimate();
                break;
            case "Pay":
                PlayAnimate();
                break;
            case "ButtonLeft":
                // Paging is clamped to 0..2, and a press at either end still redraws the UI.
                if (selectUpgradeTank > 0) {
                    selectUpgradeTank--;
                }
                RefrushUI();
                break;
            case "ButtonRight":
                if (selectUpgradeTank < 2) {
                    selectUpgradeTank++;
                }
                RefrushUI();
                break;
            case "Unlock":
                // Unlocking tank 1 uses product index 4 and tank 2 uses index 5; tank 0 has no
                // unlock case.
                if (selectUpgradeTank == 1) {
                    MMSDK.Buy(4, gameObject);
                } else if (selectUpgradeTank == 2) {
                    MMSDK.Buy(5, gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// 按键升级
    /// </summary>
    /// <param name="obj"></param>
    private void UpgrageLevel(GameObject obj) {
        if (isClickButton) {
            return;
        }
        // Each case follows the same steps. A locked tank is refused with a toast, a level of 10
        // stops the upgrade, and otherwise the cost for the current level is charged. LessenGold's
        // result decides between raising the level and opening the GoldPush menu, and in both
        // cases levels, icons and gold are redrawn. selectIco records the pressed button unless an
        // early return fired.
        switch (obj.name) {
            case "UpgradeButton1":
                if (selectType == 0) {
                    if (UIManager.tank[selectUpgradeTank] == 0) {
                        MMSDK.SendToast("请先解锁坦克");
                        return;
                    }
                    if (PlayerManager.playerAttribute[selectUpgradeTank].weaponsLevel >= 10) {
                        return;
                    }
                    // The cost is looked up by the level before it is raised. For example, a
                    // weapons level of 3 costs weaponsSpendMoney[3] = 8120, and the level then
                    // becomes 4.
                    if (PlayerManager.LessenGold(weaponsSpendMoney[PlayerManager.playerAttribute[selectUpgradeTank].weaponsLevel])) {
                        //消耗金币提示升级成功
                        PlayerManager.playerAttribute[selectUpgradeTank].weaponsLevel++;
                    } else {
                        //提示金币不足
                        tipTime = 10f;
                        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
                    }
                    // 等级设定
                    ChangeLevel();
                    //改变图片
                    ChangeSprite();
                    //刷新金币
                    RefrushGold();
                }
                selectIco = 0;
                break;
            case "UpgradeButton2":
                if (selectType == 0) {
                    if (UIManager.tank[selectUpgradeTank] == 0) {
                        MMSDK.SendToast("请先解锁坦克");
                        return;
                    }
                    if (PlayerManager.playerAttribute[selectUpgradeTank].ArmorLevel >= 10) {
                        return;
                    }
                    if (PlayerManager.LessenGold(armorSpendMoney[PlayerManager.playerAttribute[selectUpgradeTank].ArmorLevel])) {
                        //消耗金币提示升级成功
                        PlayerManager.playerAttribute[selectUpgradeTank].ArmorLevel++;
                    } else {
                        //提示金币不足
                        tipTime = 10f;
                        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
                    }
                    // 等级设定
                    ChangeLevel();
                    //改变图片
                    ChangeSprite();
                    //刷新金币
                    RefrushGold();
                }
                selectIco = 1;
                break;
            case "UpgradeButton3":
                if (selectType == 0) {
                    if (UIManager.tank[selectUpgradeTank] == 0) {
                        MMSDK.SendToast("请先解锁坦克");
                        return;
                    }
                    if (PlayerManager.playerAttribute[selectUpgradeTank].moveSpeedLevel >= 10) {
                        return;
                    }
                    if (PlayerManager.LessenGold(moveSpeedSpendMoney[PlayerManager.playerAttribute[selectUpgradeTank].moveSpeedLevel])) {
                        //消耗金币提示升级成功
                        PlayerManager.playerAttribute[selectUpgradeTank].moveSpeedLevel++;
                    } else {
                        //提示金币不足
                        tipTime = 10f;
                        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
                    }
                    // 等级设定
                    ChangeLevel();
                    //改变图片
                    ChangeSprite();
                    //刷新金币
                    RefrushGold();
                }
                selectIco = 2;
                break;
            case "UpgradeButton4":
                if (selectType == 0) {
                    if (UIManager.tank[selectUpgradeTank] == 0) {
                        MMSDK.SendToast("请先解锁坦克");
                        return;
                    }
                    if (PlayerManager.playerAttribute[selectUpgradeTank].attackSpeedLevel >= 10) {
                        return;
                    }
                    if (PlayerManager.LessenGold(attackSpeedMoney[PlayerManager.playerAttribute[selectUpgradeTank].attackSpeedLevel])) {
                        //消耗金币提示升级成功
                        PlayerManager.playerAttribute[selectUpgradeTank].attackSpeedLevel++;
                    } else {
                        //提示金币不足
                        tipTime = 10f;
                        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
                    }
                    // 等级设定
                    ChangeLevel();
                    //改变图片
                    ChangeSprite();
                    //刷新金币
                    RefrushGold();
                }
                selectIco = 3;
                break;
            case "UpgradeButton5":
                if (selectType == 0) {
                    if (UIManager.tank[selectUpgradeTank] == 0) {
                        MMSDK.SendToast("请先解锁坦克");
                        return;
                    }
                    if (PlayerManager.playerAttribute[selectUpgradeTank].turretSpeedLevel >= 10) {
                        return;
                    }
                    if (PlayerManager.LessenGold(turretSpeedMoney[PlayerManager.playerAttribute[selectUpgradeTank].turretSpeedLevel])) {
                        //消耗金币提示升级成功
                        PlayerManager.playerAttribute[selectUpgradeTank].turretSpeedLevel++;
                    } else {
                        //提示金币不足
                        tipTime = 10f;
                        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
                    }
                    // 等级设定
                    ChangeLevel();
                    //改变图片
                    ChangeSprite();
                    //刷新金币
                    RefrushGold();
                }
                selectIco = 4;
                break;
            // propsAdsorptionLevel is not one of the five levels that ChangeLevel draws.
            case "UpgradeButton6":
                if (selectType == 0) {
                    if (UIManager.tank[selectUpgradeTank] == 0) {
                        MMSDK.SendToast("请先解锁坦克");
                        return;
                    }
                    if (PlayerManager.playerAttribute[selectUpgradeTank].propsAdsorptionLevel >= 10) {
                        return;
                    }
                    if (PlayerManager.LessenGold(propsAdsorptionMoney[PlayerManager.playerAttribute[selectUpgradeTank].propsAdsorptionLevel])) {
                        //消耗金币提示升级成功
                        PlayerManager.playerAttribute[selectUpgradeTank].propsAdsorptionLevel++;
                    } else {
                        //提示金币不足
                        tipTime = 10f;
                        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
                    }
                    // 等级设定
                    ChangeLevel();
                    //改变图片
                    ChangeSprite();
                    //刷新金币
                    RefrushGold();
                }
                selectIco = 5;
                break;
        }
    }

    /// <summary>
    /// 按键升级满
    /// </summary>
    /// <param name="obj"></param>
    private void UpgrageLevelMax(GameObject obj) {
        // The attribute number comes from the last character of the button name, so a name ending
        // in "3" selects case 3. A non-digit leaves numInt at 0, which matches no case.
        string numChar = obj.name.Substring(obj.name.Length - 1);
        int numInt = 0;
        int.TryParse(numChar, out numInt);
        // A request is refused while onceUpgradeMaxType is above 0. Each case below sets it to its
        // attribute number before calling Buy.
        if (UIManager.onceUpgradeMaxType > 0) {
            MMSDK.SendToast("正在执行请稍候");
            return;
        }
        switch (numInt) {
            case 1:
                if (UIManager.tank[selectUpgradeTank] == 0) {
                    MMSDK.SendToast("请先解锁坦克");
                    return;
                }
                // Buy is requested only for an attribute below level 10; at the cap, nothing
                // happens and no toast is shown.
                if (PlayerManager.playerAttribute[selectUpgradeTank].weaponsLevel < 10) {
                    UIManager.onceUpgradeMaxType = 1;
                    MMSDK.Buy(12, gameObject);
                }
                break;
            case 2:
                if (UIManager.tank[selectUpgradeTank] == 0) {
                    MMSDK.SendToast("请先解锁坦克");
                    return;
                }
                if (PlayerManager.playerAttribute[selectUpgradeTank].ArmorLevel < 10) {
                    UIManager.onceUpgradeMaxType = 2;
                    MMSDK.Buy(12, gameObject);
                }
                break;
            case 3:
                if (UIManager.tank[selectUpgradeTank] == 0) {
                    MMSDK.SendToast("请先解锁坦克");
                    return;
                }
                if (PlayerManager.playerAttribute[selectUpgradeTank].moveSpeedLevel < 10) {
                    UIManager.onceUpgradeMaxType = 3;
                    MMSDK.Buy(12, gameObject);
                }
                break;
            case 4:
                if (UIManager.tank[selectUpgradeTank] == 0) {
                    MMSDK.SendToast("请先解锁坦克");
                    return;
                }
                if (PlayerManager.playerAttribute[selectUpgradeTank].attackSpeedLevel < 10) {
                    UIManager.onceUpgradeMaxType = 4;
                    MMSDK.Buy(12, gameObject);
                }
                break;
            case 5:
                if (UIManager.tank[selectUpgradeTank] == 0) {
                    MMSDK.SendToast("请先解锁坦克");
                    return;
                }
                if (PlayerManager.playerAttribute[selectUpgradeTank].turretSpeedLevel < 10) {
                    UIManager.onceUpgradeMaxType = 5;
                    MMSDK.Buy(12, gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    private void RefrushUI() {
        // Only a tank whose flag is 1 becomes PlayerManager.currentTank, so browsing a tank with
        // flag 0 keeps the previous tank in use.
        if (UIManager.tank[selectUpgradeTank] == 1) {
            PlayerManager.currentTank = selectUpgradeTank;
        }
        //刷新金币
        RefrushGold();
        // selectType is never assigned in this class, so it keeps its default value of 0 and this
        // branch runs.
        if (selectType == 0) {
            //赋值属性名称
            for (int i = 0; i < attributeName.Length; i++) {
                typeName[i].text = attributeName[i];
            }
            //改变图片
            ChangeSprite();
            typeSprite[3].spriteName = "UI_Shop_Attribute_FireRate";
            typeSprite[4].spriteName = "UI_Shop_Attribute_TurretSpeed";
            // The movement-speed icon name is built from the tank number; for example, index 1
            // gives "UI_Shop_Attribute_Tank02_MovementSpeed".
            typeSprite[2].spriteName = "UI_Shop_Attribute_Tank0" + (selectUpgradeTank + 1) + "_MovementSpeed";
        }
        ChangeLevel();
        //初始化展示坦克
        InitShowTank();
        //激活坦克展示的坦克模型
        ShowUpgradeTank();
    }

    /// <summary>
    /// 刷新金币
    /// </summary>
    public void RefrushGold() {
        if (goldCoinLabel) {
            goldCoinLabel.text = PlayerManager.playerGoldNum.ToString();
        }
    }

    /// <summary>
    /// 改变等级
    /// </summary>
    private void ChangeLevel() {
        if (selectType == 0) {
            // Levels run from 0 to 10 and are shown as "n/10".
            currentLevel[0].text = PlayerManager.playerAttribute[selectUpgradeTank].weaponsLevel + "/10";
            currentLevel[1].text = PlayerManager.playerAttribute[selectUpgradeTank].ArmorLevel + "/10";
            currentLevel[2].text = PlayerManager.playerAttribute[selectUpgradeTank].moveSpeedLevel + "/10";
            currentLevel[3].text = PlayerManager.playerAttribute[selectUpgradeTank].attackSpeedLevel + "/10";
            currentLevel[4].text = PlayerManager.playerAttribute[selectUpgradeTank].turretSpeedLevel + "/10";

            // Each cost array has 11 entries, one for each level from 0 to 10, and entry 10 is 0.
            // A maxed attribute therefore shows a cost of 0 and stays inside the array. Costs rise
            // from 1160 at level 0 to 53360 at level 9.
            costGold[0].text = "金币消耗：" + weaponsSpendMoney[PlayerManager.playerAttribute[selectUpgradeTank].weaponsLevel].ToString();
            costGold[1].text = "金币消耗：" + armorSpendMoney[PlayerManager.playerAttribute[selectUpgradeTank].ArmorLevel].ToString();
            costGold[2].text = "金币消耗：" + moveSpeedSpendMoney[PlayerManager.playerAttribute[selectUpgradeTank].moveSpeedLevel].ToString();
            costGold[3].text = "金币消耗：" + attackSpeedMoney[PlayerManager.playerAttribute[selectUpgradeTank].attackSpeedLevel].ToString();
            costGold[4].text = "金币消耗：" + turretSpeedMoney[PlayerManager.playerAttribute[selectUpgradeTank].turretSpeedLevel].ToString();

            // Each level fills a tenth of the bar: level 7 gives 0.7, and level 10 gives a full
            // bar.
            typeBarSprite[0].fillAmount = PlayerManager.playerAttribute[selectUpgradeTank].weaponsLevel * 0.1f;
            typeBarSprite[1].fillAmount = PlayerManager.playerAttribute[selectUpgradeTank].ArmorLevel * 0.1f;
            typeBarSprite[2].fillAmount = PlayerManager.playerAttribute[selectUpgradeTank].moveSpeedLevel * 0.1f;
            typeBarSprite[3].fillAmount = PlayerManager.playerAttribute[selectUpgradeTank].attackSpeedLevel * 0.1f;
            typeBarSprite[4].fillAmount = PlayerManager.playerAttribute[selectUpgradeTank].turretSpeedLevel * 0.1f;
        }
    }

    /// <summary>
    /// 改变坦克属性图标
    /// </summary>
    private void ChangeSprite() {
        // Tank 2 uses fixed firepower and armor icons. Tanks 0 and 1 choose icon 01 to 04 from
        // level / 3 + 1 with integer division: levels 0-2 give 01, 3-5 give 02, 6-8 give 03, and
        // 9-10 give 04.
        if (selectUpgradeTank == 2) {
            typeSprite[0].spriteName = "UI_Shop_Attribute_Tank03_FirePower01";
            typeSprite[1].spriteName = "UI_Shop_Attribute_Tank03_Armor01";
        } else {
            typeSprite[0].spriteName = "UI_Shop_Attribute_Tank0" + (selectUpgradeTank + 1) + "_FirePower0" + (PlayerManager.playerAttribute[selectUpgradeTank].weaponsLevel / 3 + 1);
            typeSprite[1].spriteName = "UI_Shop_Attribute_Tank0" + (selectUpgradeTank + 1) + "_Armor0" + (PlayerManager.playerAttribute[selectUpgradeTank].ArmorLevel / 3 + 1);
        }
    }

    /// <summary>
    /// 初始化展示坦克
    /// </summary>
    private void InitShowTank() {
        // Once the list holds more than one preview, later calls return here, so redraws spawn no
        // new copies. With zero or one entry, any listed preview is destroyed, and each prefab is
        // instantiated and appended.
        if (showTankList.Count > 1) {
            return;
        }
        //销毁之前创建的坦克
        for (int i = 0; i < showTankList.Count; i++) {
            if (showTankList[i]) {
                Destroy(showTankList[i]);
            }
        }
        //批量创建坦克
        for (int i = 0; i < showTankPrefab.Length; i++) {
            GameObject tank = Instantiate(showTankPrefab[i]) as GameObject;
            showTankList.Add(tank);
        }
    }

    /// <summary>
    /// 激活坦克展示的坦克模型
    /// </summary>
    private void ShowUpgradeTank() {
        //激活坦克模型
        for (int i = 0; i < renderTextureList.Count; i++) {
            // Only the render-texture object at the selected index is active; all the others are
            // switched off.
            if (i == selectUpgradeTank) {
                renderTextureList[i].SetActive(true);
            } else {
                renderTextureList[i].SetActive(false);
            }
        }
        //改名字
        if (selectUpgradeTank == 0) {
            // The name is chosen by index 0, 1 or 2; any other index leaves the label unchanged.
            tankName.text = "天启";
        } else if (selectUpgradeTank == 1) {
            tankName.text = "雷神";
        } else if (selectUpgradeTank == 2) {
            tankName.text = "赤色风暴";
        }
        //显示金额
        if (UIManager.tank[selectUpgradeTank] == 0) {
            unlockCastLabel.text = Global.unlockTankPay[selectUpgradeTank] + "元";
        } else {
            unlockCastLabel.text = string.Empty;
        }
        //激活解锁状态
        if (unlockSign) {
            unlockSign.SetActive(UIManager.tank[selectUpgradeTank] == 0);
        }
        if (unlockButton) {
            unlockButton.SetActive(UIManager.tank[selectUpgradeTank] == 0);
        }
        // Each arrow is greyed to half brightness at its end of the 0..2 range, which matches the
        // clamping in ButtonMessage.
        if (leftButton && leftButton.GetComponent<UISprite>()) {
            if (selectUpgradeTank == 0) {
                leftButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            } else {
                leftButton.GetComponent<UISprite>().color = new Color(1, 1, 1);
            }
        }
        if (rightButton && rightButton.GetComponent<UISprite>()) {
            if (selectUpgradeTank == 2) {
                rightButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            } else {
                rightButton.GetComponent<UISprite>().color = new Color(1, 1, 1);
            }
        }
    }

    /// <summary>
    /// 切换坦克
    /// </summary>
    void ChangeTankPage() {
        //切换坦克刷新属性
        PlayerManager.currentTank = selectUpgradeTank;
        //刷新UI
        RefrushUI();
    }

    /// <summary>
    /// The previews are instantiated without a parent, so they are destroyed here along with the
    /// panel; otherwise they would remain in the scene.
    /// </summary>
    void OnDestroy() {
        //销毁之前创建的坦克
        for (int i = 0; i < showTankList.Count; i++) {
            if (showTankList[i]) {
                Destroy(showTankList[i]);
            }
        }
    }
}
