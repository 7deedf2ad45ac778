/*
 * Checks the EFProperty key-value bag and StringHashMap. A bag of five typed values is written to
 * an EFBuffer and read back, copied deeply and by merge, and pushed into failure cases. Bag builds
 * the fixture. Bytes turns any bag into a byte array so two bags can be compared byte for byte.
 * Same asserts the five fixture values. Each Fact builds its own bags, so no state passes between
 * tests.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DataPropertyTests : TestBase
{
    /// <summary>
    /// The values cover int, a long beyond int range, float, double and string, so each scalar kind
    /// goes through serialization once.
    /// </summary>
    static EFProperty Bag()
    {
        var p = new EFProperty();
        p.SetValue("i", -7);
        p.SetValue("l", 5000000000L);
        p.SetValue("f", 1.5f);
        p.SetValue("d", 2.25);
        p.SetValue("s", "tank");
        return p;
    }

    static byte[] Bytes(EFProperty p)
    {
        var b = new EFBuffer(0);
        p.Serialize(ref b);
        return b.GetBuffer();
    }

    static void Same(EFProperty p)
    {
        Assert.Equal(-7, p.GetValue<int>("i"));
        Assert.Equal(5000000000L, p.GetValue<long>("l"));
        Assert.Equal(1.5f, p.GetValue<float>("f"));
        Assert.Equal(2.25, p.GetValue<double>("d"));
        Assert.Equal("tank", p.GetValue<string>("s"));
    }

    [Fact]
    public void PropertySerializesAndDeserializesIntoAnEqualOne()
    {
        var buffer = new EFBuffer(0);
        Bag().Serialize(ref buffer);
        var back = new EFProperty();
        // "old" is put on the target before DeSerialize so the later HasKey check shows that
        // reading replaces the whole content instead of merging into it.
        back.SetValue("old", 1);
        back.DeSerialize(ref buffer);
        Same(back);
        Assert.False(back.HasKey("old"));
        // Serializing the restored bag again must give the same bytes, so keys, order and encoding
        // all survive the round trip.
        Assert.Equal(buffer.GetBuffer(), Bytes(back));
        // The stream's first 4 + S_FLAG_ST.Length bytes must equal what a new EFBuffer built with
        // that flag holds.
        Assert.Equal(new EFBuffer(0, EFProperty.S_FLAG_ST).GetBuffer(), buffer.GetBuffer().Take(4 + EFProperty.S_FLAG_ST.Length));
    }

    [Fact]
    public void CopiesCarryTheValues()
    {
        EFProperty p = Bag(), clone;
        p.DeepCopyToNew(out clone);
        // The source is changed after DeepCopyToNew, so the clone passing Same shows the two share
        // no values.
        p.SetValue("i", 1);
        p.SetValue("s", "x");
        Same(clone);
        Assert.Equal(Bytes(Bag()), Bytes(clone));

        var other = new EFProperty();
        other.SetValue("i", 3);
        other.SetValue("mine", 4);
        // With false, keys already on the target keep their values ("i" stays 3) and only missing
        // keys are added. With true the target becomes an exact copy, so "mine" is dropped.
        clone.CopyTo(ref other, false);
        Assert.Equal(3, other.GetValue<int>("i"));
        Assert.Equal(4, other.GetValue<int>("mine"));
        Assert.Equal("tank", other.GetValue<string>("s"));
        clone.CopyTo(ref other, true);
        Same(other);
        Assert.False(other.HasKey("mine"));

        var kinds = new EFProperty();
        var hash = new StringHashMap<int, long>();
        hash.Add("gold", 5);
        kinds.SetValue("names", new List<string> { "a" });
        kinds.SetValue("map", new Dictionary<int, int> { { 1, 2 } });
        kinds.SetValue("hash", hash);
        kinds.CopyTo(ref other, true);
        string name = null;
        EF_SYS_TYPES kind = EF_SYS_TYPES.EF_TYPE_NONE;
        // The two overloads give the type as a name string and as an EF_SYS_TYPES kind.
        Assert.True(other.GetValueType("names", ref name) && other.GetValueType("names", ref kind));
        Assert.Equal(("List.System.String", EF_SYS_TYPES.EF_TYPE_LIST_STRING), (name, kind));
        Assert.Equal(2, other.GetValue<Dictionary<int, int>>("map")[1]);
        Assert.Equal(5, other.GetValue<StringHashMap<int, long>>("hash")["gold"]);
    }

    [Fact]
    public void MissingKeysOtherTypesAndShortBuffersFail()
    {
        var p = Bag();
        Assert.Throws<EF_EXCEPTION_PROPERTY>(() => p.GetValue<int>("none"));
        // Cutting the stream to 30 bytes leaves it incomplete, and Deserialize must return -1
        // without throwing.
        byte[] shortBuffer = Bytes(p).Take(30).ToArray();
        Assert.Equal(-1, Utility_Serialize.Deserialize(ref p, ref shortBuffer, 0));
        p.SetValue("list", new List<int> { 1 });
        // A List<int> value makes TotalBufferSize throw.
        Assert.Throws<EF_EXCEPTION_PROPERTY>(() => p.TotalBufferSize());
        var q = new EFProperty();
        // The int is set with an explicit type argument, and serializing is expected to throw,
        // while the ints Bag sets serialize.
        q.SetValue<int>("generic", 1);
        Assert.Throws<EF_EXCEPTION_PROPERTY>(() => Bytes(q));
    }

    [Fact]
    public void StringHashMapAddsFindsSetsAndRemoves()
    {
        var map = new StringHashMap<int, long>();
        map.Add("gold", 5);
        map.Set("gold", 6);
        map["bomb"] = 2;
        int v = 0;
        Assert.True(map.Find("gold", ref v));
        Assert.Equal(6, v);
        Assert.Equal(2, map["bomb"]);
        map.Remove("gold");
        Assert.False(map.Find("gold"));
        // A removed or unknown key reads as 0 through the indexer instead of throwing.
        Assert.Equal(0, map["gold"]);
        Assert.Equal(new List<string> { "bomb" }, map.GetKeys());
    }
}
