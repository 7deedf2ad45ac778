/*
 * Exercises the menu screens that spend gold. An upgrade or prop click deducts a price and updates
 * labels; at level 10 a click changes nothing; when gold runs short it changes nothing but opens a
 * GoldPush; tank unlocks and one-key upgrades only send a payment request. Navigation tests check
 * that screen buttons act only after a tween of about a second, covered by Engine.Run(1.1f), and
 * that Return goes back to the state held before the screen opened. Setting UIManager.payOne[1] to
 * 1 stops the shop's own GoldPush on opening, so a GoldPush found afterwards comes from a short
 * purchase.
 */
using UnityEngine;
using Xunit;
using S = UIManager.UIState;

// The shop, the level select, the level shop, the tank upgrade screen and the one-key upgrade dialog.
public class MenuShopTests : MenuTestBase
{
    /// <summary>
    /// Index 0 is the tank unlocked at reset (tank {1,0,0}), so its attributes are the only ones
    /// upgradable without payment.
    /// </summary>
    static PlayerManager.PlayerAttribute Tank(int i) { return PlayerManager.playerAttribute[i]; }
    /// <summary>
    /// Matches any log line since the test began, so a toast shown earlier for the same text also
    /// counts.
    /// </summary>
    static bool Toast(string text) { return Engine.Log.Exists(l => l.EndsWith("SendToast(" + text + ")")); }

    [Fact]
    public void ShopUpgradeCostsTheLevelsPriceAndRaisesItsLabels()
    {
        var shop = Open<GameShop>(S.SelectTank, S.Shop02);
        PlayerManager.playerGoldNum = 1000;
        Click(shop, "ButtonMessage", "Attribute");
        // Weapons level 1 costs 290: 1000 - 290 = 710, and the label for the next level reads 580.
        Click(shop, "UpgradeButton", "UpgradeButton1");
        Engine.Step(0.02f);
        Assert.Equal(1, Tank(0).weaponsLevel);
        Assert.Equal(710, PlayerManager.playerGoldNum);
        Assert.Equal("1/10", shop.currentLevel[0].text);
        Assert.Equal("580", shop.costGold[0].text);
        Assert.Equal("710", shop.goldNum.text);
        NoExceptions();
    }

    [Fact]
    public void ShopStopsAtLevelTenOpensTheGoldDialogWhenGoldIsShortAndSellsProps()
    {
        UIManager.payOne[1] = 1;   // no gold push after the shop's opening tween
        var shop = Open<GameShop>(S.SelectTank, S.Shop02);
        Assert.Null(Object.FindObjectOfType<GoldPush>());
        Click(shop, "ButtonMessage", "Attribute");
        // Level 10 is the cap: UpgradeButton2 leaves armor at 10, and unlike a short purchase it
        // opens no GoldPush.
        Tank(0).ArmorLevel = 10;
        PlayerManager.playerGoldNum = 100;
        Click(shop, "UpgradeButton", "UpgradeButton2");
        Assert.Equal(10, Tank(0).ArmorLevel);
        Assert.Null(Object.FindObjectOfType<GoldPush>());
        // Move speed with 100 gold: nothing is bought and gold stays the same; after one step a
        // GoldPush is open and tipGold is shown.
        Click(shop, "UpgradeButton", "UpgradeButton3");
        Engine.Step(0.02f);
        Assert.Equal(0, Tank(0).moveSpeedLevel);
        Assert.Equal(100, PlayerManager.playerGoldNum);
        Assert.NotNull(Object.FindObjectOfType<GoldPush>());
        Assert.True(shop.tipGold.enabled);

        Click(shop, "ButtonMessage", "Prop");
        // 38000 is exactly the four props' prices added together, so buying each once ends at 0
        // gold.
        PlayerManager.playerGoldNum = 5000 + 10000 + 20000 + 3000;
        for (int i = 1; i <= 4; i++) Click(shop, "UpgradeButton", "UpgradeButton" + i);
        Assert.Equal(new[] { 12, 2, 1, 10, 0 }, new[] { UIManager.BombNum, UIManager.SkillNum, UIManager.GodNum, UIManager.CoinMagnetNum, PlayerManager.playerGoldNum });
        Assert.Equal("X 12", shop.currentLevel[0].text);
        Click(shop, "UpgradeButton", "UpgradeButton5");   // no fifth prop
        Click(shop, "UpgradeButton", "UpgradeButton6");
        Assert.Equal("变身雷神", shop.showInfo[0].text);
        NoExceptions();
    }

    [Fact]
    public void ShopsOpenInEnglishWithTheirPropCounts()
    {
        // Set before either screen opens, so both build their labels in English with the same
        // first four pack sizes.
        UIManager.currentLang = "English";
        var shop = Open<GameShop>(S.SelectTank, S.Shop02);
        var levelShop = Open<LevelShop>();
        foreach (var labels in new[] { shop.propBuyCountLabelList, levelShop.propBuyCountLabelList })
            Assert.Equal(new[] { "X5", "X3", "X5", "X2" }, labels.GetRange(0, 4).ConvertAll(l => l.text));
        Assert.Equal("Bomb ", shop.showInfo[0].text);
        NoExceptions();
    }

    [Fact]
    public void ShopButtonsOpenTheirScreenAfterTheTweenAndIgnoreClicksWhileItPlays()
    {
        UIManager.payOne[1] = 1;
        var shop = Open<GameShop>(S.SelectTank, S.Shop02);
        // Continue comes while Pay's tween plays and is ignored: afterwards the Pay screen exists
        // and no Levels screen does.
        Click(shop, "ButtonMessage", "Pay");
        Click(shop, "ButtonMessage", "Continue");
        Engine.Run(1.1f);
        var pay = Object.FindObjectOfType<Pay>();
        Assert.False(shop);
        Assert.NotNull(pay);
        Assert.Null(Object.FindObjectOfType<Levels>());

        // Return from Pay builds a new GameShop; Continue alone then reaches Levels and the
        // SelectLevel state.
        Click(pay, "ButtonMessage", "Return");
        Engine.Run(1.1f);
        shop = Object.FindObjectOfType<GameShop>();
        Assert.False(pay);
        Assert.NotNull(shop);
        Click(shop, "ButtonMessage", "Continue");
        Engine.Run(1.1f);
        Assert.False(shop);
        Assert.NotNull(Object.FindObjectOfType<Levels>());
        Assert.Equal(S.SelectLevel, UIManager.uiState);
        NoExceptions();
    }

    [Fact]
    public void ShopReturnsToTheGameUnlessTheGuideHoldsIt()
    {
        UIManager.payOne[1] = 1;
        // Opened from the run state, the shop pauses the game with timeScale 0.
        var shop = Open<GameShop>(S.run, S.Shop02);
        Assert.Equal(0f, Time.timeScale);
        // With guideState -2, Return leaves the shop open; after guideState 0 the same click
        // closes it.
        NPCManager.guideState = -2;
        Click(shop, "ButtonMessage", "Return");
        Engine.Run(1.1f);
        Assert.True(shop);
        NPCManager.guideState = 0;
        // Here levels 4, 2 and 3 come back as damage 5, armor 2 and attack speed 3 once the game
        // resumes.
        PlayerManager.playerAttribute[0].weaponsLevel = 4;
        PlayerManager.playerAttribute[0].ArmorLevel = 2;
        PlayerManager.playerAttribute[0].attackSpeedLevel = 3;
        Click(shop, "ButtonMessage", "Return");
        Engine.Run(1.1f);
        Assert.False(shop);
        var w = PlayerManager.WeaponsScript;
        Assert.Equal((5, 2, 3), (w.damage, w.armor, w.attackSpeed));
        Assert.Equal(S.run, UIManager.uiState);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        // The run menu is rebuilt in its slot and timeScale is back to 1.
        Assert.NotNull(ui.currentMenu[(int)S.run].menu);
        Assert.Equal(1f, Time.timeScale);
        NoExceptions();
    }

    [Fact]
    public void LevelShopUpgradesChoosesATankAndLeavesAnUnpaidUnlockLocked()
    {
        // The same first price as in GameShop: 300 - 290 = 10.
        PlayerManager.playerGoldNum = 300;
        var shop = Open<LevelShop>();
        Click(shop, "UpgradeButton", "UpgradeButton1");
        Assert.Equal(1, Tank(0).weaponsLevel);
        Assert.Equal(10, PlayerManager.playerGoldNum);
        Assert.Equal("1/10", shop.currentLevel[0].text);
        Assert.Equal("580", shop.costGold[0].text);

        // Tank01 is index 1, so only that highlight is on, and being locked it shows the unlock
        // button.
        Click(shop, "SelectPlayTank", "Tank01");
        Assert.Equal(new[] { false, true, false }, shop.selectTankList.ConvertAll(g => g.activeSelf).ToArray());
        Assert.True(shop.unlockButton.activeSelf);
        Assert.False(shop.upgradeButton.activeSelf);
        Assert.Equal("雷神", shop.infoTankNameLabel.text);
        // The unlock requests product 4; unpaid, the tank stays locked and unselected.
        Click(shop, "ButtonMessage", "Unlock");
        Engine.Run(1f);
        Assert.True(Asked(4));
        Assert.Equal(0, UIManager.tank[1]);
        Assert.Equal(0, PlayerManager.currentTank);
        NoExceptions();
    }

    [Fact]
    public void LevelShopPanelsAndPropsWithTooLittleGoldOpenTheGoldDialog()
    {
        // payOne[1] also stops the LevelShop's push on opening.
        UIManager.payOne[1] = 1;
        var shop = Open<LevelShop>();
        Assert.Null(Object.FindObjectOfType<GoldPush>());
        Assert.True(shop.tankShowPanel.activeSelf);
        Click(shop, "ButtonMessage", "Prop");
        Assert.True(shop.propShowPanel.activeSelf);
        Assert.False(shop.tankShowPanel.activeSelf);

        Click(shop, "SelectProp", "Prop02");
        Assert.Equal("终极导弹", shop.propInfoNameLabel.text);
        Assert.True(shop.propHighRectList[1].activeSelf);
        // Prop02 costs exactly 10000 here, leaving 0 gold and 3 super bombs; a second click finds
        // 0 gold and only opens a GoldPush.
        PlayerManager.playerGoldNum = 10000;
        Click(shop, "BuyProp", "Buy");
        Assert.Equal(3, UIManager.superBombNum);
        Assert.Equal("0", shop.goldLabel.text);
        Click(shop, "BuyProp", "Buy");
        Engine.Step(0.02f);
        Assert.Equal(3, UIManager.superBombNum);
        Assert.NotNull(Object.FindObjectOfType<GoldPush>());

        // Turret speed at its cap ignores button 5; with 0 gold, button 6 raises nothing either.
        Tank(0).turretSpeedLevel = 10;
        Click(shop, "UpgradeButton", "UpgradeButton5");
        Click(shop, "UpgradeButton", "UpgradeButton6");
        Assert.Equal(10, Tank(0).turretSpeedLevel);
        Assert.Equal(0, Tank(0).propsAdsorptionLevel);
        NoExceptions();
    }

    [Fact]
    public void UpgradeTankMovesBetweenThreeTanksAndUpgradesOnlyUnlockedOnes()
    {
        PlayerManager.playerGoldNum = 2000;
        var up = Open<UpgradeTank>();
        // Left on the first tank stays there: the name matches the one reached later by two lefts
        // from the third tank.
        Click(up, "ButtonMessage", "ButtonLeft");
        Assert.Equal("天启", up.tankName.text);
        Click(up, "ButtonMessage", "ButtonRight");
        Assert.Equal("雷神", up.tankName.text);
        Assert.Equal("8元", up.unlockCastLabel.text);
        Assert.True(up.unlockSign.activeSelf);
        // A locked tank only toasts: no level rises and no gold is spent.
        Click(up, "UpgrageLevel", "UpgradeButton1");
        Assert.True(Toast("请先解锁坦克"));
        Assert.Equal(0, Tank(1).weaponsLevel);
        Assert.Equal(2000, PlayerManager.playerGoldNum);
        Click(up, "ButtonMessage", "ButtonRight");
        Click(up, "ButtonMessage", "ButtonRight");
        Assert.Equal("赤色风暴", up.tankName.text);
        Click(up, "ButtonMessage", "ButtonLeft");
        Click(up, "ButtonMessage", "ButtonLeft");
        Assert.Equal("天启", up.tankName.text);
        Assert.False(up.unlockSign.activeSelf);

        // Here level 1 costs 1160: 2000 - 1160 = 840; the next price shows 2320 and the bar fills
        // 1/10 = 0.1.
        Click(up, "UpgrageLevel", "UpgradeButton1");
        Assert.Equal(1, Tank(0).weaponsLevel);
        Assert.Equal(840, PlayerManager.playerGoldNum);
        Assert.Equal("1/10", up.currentLevel[0].text);
        Assert.Equal("金币消耗：2320", up.costGold[0].text);
        Assert.Equal(0.1f, up.typeBarSprite[0].fillAmount);
        Assert.Equal("840", up.goldCoinLabel.text);
        NoExceptions();
    }

    [Fact]
    public void UpgradeTankOneKeyUpgradeWaitsUnpaidAndShortGoldOpensTheGoldDialog()
    {
        var up = Open<UpgradeTank>();
        // UpgradeMax2 records type 2 and requests product 12; a second one-key click while that
        // request waits only toasts and keeps type 2.
        Click(up, "UpgrageLevelMax", "UpgradeMax2");
        Assert.Equal(2, UIManager.onceUpgradeMaxType);
        Assert.True(Asked(12));
        Click(up, "UpgrageLevelMax", "UpgradeMax3");
        Engine.Run(1f);
        Assert.True(Toast("正在执行请稍候"));
        Assert.Equal(2, UIManager.onceUpgradeMaxType);
        Assert.Equal(0, Tank(0).ArmorLevel);

        // The reset gold can't cover attack speed, so a GoldPush opens; at level 10 with 100000
        // gold nothing is spent.
        Click(up, "UpgrageLevel", "UpgradeButton4");
        Engine.Step(0.02f);
        Assert.Equal(0, Tank(0).attackSpeedLevel);
        Assert.NotNull(Object.FindObjectOfType<GoldPush>());
        Tank(0).attackSpeedLevel = 10;
        PlayerManager.playerGoldNum = 100000;
        Click(up, "UpgrageLevel", "UpgradeButton4");
        Assert.Equal(10, Tank(0).attackSpeedLevel);
        Assert.Equal(100000, PlayerManager.playerGoldNum);
        NoExceptions();
    }

    [Fact]
    public void KeyUpgradeMarksMaxedAttributesBuysTheOthersUnpaidAndReturnsToTheShop()
    {
        UIManager.payOne[1] = 1;
        Tank(0).weaponsLevel = 10;
        var shop = Open<GameShop>(S.SelectTank, S.Shop02);
        Click(shop, "ButtonMessage", "KeyUpgrade");
        Engine.Run(1.1f);
        var key = Object.FindObjectOfType<KeyUpgrade>();
        Assert.False(shop);
        // Weapons at 10 marks obj[0] as maxed; clicking its Upgrade_BG01 sets no type and requests
        // nothing.
        Assert.True(key.obj[0].activeSelf);
        Assert.False(key.obj[1].activeSelf);
        Click(key, "ButtonMessage", "Upgrade_BG01");
        Assert.Equal(0, UIManager.onceUpgradeMaxType);
        Assert.False(Asked(12));
        // Upgrade_BG02 to 05 set type 2 to 5 in turn, and a request for product 12 follows.
        for (int n = 2; n <= 5; n++)
        {
            Click(key, "ButtonMessage", "Upgrade_BG0" + n);
            Assert.Equal(n, UIManager.onceUpgradeMaxType);
        }
        Engine.Run(1f);
        Assert.True(Asked(12));
        Assert.Equal(0, Tank(0).ArmorLevel);

        // Return closes KeyUpgrade and a GameShop is built again.
        Click(key, "ButtonMessage", "Return");
        Engine.Run(1.1f);
        Assert.False(key);
        Assert.NotNull(Object.FindObjectOfType<GameShop>());
        NoExceptions();
    }

    [Fact]
    public void LevelTilesTakeUnlockAndStarsFromGlobalAndReportTheChosenTile()
    {
        // With 100002 the first two normal tiles are open and the third locked; star entry 2
        // lights two of three stars on tile 0, and tile 1 has no entry, so it shows none.
        Global.normalUnlockLevel = 100002;
        Global.normalLevelStarList.Add(2);
        var levels = Open<Levels>(S.SelectLevel);
        var tiles = levels.GetComponentsInChildren<LevelUnit>();

        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(tiles, t => t.lockSignSprite.gameObject.activeSelf));
        Assert.True(tiles[1].backGround.gameObject.activeSelf && tiles[0].levelStarBackGroundList[2].gameObject.activeSelf);
        Assert.False(tiles[1].levelStarBackGroundList[0].gameObject.activeSelf);   // no entry: no stars
        Assert.Equal(new[] { true, true, false }, tiles[0].levelStarForGroundList.ConvertAll(s => s.gameObject.activeSelf).ToArray());
        // ClickAction reports the tile's ID and copies its local position into the Levels screen.
        tiles[1].transform.localPosition = new Vector3(120, -40, 0);
        Click(tiles[1], "ClickAction");
        Assert.Equal(100002, levels.selectLevelID);
        Assert.Equal(new Vector3(120, -40, 0), levels.selectLevelPos);

        // The destroy takes effect on the next step, so Open finds no Levels and builds a new one.
        Object.Destroy(levels.gameObject);
        Engine.Step(0.02f);
        UIManager.gameModeVal = 1;   // the hard levels
        levels = Open<Levels>(S.SelectLevel);
        tiles = levels.GetComponentsInChildren<LevelUnit>();
        Assert.Equal(new[] { false, true, true }, System.Array.ConvertAll(tiles, t => t.lockSignSprite.gameObject.activeSelf));
        Click(tiles[0], "ClickAction");
        // In hard mode only the first tile is open, and its ID is 110001.
        Assert.Equal(110001, levels.selectLevelID);
        NoExceptions();
    }

    [Fact]
    public void LevelShopUpgradeTankAndGiftBoxReturnToTheTankScreenOrTheGameAfterTheirTween()
    {
        // Each screen opens from SelectLevel with SelectTank before it; Return wins over the Pay
        // sent during the same tween, so the state goes back to SelectTank and no Pay opens.
        UIManager.payOne[1] = 1;
        Open<UIManager>(S.SelectTank);
        foreach (var name in new[] { "LevelShop", "UpgradeTank", "GiftBox" })
        {
            ui.UpdateMenu(S.SelectLevel);
            var screen = GameScene.Open(name);
            Engine.Run(1.1f);
            screen.SendMessage("ButtonMessage", new GameObject("Return"));
            screen.SendMessage("ButtonMessage", new GameObject("Pay"));
            Engine.Run(1.1f);
            Assert.False(screen);
            Assert.Equal(S.SelectTank, UIManager.uiState);
            Assert.Null(Object.FindObjectOfType<Pay>());
        }
        // From run then GameFail, each screen's Return goes back to the state paired with it
        // below.
        ui.UpdateMenu(S.run);
        ui.UpdateMenu(S.GameFail);
        foreach (var (name, back) in new[] { ("LevelShop", S.run), ("UpgradeTank", S.GameFail), ("GiftBox", S.run) })
        {
            var screen = GameScene.Open(name);   // placed by the start: held in the shop's slot
            Engine.Run(1.1f);
            screen.SendMessage("ButtonMessage", new GameObject("Return"));
            Engine.Run(1.1f);
            Assert.False(screen);
            Assert.Equal(back, UIManager.uiState);
        }
        // Pay on its own closes UpgradeTank and opens the Pay screen.
        var up = Open<UpgradeTank>();
        Click(up, "ButtonMessage", "Pay");
        Engine.Run(1.1f);
        Assert.False(up);
        Assert.NotNull(Object.FindObjectOfType<Pay>());
        NoExceptions();
    }
}
