//---------------------------------
// EFConfig - Property
//-----------2016.2.25-------------
// just a property class 
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
//---------------------------------
//---------------------------------
//---------------------------------


//
public class EFProperty :F_BASE_OBJ, EFSerialize<EFProperty>
{
    //firend properties
    private StringHashMap<F_TYPE_BASE,long>  m_Values;
    private StringHashMap<string, long> m_Values_Type;
    //
    #region EFSerialize<EFProperty>
    //
    public static string S_FLAG_ST = "EF-S-ST";
    public static string S_FLAG_ED = "EF-S-ED";
    public override string TypeString() { return "EFProperty";}
    /// <summary>
    /// Clear empties both maps together. DeSerialize calls it before reading, Release calls it, and
    /// CopyTo calls it on the target when clearOther is true.
    /// </summary>
    public void Clear()
    {
        m_Values.Clear();
        m_Values_Type.Clear();
    }
    //
    //Format
    //-----------------------
    //String  S_FLAG_ST size-four
    //int     EFProperty size
    //---------Map-----------
    //int     DataSize size-four
    //---------Real Data-----------
    //---------int Size
    //int     Key Size
    //string  Key
    //int     Value Size
    //byte    Value Type Info<compressed>
    //T       Value
    //int     6 <Default>
    //---------Real Data-----------
    //---------EFPropery types must be three types and there sub-structures--------
    //---------string    key-size (1)    (value*)<string>
    //---------EFProper  key-size (15)   (value*)<EFProperty>
    //---------int       key-size (20)   (value*)<int>
    //---------bool      key-size (24)   (value*)<bool>
    //
    //String  S_FLAG_ED size-four
    //-----------------------
    public void Serialize(ref EFBuffer buffer)
    {
        // A null buffer makes Serialize return without writing anything.
        if(buffer == null)
            return;
        //
        int buffer_size = TotalHeaderSize() + TotalBufferSize();
        // With the current markers the header alone is 26 bytes (4+7+4+4+7), so even an empty
        // property gets a buffer. TotalBufferSize throws for any entry that is not int, long,
        // float, double or string, so Serialize fails on lists, maps, complex and generic entries.
        if(buffer_size <= 0)
            return;
        // The two size methods only decide how large the buffer is; Utility_Serialize.Serialize
        // writes the bytes, starting at offset 0.
        buffer.AllocBuffer(buffer_size);
        byte[] ref_buffer = buffer.GetBuffer();
        //
        EFProperty self = this;    
        Utility_Serialize.Serialize(ref self, ref ref_buffer, 0);
    }
    //
    public void DeSerialize(ref EFBuffer buffer)
    {
        // Clear runs before reading, so entries already held by this property do not survive a
        // DeSerialize.
        if(buffer == null)
            return;
        //
        Clear();
        //
        //
        byte[] ref_buffer = buffer.GetBuffer();
        //
        EFProperty self = this;
        Utility_Serialize.Deserialize(ref self, ref ref_buffer, 0);
    }
    //
    public override void Release()
    {
        Clear();
    }
    public void Reset()
    {

    }
    //
    //
    #endregion

    

    //
    //This class is a high performance class but type-cast every get
    //Prepare For FHashMap
    public EFProperty()
    {
        // Both maps are created here. Every insert adds one entry to each map under the same name,
        // so the two maps stay keyed alike.
        m_Values = new StringHashMap<F_TYPE_BASE, long>();
        m_Values_Type = new StringHashMap<string, long>();
    }

    /// <summary>
    /// For each entry the size is a 4-byte key length, the key's character count, a 4-byte value
    /// size, and a payload chosen by data_type. For example, key "hp" with an int gives 4+2+4+4 =
    /// 14, and key "n" with string "abc" gives 4+1+4+4+3 = 16.
    /// </summary>
    public int TotalBufferSize()
    {
        int total = 0;
        //
        foreach (var it in m_Values.GetDataPTR())
        {
            //----------key----------
			total += 4;
			total += it.Value.key.Length;
            //
            //
            //--------------
            //
            //----------value datasize----------
			total += 4;
            //
            //
            if (it.Value.data.data_type == EF_SYS_TYPES.EF_TYPE_INT)
            {
				total += 4;
            }
            else if (it.Value.data.data_type == EF_SYS_TYPES.EF_TYPE_LONG)
            {
				total += 8;
            }
            else if (it.Value.data.data_type == EF_SYS_TYPES.EF_TYPE_FLOAT)
            {
				total += 4;
            }
            else if (it.Value.data.data_type == EF_SYS_TYPES.EF_TYPE_DOUBLE)
            {
				total += 8;
            }
            else if (it.Value.data.data_type == EF_SYS_TYPES.EF_TYPE_STRING)
            {
              
				total += 4;
				// String entries are created as F_TYPE_STR by SetValue(string, string), and by
				// F_TYPE_STR.Clone in CopyTo, so this cast matches them.
				F_TYPE_STR t = it.Value.data as F_TYPE_STR;
				total += t.data.Length;
            }
            else
            {
                // The choice depends on data_type, not on the wrapper class. A struct stored
                // through the generic SetValue<T> is tagged EF_TYPE_NON_NULL and ends up here.
                throw new EF_EXCEPTION_PROPERTY("contains other types, can not calc total buffer size ....");
            }
        }
        //
        //
        return total;
    }
    //
    //EFProperty S_FLAG_ST || EFProperty value
    public int TotalHeaderSize()
    {
        // The total is a 4-byte length plus S_FLAG_ST, two 4-byte ints, and a 4-byte length plus
        // S_FLAG_ED. It reads the markers' current Length each time.
        int total = 0;
        total += 4;
        total += S_FLAG_ST.Length;
		total += 4;
		total += 4;
        total += S_FLAG_ED.Length;
        return total;
    }
    //
    public bool ContainsKey(string name)
    {
        // ContainsKey and HasKey both check only m_Values.
        return m_Values.ContainsKey(name);
    }
    //
    public int GetDataCount()
    {
        return m_Values.Count;
    }
    public bool HasKey(string key)
    {
        return m_Values.ContainsKey(key);
    }
    //
    //
    //---------------------------
    //---------------------------
    //---------------------------
    //
    //Set Func 0       
    //
    protected void _SetValue<T>(string name, T data , EF_SYS_TYPES data_type) where T : struct
    {
        // The first set creates an F_TYPE_T and records typeof(T).ToString(), for example
        // "System.Int32". Later sets only overwrite data, so data_type and the type name keep
        // their values from the first insertion. If the name holds another wrapper class, the
        // as-cast gives null and the assignment throws NullReferenceException.
        if(m_Values.ContainsKey(name) == false)
        {
            F_TYPE<T> type = new F_TYPE_T<T>();
            type.data = data;
            type.data_type = data_type;
            //
            m_Values.Add(name,type);
            m_Values_Type.Add(name, typeof(T).ToString());
        }else
        {
            F_TYPE<T> type = m_Values.GetValue(name) as F_TYPE<T>;
            type.data = data;
        }
    }
    //
    public void SetValue<T>(string name, T data) where T : struct
    {
        // Plain int, long, float and double arguments bind to the non-generic overloads below.
        // This path applies only to other structs or to explicit type arguments, and tags them
        // EF_TYPE_NON_NULL.
        _SetValue<T>(name, data, EF_SYS_TYPES.EF_TYPE_NON_NULL);
    }
    public void SetValue(string name, int data)
    {
        _SetValue<int>(name, data, EF_SYS_TYPES.EF_TYPE_INT);
    }
    public void SetValue(string name, long data)
    {
        _SetValue<long>(name, data, EF_SYS_TYPES.EF_TYPE_LONG);
    }
    public void SetValue(string name, float data)
    {
        _SetValue<float>(name, data, EF_SYS_TYPES.EF_TYPE_FLOAT);
    }
    public void SetValue(string name, double data)
    {
        _SetValue<double>(name, data, EF_SYS_TYPES.EF_TYPE_DOUBLE);
    }
    
    //Set Func 1
    //
    protected void _SetValue<T>(string name, F_BASE_OBJ data, EF_SYS_TYPES data_type) where T : F_BASE_OBJ ,new ()
    {
        // The wrapper holds the caller's object itself, not a copy. If data is not a T, it stores
        // null. A null data throws when TypeString is called on it.
        if (m_Values.ContainsKey(name) == false)
        {
            F_TYPE<T> type = new F_TYPE_C<T>();
            type.data = data as T;
            type.data_type = data_type;
            
            //
            m_Values.Add(name, type);
            m_Values_Type.Add(name, data.TypeString());
        }
        else
        {
            F_TYPE<T> type = m_Values.GetValue(name) as F_TYPE<T>;
            type.data = data as T;
        }
    }
    //
    public void SetValue<T>(string name, F_BASE_OBJ data) where T : F_BASE_OBJ, new()
    {
        _SetValue <T>(name, data, EF_SYS_TYPES.EF_TYPE_COMPLEX);
    }
    
    //Set Func 2
    //
    public void SetValue(string name, string data)
    {
        // The string reference is stored as given. The recorded type name is "System.String".
        if (m_Values.ContainsKey(name) == false)
        {
            //
            F_TYPE_STR type = new F_TYPE_STR();
            type.data = data;
            type.data_type = EF_SYS_TYPES.EF_TYPE_STRING;
            //
            m_Values.Add(name, type);
            m_Values_Type.Add(name, typeof(string).ToString());
        }
        else
        {
            F_TYPE_STR type = m_Values.GetValue(name) as F_TYPE_STR;
            type.data = data;
        }
    }
    
    //Set Func 3
    //
    protected void _SetValue<T>(string name, List<T> data, EF_SYS_TYPES data_type)
    {
        // The caller's list is stored by reference, so later changes to it show through this
        // property. The type name is "List." plus the element type, for example
        // "List.System.Int32".
        if (m_Values.ContainsKey(name) == false)
        {
            F_TYPE_LIST<T> type = new F_TYPE_LIST<T>();
            type.data = data;
            type.data_type = data_type;
            //
            m_Values.Add(name, type);
            m_Values_Type.Add(name, "List." + typeof(T).ToString());
        }
        else
        {
            F_TYPE_LIST<T> type = m_Values.GetValue(name) as F_TYPE_LIST<T>;
            type.data = data;
        }
    }
    //
    public void SetValue<T>(string name, List<T> data)
    {
        _SetValue<T>(name, data, EF_SYS_TYPES.EF_TYPE_LIST_GENERIC);
    }
    public void SetValue(string name, List<int> data)
    {
        _SetValue<int>(name, data, EF_SYS_TYPES.EF_TYPE_LIST_INT);
    }
    public void SetValue(string name, List<float> data)
    {
        _SetValue<float>(name, data, EF_SYS_TYPES.EF_TYPE_LIST_FLOAT);
    }
    public void SetValue(string name, List<string> data)
    {
        _SetValue<string>(name, data, EF_SYS_TYPES.EF_TYPE_LIST_STRING);
    }
   
    //Set Func 4
    //
    protected void _SetValue<T, Y>(string name, Dictionary<T, Y> data , EF_SYS_TYPES data_type)
    {
        // The recorded type name includes only the key type, so maps with equal key types but
        // different value types get the same name.
        if (m_Values.ContainsKey(name) == false)
        {
            F_TYPE_MAP<T, Y> type = new F_TYPE_MAP<T, Y>();
            type.data = data;
            type.data_type = data_type;
            //
            m_Values.Add(name, type);
            m_Values_Type.Add(name, "Map." + typeof(T).ToString());
        }
        else
        {
            F_TYPE_MAP<T, Y> type = m_Values.GetValue(name) as F_TYPE_MAP<T, Y>;
            type.data = data;
        }
    }
    //
    public void SetValue<T, Y>(string name, Dictionary<T, Y> data)
    {
        _SetValue<T, Y>(name, data, EF_SYS_TYPES.EF_TYPE_MAP_GENERIC);
    }
    
    //Set Func 5
    protected void _SetValue<T>(string name, StringHashMap<T, long> data, EF_SYS_TYPES data_type)
    {
        // Like the list path, this stores the caller's map instance, with the type name prefixed
        // by "Hash Map.".
        if (m_Values.ContainsKey(name) == false)
        {
            F_TYPE_HASH_MAP<T> type = new F_TYPE_HASH_MAP<T>();
            type.data = data;
            type.data_type = data_type;
            //
            m_Values.Add(name, type);
            m_Values_Type.Add(name, "Hash Map." + typeof(T).ToString());
        }
        else
        {
            F_TYPE_HASH_MAP<T> type = m_Values.GetValue(name) as F_TYPE_HASH_MAP<T>;
            type.data = data;
        }
    }
    //
    public void SetValue<T>(string name, StringHashMap<T, long> data)
    {
        _SetValue<T>(name, data, EF_SYS_TYPES.EF_TYPE_HASH_MAP_GENERIC);
    }
    //
    public void SetValue(string name, StringHashMap<int, long> data)
    {
        _SetValue<int>(name, data, EF_SYS_TYPES.EF_TYPE_HASH_MAP_INT);
    }
    //
    public void SetValue(string name, StringHashMap<float, long> data)
    {
        _SetValue<float>(name, data, EF_SYS_TYPES.EF_TYPE_HASH_MAP_FLOAT);
    }
    //
    public void SetValue(string name, StringHashMap<string, long> data)
    {
        _SetValue<string>(name, data, EF_SYS_TYPES.EF_TYPE_HASH_MAP_STRING);
    }

    //Get Func 0
    //have to be F_TYPE_BASE definend
    public bool GetValue_Orig<T>(string name, ref T data) where T : F_TYPE_BASE
    {
        // This returns true whenever the name exists, even when the entry is not a T; in that case
        // data becomes null.
        F_TYPE_BASE res = null;
        if (m_Values.TryGetValue(name, ref res))
        {
            data = res as T;
            return true;
        }
        else
            return false;
    }
    //
    public void SetValue_Orig<T>(string name, T data) where T : F_TYPE_BASE, new()
    {
        // StringHashMap.SetValue only updates existing keys, so a placeholder new T() is added
        // first and then replaced by data. The recorded name is typeof(T), which CopyTo overwrites
        // afterwards.
        if (m_Values.ContainsKey(name) == false)
        {
            m_Values.Add(name, new T ());
            m_Values_Type.Add(name, typeof(T).ToString());
        }
        m_Values.SetValue(name, data);
    }
    
    //Get Func 1
    //high efficencicy
    //Not Prepare for Extendability

    //
    public bool GetValue<T>(string name, ref T data)
    {
        //
        F_TYPE_BASE res = null;
        // T must be the wrapped data type. SetValue(name, 5) stores F_TYPE_T<int>, so
        // GetValue<int> works, while GetValue<long> gets a null inst and throws
        // NullReferenceException. A List<int> entry is read with GetValue<List<int>>.
        if (m_Values.TryGetValue(name, ref res))
        {
            //
            F_TYPE<T> inst = res as F_TYPE<T>;
            data = inst.data;
            //
            return true;
        }
        else
            return false;
    }
    //
    public T GetValue<T>(string name)
    {
        //
        F_TYPE_BASE res = null;
        // Unlike the ref overload, a missing name throws EF_EXCEPTION_PROPERTY instead of
        // returning false.
        if (m_Values.TryGetValue(name, ref res))
        {
            //
            F_TYPE<T> inst = res as F_TYPE<T>;
            //
            return inst.data;
        }else
            throw new EF_EXCEPTION_PROPERTY("Not Exist Value!");
    }



    /**
     * Gets the stored type name of a value
     * ======================
     * @return false if the value does not exist
     * @param name
     * @param v_type
     */
    public bool GetValueType(string name, ref string v_type)
    {
        //
        string res = null;
        // The result is the type name recorded when the name was first inserted, or the one CopyTo
        // copied over.
        if (m_Values_Type.TryGetValue(name, ref res))
        {
            //
            v_type = res;
            //
            return true;
        }
        else
            return false;
    }

    //
    public bool GetValueType(string name, ref EF_SYS_TYPES v_type)
    {
        if(m_Values.ContainsKey(name))
        {
            // The indexer returns default on a miss, so the ContainsKey check above keeps this
            // from dereferencing null.
            v_type = m_Values[name].data_type; 
            return true;
        }
        //
        return false;
    }






    //F_ATT_TYPE<float>
    //Convenient Functions
    public float GetATT_Value(string name)
    {
        //
        F_TYPE_BASE res = null;
        // This expects an F_ATT_TYPE_T<float> stored through SetValue<F_ATT_TYPE_T<float>>, which
        // wraps it in F_TYPE_C, an F_TYPE of that type. The result is base plus fix: base 10 and
        // fix 2.5 give 12.5. A missing name gives 0, which looks the same as a real zero sum.
        if (m_Values.TryGetValue(name, ref res))
        {
            //
            F_TYPE<F_ATT_TYPE_T<float>> inst = res as F_TYPE<F_ATT_TYPE_T<float>>;
            //
            return inst.data.base_data + inst.data.fix_data;
        }else
            return 0.0f;
    }
    //
    public bool GetATT_Value(string name, ref float ret)
    {
        //
        F_TYPE_BASE res = null;
        if (m_Values.TryGetValue(name, ref res))
        {
            //
            F_TYPE<F_ATT_TYPE_T<float>> inst = res as F_TYPE<F_ATT_TYPE_T<float>>;
            //
            ret = inst.data.base_data + inst.data.fix_data;
            // The bool overload tells a missing name apart from a sum of zero.
            return true;
        }
        else
        {
            ret = 0.0f;
            return false;
        }
    }
    //
    public bool SetATT_Value(string name, float data)
    {
        //
        F_TYPE_BASE res = null;
        if (m_Values.TryGetValue(name, ref res))
        {
            //
            F_TYPE<F_ATT_TYPE_T<float>> inst = res as F_TYPE<F_ATT_TYPE_T<float>>;
            // Only base_data changes and fix_data is kept. A missing name is not created; the
            // method returns false.
            inst.data.base_data = data;
            //
            return true;
        }
        else
            return false;
    }
    //
    public bool SetATT_Value(string name, float data, float fix)
    {
        //
        F_TYPE_BASE res = null;
        if (m_Values.TryGetValue(name, ref res))
        {
            //
            F_TYPE<F_ATT_TYPE_T<float>> inst = res as F_TYPE<F_ATT_TYPE_T<float>>;
            inst.data.base_data = data;
            inst.data.fix_data = fix;
            //
            return true;
        }
        else
            return false;
    }

    //
    //
    public void GetDataPTR(out Dictionary<long, StringHashMapST<F_TYPE_BASE>> data, out Dictionary<long, StringHashMapST<string>> type)
    {
        // These are the live dictionaries, keyed by name hash. Changes made through them change
        // this property directly.
        data = m_Values.GetDataPTR();
        type = m_Values_Type.GetDataPTR();
    }
    //
    public void GetKeys(ref List<string> allKeys)
    {
        //
        Dictionary<long, StringHashMapST<F_TYPE_BASE>> map = m_Values.GetDataPTR();
        // Keys are appended to the caller's list without clearing it. A null list throws here,
        // unlike in GetDataValueList.
        foreach(var it in map)
        {
            allKeys.Add(it.Value.key);
        }
    }
    //
    //
    public void GetDataValueList(ref List<F_TYPE_BASE> list)
    {
        if (list == null)
            return;
        //
        Dictionary<long, StringHashMapST<F_TYPE_BASE>> map = m_Values.GetDataPTR();
        foreach (var it in map)
        {
            list.Add(it.Value.data);
        }

    }
    //
    public void GetDataValueList(ref List<StringHashMapST<F_TYPE_BASE>> list)
    {
        if (list == null)
            return;
        //
        Dictionary<long, StringHashMapST<F_TYPE_BASE>> map = m_Values.GetDataPTR();
        foreach (var it in map)
        {
            // The live StringHashMapST entries are added, so editing their data changes this
            // property.
            list.Add(it.Value);
        }
    }
    //
    //
    public void GetDataTypeValueList(ref List<string> list)
    {
        //
        Dictionary<long, StringHashMapST<string>> map = m_Values_Type.GetDataPTR();
        // Type names come from m_Values_Type's own dictionary, enumerated separately from the
        // value map.
        foreach (var it in map)
        {
            list.Add(it.Value.data);
        }
    }
    //
    public void CopyTo(ref EFProperty other, bool clearOther)
    {
        // With clearOther false, keys already present in other are skipped, so other's values win
        // in the merge.
        if (clearOther)
            other.Clear();
        //

        F_TYPE_BASE cloned_data = null;

        //
        Dictionary<long, StringHashMapST<F_TYPE_BASE>> map = m_Values.GetDataPTR();
        foreach (var it in map)
        {
            if (clearOther == false && other.ContainsKey(it.Value.key) == true)
               continue;
            //
            it.Value.data.DeepCopyToNew<F_TYPE_BASE>(out cloned_data);
            // Clone overrides build wrappers with the default data_type, so the source's tag is
            // restored here, which TotalBufferSize relies on.
            if (cloned_data != null) cloned_data.data_type = it.Value.data.data_type;
            other.SetValue_Orig<F_TYPE_BASE>(it.Value.key, cloned_data);
            // This replaces the "F_TYPE_BASE" name written by SetValue_Orig with the source's
            // recorded type name.
            other.m_Values_Type.SetValue(it.Value.key, m_Values_Type.GetValue(it.Value.key));
        }
    }
    //
	public void DeepCopyTo(ref EFProperty t){
		throw new EF_EXCEPTION_PROPERTY("NON-Implementation .....");
	}
	protected override F_BASE_OBJ Clone()
	{
		EFProperty pro = new EFProperty ();
		// Starting from a fresh property with clearOther true copies every entry. F_TYPE_C entries
		// holding an EFProperty are cloned recursively through this method.
		CopyTo (ref pro, true);
		return pro;
	}
}
