/*
 * Messages for the new-player flow: choosing a starting style, finishing the opening animation,
 * and reporting guide and tutorial progress. Requests pass their ID to GameMsgBase and write at
 * most one byte. Replies decode their fields in doDecode and come from a static CreateMsg. The
 * acknowledgement replies carry no fields.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 新手选择风格
/// </summary>
public class GameMsg_C2S_SelectFace : GameMsgBase
{
	public byte m_style;

	public GameMsg_C2S_SelectFace() : base( 1419 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_style);
		return true;
	}
};

/// <summary>
/// 选择风格结果，1为成功，带奖励的衣服
/// </summary>
public class GameMsg_S2C_SelectFaceRes : GameMsgBase
{
	public byte m_result;
	public List<RewardItemElem> allRewarldItems = new List<RewardItemElem>();

	public GameMsg_S2C_SelectFaceRes() : base( (int)GameMsgType.MsG_S2C_SelectFaceRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The result byte is read first and the reward list after it, whatever the result, so a
		// failed choice still carries a count, which may be 0.
		m_result = DataIn.GetByte();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			allRewarldItems.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SelectFaceRes();
	}
};

/// <summary>
/// 完成开场动画
/// </summary>
public class GameMsg_C2S_CompleteDanceAni : GameMsgBase
{
	/// <summary>
	/// There is no doEncode override, so the message ID is the whole request.
	/// </summary>
	public GameMsg_C2S_CompleteDanceAni() : base( 1407 )
	{
	}
};

public class GameMsg_S2C_CompleteDanceAniSuc : GameMsgBase
{
	public GameMsg_S2C_CompleteDanceAniSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_COMPLETE_DANCE_ANI_SUC )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CompleteDanceAniSuc();
	}
};

/// <summary>
/// 上报流程引导进度
/// </summary>
public class GameMsg_C2S_CompleteProcGuide : GameMsgBase
{
	public byte m_nProcGuideStep;

	public GameMsg_C2S_CompleteProcGuide() : base( 1367 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The progress step is one byte, and the success reply sends nothing back.
		DataOut.PutByte(m_nProcGuideStep);
		return true;
	}
};

public class GameMsg_S2C_CompleteProcGuideSec : GameMsgBase
{
	public GameMsg_S2C_CompleteProcGuideSec() : base( (int)GameMsgType.OP_Ans_UploadProcedureGuideProceSucc )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CompleteProcGuideSec();
	}
};

/// <summary>
/// 完成新手教学
/// </summary>
public class GameMsg_C2S_CompleteTeachGuide : GameMsgBase
{
	/// <summary>
	/// The ID comes from the GameMsg enum, not from GameMsgType or a literal.
	/// </summary>
	public GameMsg_C2S_CompleteTeachGuide() : base( (int)GameMsg.MSG_CLIENT_TO_SERVER_COMPLETE_TEACH_GUIDE )
	{
	}
};

public class GameMsg_S2C_CompleteTeachGuideSec : GameMsgBase
{
	public GameMsg_S2C_CompleteTeachGuideSec() : base( (int)GameMsgType.OP_Ans_UploadTeachGuideProceSucc )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CompleteTeachGuideSec();
	}
};
