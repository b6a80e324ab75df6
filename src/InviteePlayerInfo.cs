/*
 * Holds a player's identity, level, sex and VIP status. doDecode reads the role ID, the prefixed
 * name, the level and sex bytes, the VIP flag, and then a ushort VIP level, in that order.
 */
using System;

//请求玩家状态信息
public class InviteePlayerInfo
{
    public uint m_nRoleID;                      //角色id
    public string m_strRoleName = String.Empty; //角色名称
    public byte m_nRoleLevel;                   //角色等级
    public byte m_nRoleSex;                     //角色性别
    public bool m_bIsVIP;                        //是否为VIP
    public ushort m_nVIPLevel;                  //VIP等级

    public InviteePlayerInfo() 
    {
    }

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nRoleID = DataIn.GetUInt();
        m_strRoleName = DataIn.GetPerfixString();
        m_nRoleLevel = DataIn.GetByte();
        m_nRoleSex = DataIn.GetByte();
        m_bIsVIP = DataIn.GetBool();
        m_nVIPLevel = DataIn.GetUShort();
    }
}
