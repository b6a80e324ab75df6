/*
 * Wraps one binary stream at a time. Open loads a whole file or byte array into memory for
 * reading; OpenOverWrite collects writes in memory until Save puts them on disk in one go. Every
 * Open calls Close first, which drops the reader, the writer and the path, so writes not yet saved
 * are lost if another Open or a Close comes before Save. A Read or Write call made while its side
 * is not open throws a NullReferenceException on the null reader or writer.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Binary static data: numbers little-endian, a bool is one byte, a string is UTF-8 text behind a
/// ushort byte count. ReadString(ref, len) and ReadString2 take the count from the caller, who has
/// read it first; ReadString() and WriteString2 read and write the count themselves.
/// </summary>
public class XQFileStream
{
    private BinaryReader m_Reader = null;
    private MemoryStream m_WriteData = null;
    private BinaryWriter m_Writer = null;
    private string m_strSavePath = null;

    public bool Open(string strPath)
    {
        Close();
        if (!File.Exists(strPath))
        {
            return false;
        }
        // The whole file is read into memory at once, so the reader never holds the file open.
        m_Reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(strPath)));
        return true;
    }

    public bool Open(byte[] data)
    {
        Close();
        // A null array fails the same way as a missing file and leaves the object closed.
        if (data == null)
        {
            return false;
        }
        m_Reader = new BinaryReader(new MemoryStream(data));
        return true;
    }

    /// <summary>
    /// Starts an empty file in memory; Save writes it to strPath.
    /// </summary>
    public bool OpenOverWrite(string strPath)
    {
        Close();
        m_strSavePath = strPath;
        m_WriteData = new MemoryStream();
        m_Writer = new BinaryWriter(m_WriteData);
        return true;
    }

    public bool IsOpen()
    {
        // True in either mode; it does not tell reading from writing.
        return m_Reader != null || m_Writer != null;
    }

    public void Save()
    {
        if (m_Writer != null)
        {
            // Each call writes the whole buffer so far and replaces the file, so calling Save
            // twice is harmless. With no writer open, nothing happens.
            File.WriteAllBytes(m_strSavePath, m_WriteData.ToArray());
        }
    }

    public void Close()
    {
        // Nothing is disposed here; the streams are memory-backed and are simply dropped.
        m_Reader = null;
        m_Writer = null;
        m_WriteData = null;
        m_strSavePath = null;
    }

    #region Read
    public void ReadBool(ref bool value)
    {
        // Any nonzero byte reads as true, while WriteBool only ever writes 0 or 1.
        value = m_Reader.ReadByte() != 0;
    }

    public void ReadByte(ref byte value)
    {
        value = m_Reader.ReadByte();
    }

    public void ReadShort(ref short value)
    {
        value = m_Reader.ReadInt16();
    }

    public void ReadUShort(ref ushort value)
    {
        value = m_Reader.ReadUInt16();
    }

    public ushort ReadUShort()
    {
        return m_Reader.ReadUInt16();
    }

    public void ReadInt(ref int value)
    {
        value = m_Reader.ReadInt32();
    }

    public int ReadInt()
    {
        return m_Reader.ReadInt32();
    }

    public void ReadUInt(ref uint value)
    {
        value = m_Reader.ReadUInt32();
    }

    public void ReadString(ref string value, int nLength)
    {
        // BinaryReader.ReadBytes returns fewer bytes at the end of the stream, so a truncated file
        // gives a shorter string instead of an error.
        value = Encoding.UTF8.GetString(m_Reader.ReadBytes(nLength));
    }

    public void ReadString2(ref string value, int nLength)
    {
        ReadString(ref value, nLength);
    }

    public string ReadString()
    {
        string value = string.Empty;
        // For example, the bytes 03 00 41 42 43 give a count of 3, then the string "ABC".
        ReadString(ref value, ReadUShort());
        return value;
    }
    #endregion

    #region Write
    public void WriteBool(bool value)
    {
        m_Writer.Write((byte)(value ? 1 : 0));
    }

    public void WriteByte(byte value)
    {
        m_Writer.Write(value);
    }

    public void WriteUShort(ushort value)
    {
        m_Writer.Write(value);
    }

    public void WriteInt(int value)
    {
        m_Writer.Write(value);
    }

    public void WriteUInt(uint value)
    {
        m_Writer.Write(value);
    }

    public void WriteString2(string value)
    {
        // The prefix counts bytes, not characters: "é" is 2 bytes in UTF-8, so it is written as 02
        // 00 C3 A9.
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        m_Writer.Write((ushort)bytes.Length);
        m_Writer.Write(bytes);
    }
    #endregion
}
