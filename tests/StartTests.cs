// The start driven as a user types: gift bag, shop upgrades until the gold runs short, the gold dialog.
using System.IO;
using System.Linq;
using Xunit;

public class StartTests : TestBase
{
    [Fact]
    public void GiftBagShopUpgradesAndGoldDialogFromTypedCommands()
    {
        string[] upgrades = Enumerable.Range(0, 60).Select(i => "GameShop UpgradeButton UpgradeButton" + (i % 6 + 1)).ToArray();
        string[] commands = new[] { "open GiftBag", "GiftBag BuyChange", "open Shop02", "wait 1.1", "GoldPush ButtonMessage Return", "wait 1.1",
            "GameShop ButtonMessage Attribute" }.Concat(upgrades)
            .Concat(new[] { "GoldPush BuyGoldPush", "GoldPush ButtonMessage Return", "wait 1.1", "GameShop ButtonMessage Return", "wait 1.1" }).ToArray();
        var output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        string[] after = output.ToString().Split("> ");   // after[k]: what command k printed

        Assert.StartsWith("[MainMenu, gold 0]", after[1]);
        Assert.StartsWith("[MainMenu, gold 150000]", after[2]);
        Assert.Contains("\nGoldPush", after[4]);          // the shop pushes the gold dialog once open
        Assert.DoesNotContain("\nGoldPush", after[6]);
        Assert.Contains("currentLevel 0/10, 0/10", after[7]);
        Assert.StartsWith("[Shop02, gold 149710]", after[8]);
        Assert.Contains("currentLevel 1/10, 0/10", after[8]);
        int shortAt = Enumerable.Range(8, 60).First(k => after[k].Contains("\nGoldPush"));
        Assert.Equal(after[shortAt - 1].Split('\n')[0], after[shortAt].Split('\n')[0]);   // gold unchanged when short
        string buy = after[68];
        Assert.Contains("SDK.Pay(1)", buy);
        Assert.Equal(after[67].Split('\n')[0], buy.Split('\n')[0]);                        // unpaid: gold unchanged
        Assert.Contains("\nGoldPush", after[69]);
        Assert.DoesNotContain("\nGoldPush", after[70]);
        Assert.Contains("\nGameShop", after[71]);
        Assert.DoesNotContain("\nGameShop", after[72]);
        Assert.True(File.Exists(Path.Combine(saveFolder, "saveData.xml")));
        NoExceptions();
    }
}
