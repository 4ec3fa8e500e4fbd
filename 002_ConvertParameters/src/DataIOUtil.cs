/*
 * Fixed-size binary read and write helpers. Arrays are written element by element with no length
 * prefix, so a reader must pass arrays of the same lengths, in the same order, as the writer used.
 * Strings use fixed-width UTF-16 fields so that every record keeps a known size.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;

public class DataIOUtil
{
    private DataIOUtil()
    {
    }

    public static void WriteLongArray(BinaryWriter writer, long[] array)
    {
        int len = array.Length;
        for (int i = 0; i < len; ++i)
            writer.Write(array[i]);
    }
    /// <summary>
    /// Fills the caller's array in place. Its Length decides how many Int64 values are consumed, so
    /// it must match the count written by WriteLongArray.
    /// </summary>
    public static void ReadLongArray(BinaryReader reader, long[] array)
    {
        int len = array.Length;
        for (int i = 0; i < len; ++i)
            array[i] = reader.ReadInt64();
    }

    public static void WriteIntArray(BinaryWriter writer, int[] array)
    {
        int len = array.Length;
        for (int i = 0; i < len; ++i)
            writer.Write(array[i]);
    }
    /// <summary>
    /// Reads as many Int32 values as the array holds, mirroring WriteIntArray.
    /// </summary>
    public static void ReadIntArray(BinaryReader reader, int[] array)
    {
        int len = array.Length;
        for (int i = 0; i < len; ++i)
            array[i] = reader.ReadInt32();
    }

    public static void WriteBoolArray(BinaryWriter writer, bool[] array)
    {
        int len = array.Length;
        for (int i = 0; i < len; ++i)
            writer.Write(array[i]);
    }
    /// <summary>
    /// Reads one Boolean per element, mirroring WriteBoolArray.
    /// </summary>
    public static void ReadBoolArray(BinaryReader reader, bool[] array)
    {
        int len = array.Length;
        for (int i = 0; i < len; ++i)
            array[i] = reader.ReadBoolean();
    }

    /// <summary>
    /// Writes exactly length bytes of UTF-16 text with zero padding: "ab" with length 8 writes 4
    /// text bytes and 4 zeros. A string whose bytes exceed length is cut to length.
    /// </summary>
    public static void WriteByteString(BinaryWriter writer, string str, int length)
    {
        byte[] textBytes = Encoding.Unicode.GetBytes(str);
        byte[] fieldBytes = new byte[ length ];
        Array.Copy(textBytes, fieldBytes, Math.Min(textBytes.Length, length));
        writer.Write(fieldBytes, 0, length);
    }
    /// <summary>
    /// Pass the same length given to WriteByteString so that the following fields stay aligned in
    /// the stream.
    /// </summary>
    public static string ReadByteString(BinaryReader reader, int length)
    {
        byte[] readBuf = new byte[length];
        reader.Read(readBuf, 0, length);
        string str = Encoding.Unicode.GetString(readBuf);
        // Drops the trailing zero characters from WriteByteString's padding. An 8-byte field
        // holding "ab" reads back as "ab".
        return str.TrimEnd('\0');
    }

}
