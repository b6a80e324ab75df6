/*
 * Holds one loaded photo as both a texture and its raw bytes.
 */
using UnityEngine;

public class PhotoInfo
{
    public Texture2D m_Texture;
    public byte[] m_Bytes;

    public PhotoInfo() { }
}
