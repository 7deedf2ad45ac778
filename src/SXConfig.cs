//---------------------------------
//---------------------------------
//

//---------------------------------
//---------------------------------
//

using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO.Compression;

/// <summary>
/// Compare against the string values, which can differ from the member names: SCENE is
/// "STATIC_SCENE" and TRIGGER_AERA is "TRIGGER_AREA".
/// </summary>
public class EF_TAGS
{
    public const string FRIEND = "FRIEND";
    public const string ENEMY = "ENEMY";
    public const string SCENE = "STATIC_SCENE";
    public const string EMITTER = "EMITTER";
    public const string EMITTER_ENEMY = "EMITTER_ENEMY";
    public const string EMITTER_FRIEND = "EMITTER_FRIEND";
    public const string USELESS = "USELESS";
	public const string TRIGGER_AERA = "TRIGGER_AREA";
};


public class EF_EXCEPTION_SERIALIZE : Exception
{
    public string err = string.Empty;
    public EF_EXCEPTION_SERIALIZE(string s)
    {
        // The text is kept only in err; the base Exception is built without it, so Message does
        // not carry it.
        err = s;
    }
};

//
public class F_BASE_OBJ
{
    //
    public F_BASE_OBJ()
    {
    }
    //
    public void DeepCopyToNew<TYPE>(out TYPE t) where TYPE : F_BASE_OBJ
    {
        // The result is Clone() as TYPE, so it is null when Clone returns null, as the base does,
        // or returns another type.
        t = Clone() as TYPE;
    }
    //
    //
    protected virtual F_BASE_OBJ Clone()
    {
        return null;
    }
    //
    public  virtual string TypeString() { return this.GetType().FullName; }
    /// <summary>
    /// ResetData and Release do nothing by default; EFProperty overrides Release to clear its maps.
    /// </summary>
    public virtual void ResetData() { return; }
    public virtual void Release() { return; }
};

public class F_TYPE_BASE : F_BASE_OBJ
{
    //
	public byte state;
	/// <summary>
	/// EFProperty's setters assign this tag, and TotalBufferSize sizes payloads by it. Clone
	/// overrides do not copy it.
	/// </summary>
	public EF_SYS_TYPES data_type = EF_SYS_TYPES.EF_TYPE_NONE;
    //
    public F_TYPE_BASE() { }
    public override string TypeString() { return "F_TYPE_BASE"; }
	protected override F_BASE_OBJ Clone()
	{
		return new F_TYPE_BASE ();
	}
};
//
//
//
public class F_TYPE<T> : F_TYPE_BASE
{
    //
	public T data;
    //
    public bool empty = true;
    //
    protected F_TYPE() { }
    public override string TypeString() { return "F_TYPE." + typeof(T).ToString(); }
	protected override F_BASE_OBJ Clone()
	{
		//
		F_TYPE<T> t = new F_TYPE<T>();
		t.empty = false;
		return t;	
	}
};
//
public class F_TYPE_T<T> : F_TYPE<T> where T : struct
{
    //
    public F_TYPE_T() { }
    //
    public F_TYPE_T(T v0)
    {
        // Only the value constructors and Clone overrides set empty to false. EFProperty's setters
        // use the parameterless constructors, so their entries keep empty true.
        data = v0;
        empty = false;
    }
    //
    public override string TypeString() { return "F_TYPE_T." + typeof(T).ToString(); }
	protected override F_BASE_OBJ Clone()
	{
		// T is a struct, so the clone gets its own copy of the value.
		F_TYPE_T<T> t = new F_TYPE_T<T>(data);
		t.empty = false;
		return t;
	}
};
//
//
//
public class F_TYPE_C<T> : F_TYPE<T> where T :F_BASE_OBJ
{
    //
    public F_TYPE_C() { }
    //
    public F_TYPE_C(T v0)
    {
        // The held object is a clone of v0, made through its Clone override. A null v0 throws, and
        // a Clone that returns null leaves data null.
        v0.DeepCopyToNew<T>(out data);
        empty = false;
    }
    //
    public override string TypeString() { return "F_TYPE_C." + data.TypeString(); }
    protected override F_BASE_OBJ Clone()
    {
		return new F_TYPE_C<T>(data);
    }
};
//
//
//
//
public class F_TYPE_LIST<T> : F_TYPE<List<T>>
{
    //
    public F_TYPE_LIST() { }
    //
    public F_TYPE_LIST(List<T> v0)
    {
        // The list is copied, but its elements are shared when they are reference types. A null v0
        // makes the List constructor throw ArgumentNullException.
        data = new List<T>(v0);
        empty = false;
    }
    //
    public override string TypeString() { return "F_TYPE_LIST." + typeof(T).ToString(); }
    protected override F_BASE_OBJ Clone()
    {
		return new F_TYPE_LIST<T>(data);
    }
};

//
//
//
public class F_TYPE_MAP<T, Y> : F_TYPE<Dictionary<T, Y>>
{
    //
    public F_TYPE_MAP() { }
    //
    public F_TYPE_MAP(Dictionary<T, Y> v0)
    {
        // The copy uses the default key comparer, not the source's, and its values are shared
        // references.
        data = new Dictionary<T, Y>(v0);
        empty = false;
    }
    //
    public override string TypeString() { return "F_TYPE_MAP." + typeof(T).ToString()  + "." + typeof(Y).ToString(); }
    protected override F_BASE_OBJ Clone()
    {
		return new F_TYPE_MAP<T, Y>(data);
		
    }
  
};
//
//
//
public class F_TYPE_HASH_MAP<T> : F_TYPE<StringHashMap<T, long>>
{
    //
    public F_TYPE_HASH_MAP() { }
    //
    public F_TYPE_HASH_MAP(StringHashMap<T, long> v0)
    {
        // Entries are copied with Set into a new map, so the map is new but its values are the
        // same references.
        data = new StringHashMap<T, long>();
        v0.CopyTo(ref data);
        empty = false;
    }
    //
    public override string TypeString() { return "F_TYPE_HASH_MAP." + typeof(T).ToString(); }
    protected override F_BASE_OBJ Clone()
    {
		return new F_TYPE_HASH_MAP<T>(data);
    }

};


//
public class F_TYPE_STR : F_TYPE<string>
{
    //
    public F_TYPE_STR() { }
    //
    public F_TYPE_STR(string v0)
    {
        data = v0;
        empty = false;
    }
    //
    public override string TypeString() { return "F_TYPE_STR"; }
    protected override F_BASE_OBJ Clone()
    {
		return new F_TYPE_STR(data);
    }
};
//
//
//
public class F_ATT_TYPE<T> : F_TYPE_BASE
{
    //
    public T base_data;
    /// <summary>
    /// For float attributes EFProperty.GetATT_Value returns base_data + fix_data. SetATT_Value
    /// overwrites the base alone, or the base and the fix together.
    /// </summary>
    public T fix_data;
    public bool empty;
    //
    public int type;
    public int target;
    public object userData;
    //
    public object p0, p1, p2, p3, p4, p5, p6, p7;
    //
    //
    protected F_ATT_TYPE()
    {
    }
    //
    public override string TypeString() { return "F_ATT_TYPE."+typeof(T).ToString(); }
	protected override F_BASE_OBJ Clone()
	{
		return new F_ATT_TYPE<T>();
	}
};
//
public class F_ATT_TYPE_T<T> : F_ATT_TYPE<T> where T:struct
{
    //
    public F_ATT_TYPE_T()
    {
        empty = true;
    }
    //
    public F_ATT_TYPE_T(T v0, T v1)
    {
        base_data = v0;
        fix_data = v1;
        empty = false;
    }
    //
    public override string TypeString() { return "F_ATT_TYPE_T." + typeof(T).ToString(); }
	protected override F_BASE_OBJ Clone()
	{
		// Only base_data and fix_data are copied. type, target, userData, p0–p7 and data_type
		// start at their defaults.
		return new F_ATT_TYPE_T<T>(base_data, fix_data);
	}
	
};

//
//
public class F_ATT_TYPE_STR : F_ATT_TYPE<string>
{
    //
    public F_ATT_TYPE_STR()
    {
        empty = true;
    }
    //
    public F_ATT_TYPE_STR(string v0, string v1)
    {
        base_data = v0;
        fix_data = v1;
        empty = false;
    }
    //
    public override string TypeString() { return "F_ATT_TYPE_T." + typeof(string).ToString(); }
	protected override F_BASE_OBJ Clone()
	{
		// As with the generic attribute, only the two string values carry over to the clone.
		return new F_ATT_TYPE_STR(base_data, fix_data);
	}
};
//
//
//
public class StringUtility
{
    /// <summary>
    /// Each character shifts the hash left by 4 and adds the char. If any of bits 28–31 are set,
    /// they are folded down by 24 and XORed in, then cleared. For example, "A" gives 65 and "AB"
    /// gives 65*16+66 = 1106. An empty string gives 0.
    /// </summary>
    public static long StringHash_1(string str)
    {
        long v = 0;
        foreach (char c in str)
        {
            long value = (v << 4) + c;
            long g = value & 0xF0000000L;
            if (g != 0)
            {
                value ^= (g >> 24);
                value ^= g;
            }
            v = value;

        }
        return v;
    }
    //
    public static long StringHash_64bit_M2(string str)
    {
        // The 32-bit string hash code is widened to long; StringHashMap does not use this method.
        return str.GetHashCode();
    }
}
public class FHashMap<KEY,VALUE> : F_BASE_OBJ
{
    /// <summary>
    /// StringHashMap keys this dictionary by name hash alone, so two names with equal hashes share
    /// one slot.
    /// </summary>
    private  Dictionary<KEY, VALUE> m_StringHashData = new Dictionary<KEY, VALUE>();
    //
    public FHashMap()
    {
        
    }
    //
	protected Dictionary<KEY, VALUE> _DataPTR()
    {
        return m_StringHashData;
    }
    //
	protected void _Add( KEY k, VALUE v)
    {
        // Dictionary.Add throws ArgumentException if the key already exists.
        m_StringHashData.Add(k, v);
    }
    //
	protected void _Set(KEY k, VALUE v)
    {
        // Absent keys are ignored; _Set never inserts.
        if (m_StringHashData.ContainsKey(k))
        {
            m_StringHashData[k]=v;
        }
    }
    //
	protected void _RemoveByKey( KEY k)
    {
        if (m_StringHashData.ContainsKey(k))
        {
            m_StringHashData.Remove(k);
        }
    }
    //
	protected bool _Find(KEY k)
    {
        if (m_StringHashData.ContainsKey(k))
        {
            return true;
        }
        return false;
    }
    //
    //
	protected bool _Find(KEY k , ref VALUE ret)
    {
        // ret is left untouched when the key is absent.
        if (m_StringHashData.ContainsKey(k))
        {
            ret = m_StringHashData[k];
            return true;
        }
        return false;
    }
    //
	protected int _Count()
    {
        return m_StringHashData.Count;
    }
    //
	protected void _Clear()
    {
        m_StringHashData.Clear();
    }
    //
    //
    public Dictionary<KEY, VALUE> GetDictionary()
    {
        return m_StringHashData;
    }
}
//
//
public class StringHashMapST<T>
{
    //
    public string key;
    /// <summary>
    /// The original name is kept beside the data because the dictionary key is only its hash.
    /// GetKeys, CopyTo and EFProperty's enumerations read the name from here.
    /// </summary>
    public T data;
    //
    public StringHashMapST()
    {
    }
}; 
//
public class StringHashMap<VALUE,TWRAPPER> : FHashMap<Int64,StringHashMapST<VALUE>>
{
    //
    public StringHashMap()
    {
    }
    //
    //
    public int Count
    {
        get {return _Count (); } 
    }
    //
    //
    public void Add( string key , VALUE v)
    {
        var stru = new StringHashMapST<VALUE>();
        stru.key = key;
        stru.data = v;
        //
        Int64 keyID = StringUtility.StringHash_1(key);
        // A name already present, or another name with the same hash, makes this throw
        // ArgumentException.
        _Add( keyID , stru);
    }
    //
    public void RemoveByString(string key)
    {
        Int64 keyID = StringUtility.StringHash_1(key);
        _RemoveByKey(keyID);
    }
    public void Remove(string key)
    {
        RemoveByString(key);
    }
    //
    public void Set(string key, VALUE v)
    {
        // Set updates an existing entry in place or adds a new one, unlike SetValue, which only
        // updates.
        Int64 keyID = StringUtility.StringHash_1(key);
        StringHashMapST<VALUE> stru_value = null;
        if (_Find(keyID, ref stru_value))
        {
            stru_value.data = v;
        }
        else
        {
            Add(key, v);
        }
    }
    //
    public bool Find(string key)
    {
        Int64 keyID = StringUtility.StringHash_1(key);
        return _Find(keyID);
    }
    //
    public bool Find(string key, ref VALUE v)
    {
        Int64 keyID = StringUtility.StringHash_1(key);
        StringHashMapST<VALUE> stru_value = null;
        if (_Find(keyID, ref stru_value))
        {
            v = stru_value.data;
            return true;
        }
        return false;
    }
    //
    public bool ContainsKey(string key)
    {
        return Find(key);
    }
	//
	public VALUE this[string key]{
		get{
			// A miss returns default(VALUE), null for reference types, instead of throwing. The
			// setter goes through Set, so it also inserts.
			VALUE value = default(VALUE);
			if(Find (key , ref value)){
				return value;
			}
			return value;
		}
		set{
			Set (key, value);
		}
	}
    //
    public List<string> GetKeys()
    {
        List<string> allKeys = new List<string>();
        Dictionary<Int64, StringHashMapST<VALUE>> map = GetDictionary();
        foreach(var it in map)
        {
            allKeys.Add(it.Value.key);
        }
        return allKeys;
    }
    //
    public bool TryGetValue(string key, ref VALUE v)
    {
        return Find(key, ref v);
    }
    public VALUE GetValue(string key)
    {
        // A miss returns default(VALUE). EFProperty's update paths call this only after
        // ContainsKey succeeds.
        VALUE t = default(VALUE);
        if(TryGetValue(key ,ref t))
        {
            return t;
        }else
        {
            return t;
        }
    }
    public void SetValue(string key, VALUE v)
    {
        Int64 keyID = StringUtility.StringHash_1(key);
        StringHashMapST<VALUE> stru_value = null;
        // A missing key is silently ignored, which is why EFProperty.SetValue_Orig adds a
        // placeholder first.
        if (_Find(keyID, ref stru_value))
        {
            stru_value.data = v;
        }
    }
    //
    public Dictionary<Int64, StringHashMapST<VALUE>> GetDataPTR()
    {
        return _DataPTR();
    }
    //
    public void Clear()
    {
        _Clear();
    }
    //
    public void CopyTo(ref StringHashMap<VALUE, TWRAPPER> other)
    {
        // A null other makes this do nothing. Same-named entries in other are overwritten through
        // Set, other keys stay, and values are shared references.
        if (other != null)
        {
            foreach (var it in _DataPTR())
            {
                other.Set(it.Value.key, it.Value.data);
            }
        }
    }
    //

}
