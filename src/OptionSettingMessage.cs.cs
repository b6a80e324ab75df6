/*
 * Carries game option settings. The server sends the full setting data, decoded by
 * CGameSettingData. The client changes one option by sending its number and a 32-bit int state.
 * The server answers with success, echoing the option and state, or with failure, giving the
 * option and an error string.
 */
using System;

public class GameMSG_S2C_SendPlayerSetting : GameMsgBase
{
    public CGameSettingData m_data = new CGameSettingData();

    public GameMSG_S2C_SendPlayerSetting()
        : base((int)GameMsgType.MSG_OptionSetting_Send)
    {
    }
    override public bool doDecode(NetReadBuffer DataIn)
    {
        m_data.doDecode(DataIn);
        return true;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMSG_S2C_SendPlayerSetting();
    }
}

public class GameMSG_C2S_OptionSetting : GameMsgBase
{
    public byte m_nOption;
    public Int32 m_bState;

    public GameMSG_C2S_OptionSetting()
        : base((int)GameMsgType.MSG_OptionSetting)
    {
    }

    override public bool doEncode(NetWriteBuffer DataOut)
    {
        // The option byte comes first, then the state as a signed 32-bit int, matching what the
        // success reply reads back.
        DataOut.PutByte(m_nOption);
        DataOut.PutInt(m_bState);
        return true;
    }
}

public class GameMSG_S2C_OptionSettingSuc : GameMsgBase
{
    public byte m_nOption;
    public Int32 m_bState;

    public GameMSG_S2C_OptionSettingSuc()
        : base((int)GameMsgType.MSG_OptionSettingSuc)
    {
    }
    override public bool doDecode(NetReadBuffer DataIn)
    {
        m_nOption = DataIn.GetByte();
        m_bState = DataIn.GetInt();
        return true;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMSG_S2C_OptionSettingSuc();
    }
}

public class GameMSG_S2C_OptionSettingFail : GameMsgBase
{
    public byte m_nOption;
    public string m_strErr = String.Empty;

    public GameMSG_S2C_OptionSettingFail()
        : base((int)GameMsgType.MSG_OptionSettingFail)
    {
    }
    override public bool doDecode(NetReadBuffer DataIn)
    {
        // On failure, a prefixed error string follows the option byte instead of the state.
        m_nOption = DataIn.GetByte();
        m_strErr = DataIn.GetPerfixString();
        return true;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMSG_S2C_OptionSettingFail();
    }
}
