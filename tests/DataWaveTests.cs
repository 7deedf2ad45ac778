/*
 * Checks where NPCList gets its waves. In the editor it builds a 50-level table from the Tank.xml
 * in the persistent data folder; on Android it keeps the levels assigned in the scene. Waves sets
 * the platform for a single engine step and then sets it back to Android, so that step alone
 * decides which source is read.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataWaveTests : TestBase
{
    static NPCList Waves(RuntimePlatform platform, GameLevels[] sceneLevels = null)
    {
        var list = Add<NPCList>("NPCList");
        list.gameLevels = sceneLevels;
        Application.platform = platform;
        Engine.Step(0.02f);
        Application.platform = RuntimePlatform.Android;
        return list;
    }

    [Fact]
    public void WavesFollowTheFileInTheEditorAndTheSceneElsewhere()
    {
        string old = Application.dataPath;
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Tank.xml"), "<tank><level01 time='5' a='1' b='2'/><level01 time='6' a='3' b='4'/>"
            + "<level01 time='7' a='5' b='6'/><level12 time='9.5' a='8'/></tank>");
        // dataPath is swapped only for the editor step, and the finally block puts it back even if
        // the step throws.
        Application.dataPath = saveFolder;
        NPCList list;
        try { list = Waves(RuntimePlatform.WindowsEditor); }
        finally { Application.dataPath = old; }
        Assert.Same(list, NPCList.list);
        // Tag numbers are 1-based: level01 fills index 0 and level12 fills index 11. A level with
        // no entries, such as index 1, gets an empty wave array rather than null.
        Assert.Equal(50, list.gameLevels.Length);
        Assert.Equal(new[] { 5f, 6f, 7f }, System.Array.ConvertAll(list.gameLevels[0].waves, w => w.time));
        Assert.Equal(new[] { 5, 6 }, list.gameLevels[0].waves[2].npcGroup);
        Assert.Equal(9.5f, list.gameLevels[11].waves[0].time);
        Assert.Equal(new[] { 8 }, list.gameLevels[11].waves[0].npcGroup);
        Assert.Empty(list.gameLevels[1].waves);

        var scene = new[] { new GameLevels { waves = new[] { new Wave { time = 3 } } } };
        // On Android the scene's own array is kept by reference instead of being rebuilt from the
        // file.
        Assert.Same(scene, Waves(RuntimePlatform.Android, scene).gameLevels);
        Assert.Equal(3f, scene[0].waves[0].time);
        NoExceptions();
    }
}
