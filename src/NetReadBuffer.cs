/*
 * Reads values in order from a window of a byte array, from the offset up to offset plus length,
 * moving a cursor forward. Every read goes through Take, which copies the bytes out and throws
 * when the window would be overrun, so a short message fails instead of reading data beyond it.
 */
using System;
using System.Text;

/// <summary>
/// Reads a message body: numbers little-endian, strings and byte blocks behind a ushort length,
/// strings in UTF-8.
/// </summary>
public class NetReadBuffer
{
	byte[] m_Data;
	int m_nPos;
	int m_nEnd;

	public NetReadBuffer(byte[] data, int nOffset, int nLength)
	{
		m_Data = data;
		m_nPos = nOffset;
		// m_nEnd marks the first byte outside the window, not the last byte inside it.
		m_nEnd = nOffset + nLength;
	}

	public NetReadBuffer(byte[] data) : this(data, 0, data.Length)
	{
	}

	public int Remain
	{
		get { return m_nEnd - m_nPos; }
	}

	byte[] Take(int nCount)
	{
		// With m_nPos 10, m_nEnd 12 and a 4-byte request, 14 exceeds 12, so the read throws and
		// the cursor stays at 10.
		if (nCount < 0 || m_nPos + nCount > m_nEnd)
		{
			throw new IndexOutOfRangeException("NetReadBuffer: read past the end of the message");
		}
		byte[] result = new byte[nCount];
		Array.Copy(m_Data, m_nPos, result, 0, nCount);
		m_nPos += nCount;
		return result;
	}

	public byte GetByte()
	{
		return Take(1)[0];
	}

	public bool GetBool()
	{
		// Any nonzero byte counts as true.
		return GetByte() != 0;
	}

	public short GetShort()
	{
		return BitConverter.ToInt16(Take(2), 0);
	}

	public ushort GetUShort()
	{
		return BitConverter.ToUInt16(Take(2), 0);
	}

	public int GetInt()
	{
		return BitConverter.ToInt32(Take(4), 0);
	}

	public uint GetUInt()
	{
		return BitConverter.ToUInt32(Take(4), 0);
	}

	public long GetInt64()
	{
		return BitConverter.ToInt64(Take(8), 0);
	}

	public float GetFloat()
	{
		return BitConverter.ToSingle(Take(4), 0);
	}

	public string GetPerfixString()
	{
		// The ushort length is read first, so an empty string takes two bytes and a string can
		// hold at most 65535 bytes.
		return Encoding.UTF8.GetString(Take(GetUShort()));
	}

	public byte[] GetFixLenBytes()
	{
		return Take(GetUShort());
	}
}
