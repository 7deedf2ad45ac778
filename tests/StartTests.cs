// The start driven as a user types: rewards' gold, a shop upgrade until the gold runs short, the gold dialog.
using System.IO;
using System.Linq;
using Xunit;

public class StartTests : TestBase
{
    /// <summary>
    /// The whole script goes through Program.Run in one pass; splitting on the "&gt; " prompt
    /// leaves one entry per prompt.
    /// </summary>
    string[] Type(params string[] commands)
    {
        var output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        return output.ToString().Split("> ");   // [k]: what command k printed
    }

    [Fact]
    public void RewardGoldShopUpgradeAndGoldDialogFromTypedCommands()
    {
        string[] after = Type("open Reward", "open Reward", "open Reward", "Reward ButtonMessage Close", "Reward ButtonMessage Close",
            "Reward ButtonMessage Close", "open Shop02", "wait 1.1", "GoldPush ButtonMessage Return", "wait 1.1", "GameShop ButtonMessage Attribute",
            "GameShop UpgradeButton UpgradeButton1", "GameShop UpgradeButton UpgradeButton2", "GoldPush BuyGoldPush", "GoldPush ButtonMessage Return",
            "wait 1.1", "GameShop ButtonMessage Return", "wait 1.1");

        Assert.StartsWith("[MainMenu, gold 0]", after[0]);
        Assert.StartsWith("[MainMenu, gold 300]", after[3]);   // (wave / 10 + 1) x 100 a reward
        Assert.Contains("\nGoldPush", after[8]);                // the shop pushes the gold dialog once open
        Assert.DoesNotContain("\nGoldPush", after[10]);
        Assert.Contains("currentLevel 0/10, 0/10", after[11]);
        // UpgradeButton1 costs 290 of the three rewards' 300, leaving 10; UpgradeButton2 then
        // finds the gold short.
        Assert.StartsWith("[Shop02, gold 10]", after[12]);
        Assert.Contains("currentLevel 1/10, 0/10", after[12]);
        Assert.StartsWith("[Shop02, gold 10]", after[13]);      // short: unchanged, the gold dialog opens
        Assert.Contains("\nGoldPush", after[13]);
        // BuyGoldPush requests product 1; without an answer the gold stays 10.
        Assert.Contains("SDK.Pay(1)", after[14]);
        Assert.StartsWith("[Shop02, gold 10]", after[14]);      // unpaid
        Assert.DoesNotContain("\nGoldPush", after[16]);
        Assert.DoesNotContain("\nGameShop", after[18]);
        // Saving wrote into this test's own folder, which Dispose removes.
        Assert.True(File.Exists(Path.Combine(saveFolder, "saveData.xml")));
        NoExceptions();
    }

    [Fact]
    public void TypedPaymentAnswersAreRefused()
    {
        // Payment answers typed as commands are refused each time, and gold stays 0.
        string[] after = Type("open GiftBag", "GiftBag BuyChange", "UIManager paycode", "UIManager IAPSucceed 0");

        Assert.StartsWith("[MainMenu, gold 0]", after[2]);
        Assert.Contains("log: Error: BuyChange is the payment SDK's answer, not a click: refused", after[2]);
        Assert.Contains("refused", after[3]);
        Assert.Contains("refused", after[4]);
        NoExceptions();
    }

    [Fact]
    public void AMessageTheMethodCannotTakeIsLoggedAndTheNextCommandRuns()
    {
        // tradeID can't take the GameObject payload; the error is logged and the next command
        // still runs, where one reward gives 100, the formula's value for a wave below 10.
        string[] after = Type("UIManager tradeID 0", "open Reward");

        Assert.Contains("log: Error: SendMessage MMSDK.tradeID can't take a GameObject", after[1]);
        Assert.StartsWith("[MainMenu, gold 100]", after[2]);
        NoExceptions();
    }
}
