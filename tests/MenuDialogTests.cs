/*
 * Tests the dialog screens opened through MenuTestBase. Each screen is opened with Open, driven by
 * Click on named buttons, and checked for its labels, granted items, save file and closing.
 * Purchases stay unpaid: Asked shows that a request was made, while the asserts show gold and
 * items unchanged. Several screens set the time scale to 0 while open and back to 1 once they
 * close.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using S = UIManager.UIState;

// The gift, push, points, resurrection, reward, card and information screens (the pay screen is in MenuPurchaseTests).
public class MenuDialogTests : MenuTestBase
{
    /// <summary>
    /// The save file appears only after a screen grants something and saves.
    /// </summary>
    bool Saved() { return File.Exists(Path.Combine(saveFolder, "saveData.xml")); }

    [Fact]
    public void GiftBoxShowsTheChosenBoxAndBuysItUnpaid()
    {
        var box = Open<GiftBox>();
        Assert.Equal("惊喜礼包", box.propInfoNameLabel.text);
        // Choosing GiftBox02 moves the highlight from entry 0 to entry 1 and updates the name and
        // info labels.
        Click(box, "SelectProp", "GiftBox02");
        Assert.Equal("超值礼包", box.propInfoNameLabel.text);
        Assert.Contains("金币30000", box.propInfoLabel.text);
        Assert.True(box.propHighRectList[1].activeSelf && !box.propHighRectList[0].activeSelf);
        Click(box, "BuyProp", "Buy");
        Engine.Run(1f);
        Assert.True(Asked(7));
        Assert.Equal(0, PlayerManager.playerGoldNum + UIManager.CoinMagnetNum);
        Assert.True(box.giftBoxRootList[3].activeSelf);
        NoExceptions();
    }

    [Fact]
    public void GiftBoxPushShowsThePushedBoxBuysUnpaidAndCloses()
    {
        // Push ID 3 selects the tank-gift layout: its root shows and the normal root hides.
        UIManager.giftBoxPushID = 3;
        var push = Open<GiftBoxPush>(S.GiftBoxPush);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("雷神风暴大礼包", push.giftBoxTittleLabel.text);
        Assert.Contains("购买即赠送雷神坦克", push.giftInfoLabel.text);
        Assert.Equal("02_40_04", push.giftPayCast.spriteName);
        Assert.Equal("UI_Shop_Prop_Tank02_Resurrection", push.tankGiftItemList[4].spriteName);
        Assert.True(push.tankGiftBoxRoot.activeSelf);
        Assert.False(push.normalGiftBoxRoot.activeSelf);
        Click(push, "ButtonMessage", "Buy");
        Engine.Run(1f);
        Assert.True(Asked(10));
        Assert.Equal(0, UIManager.tank[1]);
        // Return closes the screen only after about a second and then unpauses the game.
        Click(push, "ButtonMessage", "Return");
        Engine.Run(1.1f);
        Assert.False(push);
        Assert.Equal(1f, Time.timeScale);
        NoExceptions();
    }

    [Fact]
    public void GoldAndPointPushesBuyUnpaidAndReturnClosesAfterTheTween()
    {
        // Each screen is bought from and then told to return. All three are still open 0.5 s later
        // and closed by 1.1 s. The preset 6 points remain 6 after the unpaid point purchases.
        Component[] screens = { Open<GoldPush>(S.GoldPush), Open<GamePointBuy>(S.GamePointBuy), Open<GamePointPush>() };
        string[] buys = { "BuyGoldPush", "BuyGamePointPush", "BuyGamePointPush" };
        UIManager.tankGamePoint = 6;
        for (int i = 0; i < 3; i++)
        {
            Click(screens[i], buys[i], "Buy");
            Click(screens[i], "ButtonMessage", "Return");
            Engine.Run(0.5f);
            Assert.True(screens[i]);
        }
        Engine.Run(0.6f);
        Assert.True(Asked(1) && Asked(14));
        Assert.Equal(0, PlayerManager.playerGoldNum);
        Assert.Equal(6, UIManager.tankGamePoint);
        Assert.All(screens, s => Assert.False(s));
        NoExceptions();
    }

    [Fact]
    public void GiftBagReceivingGrantsItsItemsAndSavesClosingGrantsNothing()
    {
        // Closing grants nothing and writes no save. Receiving grants 150000 gold, one payOne[0]
        // and six of each item, then saves.
        var bag = Open<GiftBag>();
        Click(bag, "ButtonMessage", "Close");
        Engine.Step(0.02f);
        Assert.False(bag);
        Assert.Equal(0, PlayerManager.playerGoldNum + UIManager.BombNum + UIManager.payOne[0]);
        Assert.False(Saved());

        bag = Open<GiftBag>();
        Click(bag, "BuyChange", "Receive");
        Engine.Step(0.02f);
        Assert.False(bag);
        Assert.Equal(150000, PlayerManager.playerGoldNum);
        Assert.Equal(new[] { 1, 6, 6, 6, 6 }, new[] { UIManager.payOne[0], UIManager.BombNum, UIManager.SkillNum, UIManager.GodNum, UIManager.CoinMagnetNum });
        Assert.True(Saved());
        NoExceptions();
    }

    [Fact]
    public void GamePointShowsThePointsAndOpensTheirDialog()
    {
        var points = Open<GamePoint>();
        Assert.Equal("60/60", points.gamePointLabel.text);
        Assert.Equal(1f, points.gamePointBar.fillAmount);
        // BuyChange recomputes from the current points: 30 of 60 gives "30/60" and a fill of 0.5.
        UIManager.tankGamePoint = 30;
        points.SendMessage("BuyChange");
        Assert.Equal("30/60", points.gamePointLabel.text);
        Assert.Equal(0.5f, points.gamePointBar.fillAmount);
        Click(points, "BuyGamePoint", "Buy");
        Engine.Step(0.02f);
        Assert.NotNull(Object.FindObjectOfType<GamePointBuy>());
        NoExceptions();
    }

    [Fact]
    public void ResurrectionFlashesContinuesUnpaidAndReturnsToTheLevels()
    {
        UIManager.gameState = UIManager.GameState.GameOver;
        // Opened over the run menu after game over, with the game paused. The sprite name flips by
        // 0.3 s and is back by 0.6 s.
        var res = Open<Resurrection>(S.run, S.Resurrection);
        Assert.Equal(0f, Time.timeScale);
        string before = res.ResurrectionSprite.spriteName;
        Engine.Run(0.3f);
        Assert.NotEqual(before, res.ResurrectionSprite.spriteName);
        Engine.Run(0.3f);
        Assert.Equal(before, res.ResurrectionSprite.spriteName);

        // Continue is unpaid, so the screen stays open and the player is not put into the
        // Resurrection state.
        Click(res, "ButtonMessage", "Continue");
        Engine.Run(1f);
        Assert.True(Asked(6));
        Assert.True(res);
        Assert.NotEqual(PlayerManager.PlayerState.Resurrection, PlayerManager.playerState);

        // Return loads scene 2, switches to SelectLevel with the Levels menu, sets push 4 and
        // opens it, drops the run menu and unpauses.
        Click(res, "ButtonMessage", "Return");
        Engine.Run(0.1f);
        Assert.False(res);
        Assert.Contains("Application.LoadLevel(2)", Engine.Log);
        Assert.Equal(S.SelectLevel, UIManager.uiState);
        Assert.NotNull(Object.FindObjectOfType<Levels>());
        Assert.Equal(4, UIManager.giftBoxPushID);
        Assert.NotNull(Object.FindObjectOfType<GiftBoxPush>());
        Assert.True(ui.currentMenu[(int)S.run].menu == null);
        Assert.Equal(1f, Time.timeScale);
        NoExceptions();
    }

    [Fact]
    public void ResurrectionReturnPushesTheThunderBoxOnceTheRedTankIsUnlocked()
    {
        // With tank[2] unlocked, the push chosen on return becomes 3 instead of 4.
        UIManager.tank[2] = 1;
        var res = Open<Resurrection>(S.run, S.Resurrection);
        Click(res, "ButtonMessage", "Return");
        Engine.Run(0.1f);
        Assert.Equal(3, UIManager.giftBoxPushID);
        NoExceptions();
    }

    [Fact]
    public void RewardGrantsGoldBySurvivedWavesASkillAndABomb()
    {
        // With 25 waves survived, the test expects 300 gold plus one skill and one bomb, listed in
        // numLabel in that order and saved.
        NPCManager.currentWaveNum = 25;
        var reward = Open<Reward>();
        Assert.Equal(300, PlayerManager.playerGoldNum);
        Assert.Equal(1, UIManager.SkillNum);
        Assert.Equal(1, UIManager.BombNum);
        Assert.Equal(new[] { "x1", "x1", "x300" }, reward.numLabel.Select(l => l.text));
        Assert.True(Saved());
        Click(reward, "ButtonMessage", "Button");
        Engine.Step(0.02f);
        Assert.False(reward);
        NoExceptions();
    }

    [Fact]
    public void FlopCardRunsToTheClickPaysTheCardTurnsAllAndCloses()
    {
        var card = Open<FlopCard>();
        // After 5 s every card back is shown. Clicking card 3 reveals the reward, whose amount
        // follows the first three characters of the label and must match one of the first two
        // price labels.
        Engine.Run(5f);
        Assert.All(card.cardBackList, b => Assert.True(b.activeSelf));
        Click(card, "ClickCardAction", "Card3");
        Engine.Run(0.6f);
        Assert.True(card.rewardCardRoot.activeSelf);
        int gold = int.Parse(card.reardCardCountLabel.text.Substring(3));
        Assert.Contains(gold.ToString(), card.cardGoldLabelList.Take(2).Select(l => l.text));
        // Enter grants that gold, shows buy-all and turns every card face up.
        Click(card, "PlayerEnterReward", "Enter");
        Engine.Run(0.6f);
        Assert.Equal(gold, PlayerManager.playerGoldNum);
        Assert.True(card.buyAllButton.activeSelf);
        Assert.All(card.cardFrondList, f => Assert.True(f.activeSelf));
        Click(card, "ButtonMessage", "Return");
        Engine.Run(1.1f);
        Assert.False(card);
        NoExceptions();
    }

    [Fact]
    public void FlopCardIgnoresEarlyClicksItsGoldsMakeTheRewardAndBuyAllIsUnpaid()
    {
        var card = Open<FlopCard>();
        // The five prices add up to Global.gameOverCardGold.
        Assert.Equal(Global.gameOverCardGold, card.cardGoldLabelList.Take(5).Sum(l => int.Parse(l.text)));
        Assert.True(string.IsNullOrEmpty(card.cardGoldLabelList[5].text));   // five prices for the six cards
        // Both clicks come before the 5 s run-in, so neither picks a card nor closes the screen.
        Click(card, "ClickCardAction", "Card1");
        Click(card, "ButtonMessage", "Return");
        Engine.Run(5f);
        Assert.True(card);
        Assert.True(string.IsNullOrEmpty(card.reardCardCountLabel.text));
        Click(card, "ButtonMessage", "Buy");
        Engine.Run(1f);
        Assert.True(Asked(13));
        Assert.Equal(0, PlayerManager.playerGoldNum);
        Assert.True(card);
        NoExceptions();
    }

    [Fact]
    public void InformationClickClosesItAndOpensTheMainMenu()
    {
        // Opened over the SelectTank state; its button leads to the main menu.
        var info = Open<Information>(S.SelectTank);
        Click(info, "ButtonMessage", "Button");
        Engine.Step(0.02f);
        Assert.False(info);
        Assert.Equal(S.MainMenu, UIManager.uiState);
        Assert.NotNull(ui.currentMenu[(int)S.MainMenu].menu);
        NoExceptions();
    }
}
