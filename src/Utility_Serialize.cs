/*
 * Writes an EFProperty's typed key/value list into a byte buffer and reads it back into an
 * EFProperty. The layout is a begin marker string, an int entry count, then for each entry its
 * name, its type as an int and its value, then an end marker string. Every overload returns the
 * number of bytes it handled, or -1 on failure. Callers move their index forward by that count, so
 * each step starts where the one before it ended. Single values go through the int, long, float,
 * double and string overloads, and the code treats -1 from those the same way.
 */
using System;

using System.Collections.Generic;


///<summary>
/// 21.09.2010 传入类对像及缓冲区的起始序号，进行类对像序列化操作
/// 返回值：处理的字节数 -1＝失败
/// </summary>
public partial class Utility_Serialize
{
    #region Serialize
    /// <summary>
    /// Serialize the specified data, buffer and startIndex.
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="buffer">Buffer.</param>
    /// <param name="startIndex">Start index.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static int Serialize<T>(ref T data, ref byte[] buffer, int startIndex)
    {
        throw new EF_EXCEPTION_SERIALIZE("not implementation ..... ") ;
    }
    /// <summary>
    /// Serialize the specified name, dataType, buffer and startIndex.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="dataType">Data type.</param>
    /// <param name="buffer">Buffer.</param>
    /// <param name="startIndex">Start index.</param>
    public static int Serialize(string name, EF_SYS_TYPES dataType, ref byte[] buffer, int startIndex)
    {
        int result = 0;
        int total = 0 ;
        result = Serialize(ref name, ref buffer, startIndex) ;
        if(result == -1)
            return -1 ;
        total += result;
        // The enum is written as its int value, which Deserialize(ref name, ref data_type, ...)
        // reads back with the int overload and casts. If the name takes n bytes, the type code
        // starts at startIndex + n, and the return is n plus the type code's bytes.
        int enumType = (int)dataType ;
        result = Serialize(ref enumType, ref buffer, startIndex + total) ;
        if(result == -1)
            return -1 ;
        total += result ;
        return total ;
    }
    /// <summary>
    /// Serialize the specified prop, buffer and startIndex.
    /// </summary>
    /// <param name="prop">Property.</param>
    /// <param name="buffer">Buffer.</param>
    /// <param name="startIndex">Start index.</param>
    public static int Serialize(ref EFProperty prop, ref byte[] buffer, int startIndex)
    {
        // sanity checking...
        if(prop == null)
            return -1 ;
        // idx is the write position and total is the bytes written, and both advance together, so
        // idx - startIndex always equals total.
        int idx = startIndex ;
        // get prop's value list...
        List<StringHashMapST<F_TYPE_BASE>> valueList = new List<StringHashMapST<F_TYPE_BASE>>();
        // valueList starts empty and is filled by the property itself; its order is the order the
        // entries are written and later read back.
        prop.GetDataValueList(ref valueList);

        int total  = 0 ;
        int result = 0 ;

        // These are the same EFProperty constants that bracket the list; Deserialize reads strings
        // back at these same positions.
        string strBegin = EFProperty.S_FLAG_ST;
        string strEnd = EFProperty.S_FLAG_ED;
        // 在properties list 的开始处增加一个标记...
        result = Serialize(ref strBegin, ref buffer, idx);
        if(result == -1)
            return -1;
        total += result ;
        idx += result ;
        // 保存vallueList的数量...
        int cnt = valueList.Count ;
        // The count goes before the entries so the reader knows how many name/type/value groups to
        // loop over.
        result = Serialize(ref cnt, ref buffer, idx) ;
        if(result == -1)
            return -1 ;
        total += result ;
        idx += result;
        // On -1 the method returns at once, but bytes from earlier entries and the begin marker
        // stay in the buffer.
        foreach(StringHashMapST<F_TYPE_BASE> stData in valueList)
        {
            // The branch is chosen by the entry's data_type flag, and the cast below must match
            // the runtime type, or C# throws InvalidCastException.
            if(stData.data.data_type==EF_SYS_TYPES.EF_TYPE_INT)
            {
                F_TYPE_T<int> data = (F_TYPE_T<int>)stData.data ;
                result = Serialize(stData.key, data.data_type, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                // data.data is passed by ref, which C# allows only for a field or variable, so the
                // value is written straight from the stored field.
                result = Serialize(ref data.data, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
            }
            else if(stData.data.data_type==EF_SYS_TYPES.EF_TYPE_LONG)
            {
                F_TYPE_T<long> data = (F_TYPE_T<long>)stData.data ;
                result = Serialize(stData.key, data.data_type, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                result = Serialize(ref data.data, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
            }
            else if(stData.data.data_type==EF_SYS_TYPES.EF_TYPE_FLOAT)
            {
                F_TYPE_T<float> data = (F_TYPE_T<float>)stData.data ;
                result = Serialize(stData.key, data.data_type, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                result = Serialize(ref data.data, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
            }
            else if(stData.data.data_type==EF_SYS_TYPES.EF_TYPE_DOUBLE)
            {
                F_TYPE_T<double> data = (F_TYPE_T<double>)stData.data ;
                result = Serialize(stData.key, data.data_type, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                result = Serialize(ref data.data, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
            }
            else if(stData.data.data_type==EF_SYS_TYPES.EF_TYPE_STRING)
            {
                // Strings are held as F_TYPE_STR rather than F_TYPE_T<string>, but they follow the
                // same header-then-value pattern.
                F_TYPE_STR data = (F_TYPE_STR)stData.data ;
                result = Serialize(stData.key, data.data_type, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                result = Serialize(ref data.data, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
            }
        }
        // 在properties list 的结束处增加一个标记...
        result = Serialize(ref strEnd, ref buffer, idx) ;
        if(result == -1)
            return -1;
        total += result ;
        idx += result ;

        // total covers everything from startIndex through the end marker; for an empty list that
        // is just the begin marker, the count and the end marker.
        return total ;
    }
    #endregion
    #region DeSerialize
    /// <summary>
    /// Deserialize the specified data, buffer and startIndex.
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="buffer">Buffer.</param>
    /// <param name="startIndex">Start index.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static int Deserialize<T>(ref T data, ref byte[] buffer, int startIndex)
    {
        throw new EF_EXCEPTION_SERIALIZE("not implementation ..... ") ;
    }
    /// <summary>
    /// Deserialize the specified name, dataType, buffer and startIndex.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="data_type">Data type.</param>
    /// <param name="buffer">Buffer.</param>
    /// <param name="startIndex">Start index.</param>
    public static int Deserialize(ref string name, ref EF_SYS_TYPES data_type, ref byte[] buffer, int startIndex)
    {
        int result = 0 ;
        int total = 0 ;

        result = Deserialize(ref name, ref buffer, startIndex) ;
        if(result == -1)
            return -1 ;
        total += result ;
        int enumData = 0 ;
        // The type code begins right after the name's bytes, at startIndex + total.
        result = Deserialize(ref enumData, ref buffer, startIndex + total) ;
        if(result == -1)
            return -1 ;
        total += result ;
        // Any int read here is cast to EF_SYS_TYPES as is; the caller's branches decide what to do
        // with it.
        data_type = (EF_SYS_TYPES)enumData ;

        return total ;
    }
    /// <summary>
    /// Deserialize the specified prop, buffer and startIndex.
    /// </summary>
    /// <param name="prop">Property.</param>
    /// <param name="buffer">Buffer.</param>
    /// <param name="startIndex">Start index.</param>
    public static int Deserialize(ref EFProperty prop, ref byte[] buffer, int startIndex)
    {
        // sanity checking...
        if(prop == null)
            return -1 ;
        // prop must already exist because values are stored into it with SetValue; a null prop
        // returns -1 before anything is read.
        int total  = 0;
        int result = 0 ;
        int idx = startIndex ;
        // 先读取字符串开始标记..
        string strBegin = string.Empty;
        // The begin marker is read only to move past it; its text is not used afterward.
        result = Deserialize(ref strBegin, ref buffer, idx) ;
        if(result == -1)
            return -1 ;
        total += result ;
        idx += result ;
        // 读取valueList的数量
        int cnt = 0 ;
        result = Deserialize(ref cnt, ref buffer, idx) ;
        if(result == -1)
            return -1 ;
        total += result ;
        idx += result ;
        // begin 取valueList的数据..
        string key = string.Empty ;
        // key and type are reused for every entry, and each header read overwrites both.
        EF_SYS_TYPES type = EF_SYS_TYPES.EF_TYPE_NONE ;

        for(int i = 0 ; i < cnt ; i ++)
        {
            // Each entry is read in the order it was written: the name and type code first, then a
            // value whose size depends on that type.
            result = Deserialize(ref key, ref type, ref buffer, idx) ;
            if(result == -1)
                return -1 ;
            total += result  ;
            idx += result ;
            if(type == EF_SYS_TYPES.EF_TYPE_INT)
            {
                int value = 0 ;
                result = Deserialize(ref value, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                // Entries stored before a later failure stay in prop, because a -1 return does not
                // undo earlier SetValue calls.
                prop.SetValue(key, value) ;
            }
            else if(type == EF_SYS_TYPES.EF_TYPE_LONG)
            {
                long value = 0 ;
                result = Deserialize(ref value, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                prop.SetValue(key, value) ;
            }
            else if(type == EF_SYS_TYPES.EF_TYPE_FLOAT)
            {
                float value = 0f;
                result = Deserialize(ref value, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                prop.SetValue(key, value) ;
            }
            else if(type == EF_SYS_TYPES.EF_TYPE_DOUBLE)
            {
                double value = 0 ;
                result = Deserialize(ref value, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                prop.SetValue(key, value) ;
            }
            else if(type == EF_SYS_TYPES.EF_TYPE_STRING)
            {
                string value = string.Empty;
                result = Deserialize(ref value, ref buffer, idx) ;
                if(result == -1)
                    return -1 ;
                total += result ;
                idx += result ;
                prop.SetValue(key, value) ;
            }
        }
        // 读取字符串结束标记..
        string strEnd = string.Empty ;

        result = Deserialize(ref strEnd, ref buffer, idx) ;
        if(result == -1)
            return -1 ;
        total += result ;
        idx += result ;
        // On success total equals the bytes Serialize wrote for the same list, so a caller can
        // read the next item at startIndex + total.
        return total ;
    }
    #endregion
}
