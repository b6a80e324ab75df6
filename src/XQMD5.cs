using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 digests: the raw 16 bytes of a UTF-8 string, or the lower-case hex text of a file or buffer.
/// </summary>
public class XQMD5
{
    public static byte[] getMd5Hash(string input)
    {
        return MD5.HashData(Encoding.UTF8.GetBytes(input));
    }

    public static string GetByteMd5String(byte[] data)
    {
        return Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
    }

    /// <summary>
    /// A missing file gives an empty string.
    /// </summary>
    public static string GetFileMd5String(string strPath)
    {
        if (!File.Exists(strPath))
        {
            return string.Empty;
        }
        return GetByteMd5String(File.ReadAllBytes(strPath));
    }
}
