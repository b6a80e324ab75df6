/*
 * Holds one chat message together with the exact name prefixes that ChatData recorded as needing a
 * VIP icon. AddShowVIPTxt ignores duplicates. NeedShowVIP returns true only for a non-empty string
 * equal to a recorded prefix, using ordinal comparison, and returns false for null or empty input.
 */
using System.Collections.Generic;

public class ChatInfo
{
    public byte Channel;
    public uint SendRoleId;
    public string SendRoleName;
    public uint RecRoleId;
    public string RecRoleName;
    public string Txt;
    public byte TxtColor;
    public byte ClickSex;
    public byte ExtraType;
    public bool m_bIsVIP;
    public ushort m_nVIPLevel;
    public bool m_nIsVoice;
    public byte HornType;

    private List<string> mVIPTxtList = new List<string>();
    public void AddShowVIPTxt(string vipTxt)
    {
        if (mVIPTxtList.Contains(vipTxt))
        {
            return;
        }

        mVIPTxtList.Add(vipTxt);
    }
    public bool NeedShowVIP(string txt)
    {
        if (string.IsNullOrEmpty(txt))
        {
            return false;
        }

        foreach (string vipTxt in mVIPTxtList)
        {
            if (txt.Equals(vipTxt))
            {
                return true;
            }
        }

        return false;
    }
}
