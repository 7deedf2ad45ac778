/*
 * The single values of Utility_Serialize: int 4 bytes, long 8, float 4, double 8 (little-endian),
 * a string as its int length then one byte a char. Each returns the bytes handled, or -1 when the
 * buffer is too small.
 */
using System;
using System.Text;

public partial class Utility_Serialize
{
    static bool Fits(byte[] buffer, int startIndex, int size)
    {
        // Written as startIndex <= Length - size so that a large startIndex cannot overflow. With
        // Length 10 and start 6, size 4 fits and size 8 does not. A null buffer, a negative index
        // or a negative size never fits.
        return buffer != null && startIndex >= 0 && size >= 0 && startIndex <= buffer.Length - size;
    }

    static int Put(byte[] bytes, ref byte[] buffer, int startIndex)
    {
        // On failure nothing is written.
        if (!Fits(buffer, startIndex, bytes.Length))
            return -1;
        Array.Copy(bytes, 0, buffer, startIndex, bytes.Length);
        return bytes.Length;
    }

    /// <summary>
    /// BitConverter uses the machine's byte order, which is the same order the Deserialize
    /// overloads read back.
    /// </summary>
    public static int Serialize(ref int data, ref byte[] buffer, int startIndex) { return Put(BitConverter.GetBytes(data), ref buffer, startIndex); }
    public static int Serialize(ref long data, ref byte[] buffer, int startIndex) { return Put(BitConverter.GetBytes(data), ref buffer, startIndex); }
    public static int Serialize(ref float data, ref byte[] buffer, int startIndex) { return Put(BitConverter.GetBytes(data), ref buffer, startIndex); }
    public static int Serialize(ref double data, ref byte[] buffer, int startIndex) { return Put(BitConverter.GetBytes(data), ref buffer, startIndex); }

    public static int Serialize(ref string data, ref byte[] buffer, int startIndex)
    {
        // A null string is written as an empty one, so it reads back as "" and not as null.
        string text = data ?? string.Empty;
        int length = text.Length;
        // The length prefix and the text are checked together, so a string that does not fit
        // writes nothing, not even its length. For example, "abc" needs 7 bytes.
        if (!Fits(buffer, startIndex, 4 + length))
            return -1;
        Serialize(ref length, ref buffer, startIndex);
        // Latin1 gives one byte per char, so a char above 255 is not kept and does not round-trip.
        Encoding.Latin1.GetBytes(text, 0, length, buffer, startIndex + 4);
        return 4 + length;
    }

    public static int Deserialize(ref int data, ref byte[] buffer, int startIndex)
    {
        if (!Fits(buffer, startIndex, 4))
            return -1;
        // On -1, data keeps its old value.
        data = BitConverter.ToInt32(buffer, startIndex);
        return 4;
    }

    public static int Deserialize(ref long data, ref byte[] buffer, int startIndex)
    {
        if (!Fits(buffer, startIndex, 8))
            return -1;
        data = BitConverter.ToInt64(buffer, startIndex);
        return 8;
    }

    public static int Deserialize(ref float data, ref byte[] buffer, int startIndex)
    {
        if (!Fits(buffer, startIndex, 4))
            return -1;
        data = BitConverter.ToSingle(buffer, startIndex);
        return 4;
    }

    public static int Deserialize(ref double data, ref byte[] buffer, int startIndex)
    {
        if (!Fits(buffer, startIndex, 8))
            return -1;
        data = BitConverter.ToDouble(buffer, startIndex);
        return 8;
    }

    public static int Deserialize(ref string data, ref byte[] buffer, int startIndex)
    {
        int length = 0;
        // The length prefix is read first, then the text is checked against it. A negative or too
        // large length gives -1 and leaves data unchanged.
        if (Deserialize(ref length, ref buffer, startIndex) == -1 || !Fits(buffer, startIndex + 4, length))
            return -1;
        data = Encoding.Latin1.GetString(buffer, startIndex + 4, length);
        return 4 + length;
    }
}
