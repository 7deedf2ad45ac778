/*
 * Checks the level table loader with three sources: the table shipped in Resources, a table
 * written to disk as an Excel 2003 XML workbook, and a row turned into an EFProperty pool, then
 * into text and back. Book builds such workbooks from '|'-separated rows. Each sheet gives column
 * names in its first row and types in its second, then a row of notes or empty cells before the
 * data rows. CommaLocale switches the current culture to German for one test and puts it back
 * afterwards. This checks number parsing where the decimal separator is a comma.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Sdk;

public class DataTableTests : TestBase
{
    // The test runs on a phone whose language writes decimals with a comma (1,5).
    class CommaLocaleAttribute : BeforeAfterTestAttribute
    {
        CultureInfo culture;
        /// <summary>
        /// The old culture is kept in a field so After can restore it for the tests that follow on
        /// the same thread.
        /// </summary>
        public override void Before(MethodInfo test) { culture = CultureInfo.CurrentCulture; CultureInfo.CurrentCulture = new CultureInfo("de-DE"); }
        public override void After(MethodInfo test) { CultureInfo.CurrentCulture = culture; }
    }

    // An Excel 2003 XML workbook: rows of cells separated by '|'.
    static string Book(params string[] rows)
    {
        // Each row is split on '|', so no cell text can contain '|'. An empty segment becomes an
        // empty Data element.
        return "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet><Table>" + string.Concat(rows.Select(r =>
            "<Row>" + string.Concat(r.Split('|').Select(c => "<Cell><Data>" + c + "</Data></Cell>")) + "</Row>")) + "</Table></Worksheet></Workbook>";
    }

    [Fact]
    public void LevelTableLoadsOnceFromResources()
    {
        Add<DataManager>("DataManager");
        Engine.Step(0.02f);
        FAccess_Data data = DataManager.self.GetLevelData();
        Assert.Equal(1, data.GetAccessPropValue<int>(110003, "Mode"));
        Assert.Equal(12, data.GetAccessPropValue<int>(100012, "Index"));
        // GetProperty(column, value) lists the IDs of all rows with that value; here 30 rows have
        // Mode 1.
        Assert.Equal(30, data.GetProperty("Mode", 1).Count);
        // Both the second call and a second DataManager return the same object, so the table is
        // loaded once and shared.
        Assert.Same(data, DataManager.self.GetLevelData());
        Assert.Same(data, Add<DataManager>("Other").GetLevelData());
    }

    [Fact, CommaLocale]
    public void EveryColumnTypeReadsBackAndRowsWithAnEmptyCellAreSkipped()
    {
        string dir = Path.Combine(saveFolder, "Resources"), old = Application.dataPath;
        Directory.CreateDirectory(dir);
        // Row 8 has an empty Waves cell and must be skipped. "none" in the Tags cell must be left
        // out of the list. The long2 column is read back as F_ATT_TYPE_T<long>.
        File.WriteAllText(Path.Combine(dir, "level.xml"), Book("ID|Name|Gold|Speed|Waves|Rates|Big|Tags|Cap",
            "int|string|long|float|intvec|floatvec|longvec|strvec|long2", "notes||||||||",
            "7|a|5000000000|1.5|1;2|0.5;2|6000000000;1|x;none;y|7000000000", "8|b|1|1||1|1|z|1", "9|a|2|0|3|1|1|w|1"));
        // dataPath points at the save folder, so the loader reads the Resources/level.xml written
        // above. The finally restores it even if loading throws.
        Application.dataPath = saveFolder;
        FAccess_Data data;
        try { data = Add<DataManager>("DataManager").GetLevelData(); }
        finally { Application.dataPath = old; }
        EFProperty row = null;
        Assert.True(data.GetProperty(7, ref row));
        Assert.Equal(7, row.GetValue<int>("ID"));
        Assert.Equal("a", row.GetValue<string>("Name"));
        Assert.Equal(5000000000L, row.GetValue<long>("Gold"));
        Assert.Equal(1.5f, row.GetValue<float>("Speed"));
        Assert.Equal(new List<int> { 1, 2 }, row.GetValue<List<int>>("Waves"));
        Assert.Equal(new List<float> { 0.5f, 2 }, row.GetValue<List<float>>("Rates"));
        Assert.Equal(new List<long> { 6000000000L, 1 }, row.GetValue<List<long>>("Big"));
        Assert.Equal(new List<string> { "x", "y" }, row.GetValue<List<string>>("Tags"));
        Assert.Equal(7000000000L, row.GetValue<F_ATT_TYPE_T<long>>("Cap").base_data);
        Assert.False(data.HasProperty(8));
        // A missing row reads as the default 0 instead of throwing.
        Assert.Equal(0L, data.GetAccessPropValue<long>(8, "Gold"));
        Assert.Equal(new List<int> { 7, 9 }, data.GetProperty("Name", "a"));
        // Only row 8 had Name "b", and it was skipped, so the lookup gives null, not an empty
        // list.
        Assert.Null(data.GetProperty("Name", "b"));
    }

    [Fact, CommaLocale]
    public void ARowBecomesAPoolAndTurnsBackIntoTheSameRow()
    {
        var pool = new EFProperty();
        FAccess_Loader.LoadToDataPool(Book("ID|Name|Gold|Speed|Big|Rates|Tags", "int|string|long|float|longvec|floatvec|strvec",
            "|||||||", "7|a|5000000000|1.5|6000000000;1|0.5;2|x;y"), ref pool);
        string text = null, again = null;
        FAccess_Loader.SaveDataPoolToString(pool, ref text);
        var back = new EFProperty();
        FAccess_Loader.LoadToDataPool(text, ref back);
        FAccess_Loader.SaveDataPoolToString(back, ref again);
        // The text from a second load and save must match the first, so the text form is stable
        // across round trips.
        Assert.Equal(text, again);
        Assert.Equal(7, back.GetValue<int>("ID"));
        Assert.Equal(5000000000L, back.GetValue<long>("Gold"));
        Assert.Equal(1.5f, back.GetValue<float>("Speed"));
        Assert.Equal(new List<long> { 6000000000L, 1 }, back.GetValue<List<long>>("Big"));
        Assert.Equal(new List<string> { "x", "y" }, back.GetValue<List<string>>("Tags"));

        Wave wave = null;
        // XMLSerializeData and XMLDeserializeData must carry a Wave's time and npcGroup through
        // unchanged.
        FAccess_Loader.XMLDeserializeData(FAccess_Loader.XMLSerializeData(new Wave { time = 30, npcGroup = new[] { 2, 1 } }), ref wave);
        Assert.Equal(30f, wave.time);
        Assert.Equal(new[] { 2, 1 }, wave.npcGroup);
    }
}
