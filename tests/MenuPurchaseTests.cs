/*
 * Drives every purchase path the menu screens offer and checks both outcomes. With no answer from
 * the phone, only payment requests reach the log, and no gold, prop, tank or level changes. Once
 * Paid sends the success message, each screen's pending product is granted and that same screen
 * refreshes its labels. Each test opens its screen through Open and clicks the way NGUI does
 * before calling Paid, so the grant goes to whatever the last click left pending.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = UIManager.UIState;

// The pay screen and every purchase go to the phone's payment SDK and stay unpaid; a purchase that test
// code marks paid (the SDK's success callback, IAPSucceed) grants what its product names.
public class MenuPurchaseTests : MenuTestBase
{
    /// <summary>
    /// The same "0" is sent in every test while the grants differ, so the preceding click decides
    /// what is granted.
    /// </summary>
    static void Paid() { GameObject.Find("UIManager").SendMessage("IAPSucceed", "0"); }

    [Fact]
    public void EveryPurchasePathOnlyAsksThePhoneAndNothingIsGranted()
    {
        // A nonzero amount, so the label check and the later unchanged-gold check can't pass on an
        // untouched zero.
        PlayerManager.playerGoldNum = 1234;
        var pay = Open<Pay>(S.Pay);
        Assert.Equal("1234", pay.goldLabel.text);
        Assert.Contains("Android CallStatic com.galtatia.SDK.Init(UnityEngine.AndroidJavaObject)", Engine.Log);
        for (int i = 1; i <= 4; i++) Click(pay, "ButtonMessage", "Buy0" + i);
        Engine.Run(1f);
        Assert.True(Enumerable.Range(0, 4).All(Asked) && !Asked(4));
        for (int id = 0; id < MMSDK.IDName.Length; id++) MMSDK.Buy(id, pay.gameObject);
        GameIAP.ShowIapUI(5, pay.gameObject);
        MM.Buy("x");
        Engine.Run(2f);
        Assert.True(Enumerable.Range(0, MMSDK.IDName.Length).All(Asked));
        Assert.Contains(Engine.Log, l => l.EndsWith("currentActivity.order(x)"));
        // Everything below is still at its reset value, apart from the 1234 gold set above: one
        // tank unlocked, no props, weapons level 0 and full game points.
        Assert.Equal(1234, PlayerManager.playerGoldNum);
        Assert.Equal(0, UIManager.CoinMagnetNum + UIManager.doubleFireNum + UIManager.superBombNum + UIManager.thunderGodNum);
        Assert.Equal(new[] { 1, 0, 0 }, UIManager.tank);
        Assert.Equal(0, PlayerManager.playerAttribute[0].weaponsLevel);
        Assert.Equal(Global.gamePointMax, UIManager.tankGamePoint);
        Assert.Equal("1234", pay.goldLabel.text);
        // The Pay screen still exists: no request closed it.
        Assert.True(pay);
        NoExceptions();
    }

    [Fact]
    public void PaidGoldGoesToThePlayerAndTheScreenThatAsked()
    {
        var pay = Open<Pay>(S.Pay);
        Click(pay, "ButtonMessage", "Buy01");
        Paid();
        // Starting from the reset gold, a paid Buy01 gives 15000, and the Pay screen that asked
        // shows the new total.
        Assert.Equal(15000, PlayerManager.playerGoldNum);
        Assert.Equal("15000", pay.goldLabel.text);
        NoExceptions();
    }

    [Fact]
    public void PaidGoldPushClosesItselfAndRefreshesTheShopUnderIt()
    {
        var shop = Open<GameShop>(S.SelectTank, S.Shop02);
        var push = Object.FindObjectOfType<GoldPush>();   // pushed by the shop's opening
        Click(push, "BuyGoldPush", "Buy");
        Paid();
        // 1.1 s lets the push's own close finish before the checks that it is destroyed.
        Engine.Run(1.1f);
        Assert.Equal(40000, PlayerManager.playerGoldNum);
        Assert.False(push);
        Assert.Null(Object.FindObjectOfType<GoldPush>());
        Assert.Equal("40000", shop.goldLabel.text);
        NoExceptions();
    }

    [Fact]
    public void PaidOneKeyUpgradeMaxesTheAttributeOnTheScreenThatAsked()
    {
        var up = Open<UpgradeTank>();
        Click(up, "UpgrageLevelMax", "UpgradeMax1");
        Paid();
        Assert.Equal(10, PlayerManager.playerAttribute[0].weaponsLevel);
        // After the grant the pending type reads 0, and only attribute index 0 of UpgradeMax1
        // reaches 10; armor stays 0.
        Assert.Equal(0, UIManager.onceUpgradeMaxType);
        Assert.Equal("10/10", up.currentLevel[0].text);
        Assert.Equal(0, PlayerManager.playerAttribute[0].ArmorLevel);
        NoExceptions();
    }

    [Fact]
    public void PaidTankUnlockInTheLevelShopUnlocksAndSelectsIt()
    {
        var shop = Open<LevelShop>();
        // Tank02 is index 2, so the grant gives tank {1,0,1} and currentTank 2, and the unlock
        // button gives way to the upgrade button.
        Click(shop, "SelectPlayTank", "Tank02");
        Click(shop, "ButtonMessage", "Unlock");
        Paid();
        Assert.Equal(new[] { 1, 0, 1 }, UIManager.tank);
        Assert.Equal(2, PlayerManager.currentTank);
        Assert.False(shop.unlockButton.activeSelf);
        Assert.True(shop.upgradeButton.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void PaidThunderGodBoxGrantsItsGoodsOnceUnlocksItsTankAndItsBoxMakesWay()
    {
        var box = Open<GiftBox>();
        Click(box, "SelectProp", "GiftBox04");
        Click(box, "BuyProp", "Buy");
        Paid();
        Assert.Equal(1, UIManager.tank[1]);
        Assert.Equal(1, UIManager.thunderGodGiftBox);
        // GiftBox04 is giftBoxRootList[3]; it hides, and boxes 2 and 4 take x 200 and 400 to close
        // its gap.
        Assert.False(box.giftBoxRootList[3].activeSelf);
        Assert.Equal(new Vector3(200, 0, 0), box.giftBoxRootList[2].transform.localPosition);
        Assert.Equal(new Vector3(400, 0, 0), box.giftBoxRootList[4].transform.localPosition);
        Assert.Equal("惊喜礼包", box.propInfoNameLabel.text);
        // The box's goods: 50000 gold and 10, 5 and 5 of three props, counted once since
        // thunderGodGiftBox is 1.
        Assert.Equal(new[] { 50000, 10, 5, 5 }, new[] { PlayerManager.playerGoldNum, UIManager.CoinMagnetNum, UIManager.doubleFireNum, UIManager.superBombNum });
        NoExceptions();
    }
}
