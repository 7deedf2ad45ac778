/*
 * Checks that the game's save file survives a quit and a new start. StartGlobal adds a Global
 * object and steps the engine once, so its start-up code loads or creates the save. Restart resets
 * the scene and the statics, as a fresh launch would. EachValue uses reflection to visit every
 * listed UIManager count and each level of every PlayerManager.playerAttribute entry. It writes or
 * checks consecutive numbers, so a swapped or lost field shows as a wrong number. The test also
 * expects the file on disk to hold no '<' and not the plain gold value.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataSaveTests : TestBase
{
    static Global StartGlobal()
    {
        var g = Add<Global>("Global");
        Engine.Step(0.02f);
        return g;
    }

    // Quitting and starting again: a new scene and the statics back to their first values.
    static void Restart()
    {
        Engine.Reset();
        ResetStatics();
    }

    static readonly string[] Counts = { "BombNum", "SkillNum", "GodNum", "CoinMagnetNum", "doubleFireNum", "superBombNum",
        "thunderGodNum", "thunderGodGiftBox", "redStormGiftBox", "tankGamePoint" };
    static readonly string[] Levels = { "weaponsLevel", "ArmorLevel", "moveSpeedLevel", "attackSpeedLevel", "turretSpeedLevel", "propsAdsorptionLevel" };

    // Gives every saved count and attribute level a number of its own from n up, or checks them.
    static void EachValue(int n, bool check)
    {
        // Counts are static fields, so their owner is null. Levels are instance fields read on
        // each attribute object. The order is fixed: the ten counts first, then six levels per
        // attribute.
        var all = Counts.Select(c => (typeof(UIManager).GetField(c), (object)null)).Concat(PlayerManager.playerAttribute
            .SelectMany(a => Levels.Select(l => (typeof(PlayerManager.PlayerAttribute).GetField(l), (object)a))));
        foreach (var (f, owner) in all)
        {
            if (check) Assert.Equal(n, f.GetValue(owner)); else f.SetValue(owner, n);
            // With n = 100, BombNum gets 100 and tankGamePoint 109, then the first attribute's
            // weaponsLevel gets 110.
            n++;
        }
    }

    [Fact]
    public void NoSaveStartsANewOneAndEveryValueComesBackFromTheEncryptedSave()
    {
        // Before any Global has started, SaveData writes no file.
        UIManager.SaveData();
        Assert.False(File.Exists(Path.Combine(saveFolder, "saveData.xml")));
        var g = StartGlobal();
        Assert.Equal(DateTime.Now.Date, g.gameData.createFileTime);
        Assert.Equal(new[] { 1, 0, 0 }, UIManager.tank);
        Assert.Equal(Global.gamePointMax, UIManager.tankGamePoint);
        Assert.Equal(100001, Global.normalUnlockLevel);

        // A past date can't be confused with the creation default checked above, which is today.
        g.gameData.createFileTime = new DateTime(2020, 5, 1);
        EachValue(1, false);
        UIManager.SaveData();
        // The first save holds 1 and up, so reading 100 and up after restart shows the second save
        // replaced it.
        EachValue(100, false);
        PlayerManager.playerGoldNum = 4321;
        UIManager.tank[2] = 1;
        UIManager.payOne = new[] { 0, 1 };
        Global.normalUnlockLevel = 100009;
        Global.hardUnlockLevel = 110004;
        UIManager.SaveData();
        string text = File.ReadAllText(Path.Combine(saveFolder, "saveData.xml"));
        // No '<' and no "4321" in the file means the saved XML and its values are not stored as
        // plain text.
        Assert.DoesNotContain("<", text);
        Assert.DoesNotContain("4321", text);
        Restart();
        // Gold is 0 after Restart, so 4321 after StartGlobal can only have come from the file.
        Assert.Equal(0, PlayerManager.playerGoldNum);
        g = StartGlobal();
        EachValue(100, true);
        Assert.Equal(4321, PlayerManager.playerGoldNum);
        Assert.Equal(new[] { 1, 0, 1 }, UIManager.tank);
        Assert.Equal(new[] { 0, 1 }, UIManager.payOne);
        Assert.Equal(100009, Global.normalUnlockLevel);
        Assert.Equal(110004, Global.hardUnlockLevel);
        Assert.Equal(new DateTime(2020, 5, 1), g.gameData.createFileTime);
        NoExceptions();
    }
}
