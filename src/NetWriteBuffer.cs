/*
 * Appends values to a growing memory stream, and ToArray returns a copy of everything written so
 * far. Numbers are written through BitConverter; strings and byte blocks are written as a ushort
 * length followed by the bytes.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes a message body in the layout NetReadBuffer reads.
/// </summary>
public class NetWriteBuffer
{
	MemoryStream m_Stream = new MemoryStream();

	void Put(byte[] data)
	{
		m_Stream.Write(data, 0, data.Length);
	}

	public byte[] ToArray()
	{
		return m_Stream.ToArray();
	}

	public void PutByte(byte value)
	{
		m_Stream.WriteByte(value);
	}

	public void PutBool(bool value)
	{
		// True is written as 1 and false as 0, one byte each.
		PutByte((byte)(value ? 1 : 0));
	}

	public void PutShort(short value)
	{
		Put(BitConverter.GetBytes(value));
	}

	public void PutUShort(ushort value)
	{
		Put(BitConverter.GetBytes(value));
	}

	public void PutInt(int value)
	{
		Put(BitConverter.GetBytes(value));
	}

	public void PutUInt(uint value)
	{
		Put(BitConverter.GetBytes(value));
	}

	public void PutInt64(long value)
	{
		Put(BitConverter.GetBytes(value));
	}

	public void PutFloat(float value)
	{
		Put(BitConverter.GetBytes(value));
	}

	public void PutString(string value)
	{
		byte[] data = Encoding.UTF8.GetBytes(value == null ? string.Empty : value);
		// The length counts UTF-8 bytes, not characters: two characters of three bytes each give a
		// length of 6.
		PutUShort((ushort)data.Length);
		Put(data);
	}

	public void PutFixLenBytes(byte[] data)
	{
		// The ushort length comes before the raw bytes, matching GetFixLenBytes on the reading
		// side.
		PutUShort((ushort)data.Length);
		Put(data);
	}
}
