/*
 * Syncs puzzle data and fills in puzzle pieces. The server sends help text and a list of
 * PuzzleInfo entries, each decoding itself from the shared buffer. The client sends a puzzle ID, a
 * piece index and a flag. The server answers with the filled piece and a completion time, or with
 * an error byte.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMsg_S2C_SyncPuzzleData : GameMsgBase
{
    public string           m_HelpTitle = string.Empty;
    public string           m_HelpContent = string.Empty;
    public List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();

    public GameMsg_S2C_SyncPuzzleData()
        : base((int)GameMsgType.MSG_SyncPuzzleData)
    {
    }

    /// <summary>
    /// Help title and content are read before the ushort puzzle count. Each PuzzleInfo consumes its
    /// own bytes, so entries must be decoded one after another.
    /// </summary>
    override public bool doDecode(NetReadBuffer DataIn)
    {
        m_HelpTitle = DataIn.GetPerfixString();
        m_HelpContent = DataIn.GetPerfixString();

        ushort puzzleCount = DataIn.GetUShort();
        for (int i = 0; i < puzzleCount; ++i)
        {
            PuzzleInfo info = new PuzzleInfo();
            info.doDecode(DataIn);
            m_PuzzleList.Add(info);
        }

        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_SyncPuzzleData();
    }
}

public class GameMsg_C2S_FillPuzzle : GameMsgBase
{
    public int  m_PuzzleID;
    public int  m_PieceIndex;
    public bool m_IsUniversal;

    public GameMsg_C2S_FillPuzzle()
        : base((int)GameMsgType.MSG_C2S_FillPuzzle)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Two ints, then a bool, in this order.
        DataOut.PutInt(m_PuzzleID);
        DataOut.PutInt(m_PieceIndex);
        DataOut.PutBool(m_IsUniversal);
        return true;
    }
}

public class GameMsg_S2C_FillPuzzleSuc : GameMsgBase
{
    public int m_PuzzleID;
    public int m_PieceIndex;
    public int m_CompleteTime;

    public GameMsg_S2C_FillPuzzleSuc()
        : base((int)GameMsgType.MSG_S2C_FillPuzzleSuc)
    {
    }

    override public bool doDecode(NetReadBuffer DataIn)
    {
        // Echoes the puzzle and piece back, followed by a completion time as a signed int.
        m_PuzzleID = DataIn.GetInt();
        m_PieceIndex = DataIn.GetInt();
        m_CompleteTime = DataIn.GetInt();

        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_FillPuzzleSuc();
    }
}

public class GameMsg_S2C_FillPuzzleFail : GameMsgBase
{
    public byte m_ErrorType;

    public GameMsg_S2C_FillPuzzleFail()
        : base((int)GameMsgType.MSG_S2C_FillPuzzleFail)
    {
    }

    override public bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();

        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_FillPuzzleFail();
    }
}
