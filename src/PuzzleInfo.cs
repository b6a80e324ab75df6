/*
 * Decodes one puzzle from a network buffer in a fixed order: ID, name, texture, normal and special
 * piece rewards, completion time, a count-prefixed list of piece states, a count-prefixed list of
 * clear rewards, then money. The order must match the sender's layout exactly. Both lists are
 * appended to and never cleared, so decoding twice into the same instance would double them.
 */
using System.Collections.Generic;

    public class PuzzleInfo
    {
        //拼图id
        public int m_PuzzleID;

        //拼图名字
        public string m_PuzzleName = string.Empty;

        //拼图贴图
        public string m_TextureName = string.Empty;

        //拼图块状态
        public List<byte> m_PieceState = new List<byte>();

        //通关奖励
        public List<RewardItemElem> m_Reward = new List<RewardItemElem>();

        //普通拼图块奖励
        public RewardItemElem m_NormalItem;

        //特殊拼图块奖励
        public RewardItemElem m_SpecialItem;

        //拼图完成时间
        public int m_CompleteTime;

        //金币数
        public int m_Money;

        public PuzzleInfo()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            //拼图Id
            m_PuzzleID = DataIn.GetInt();
            //拼图Name
            m_PuzzleName = DataIn.GetPerfixString();
            //拼图图片
            m_TextureName = DataIn.GetPerfixString();
            //拼图快奖励
            m_NormalItem = new RewardItemElem();
            // Each reward reads its own fields from the same buffer, which advances it before the
            // next field is read.
            m_NormalItem.doDecode(DataIn);
            //拼图块奖励
            m_SpecialItem = new RewardItemElem();
            m_SpecialItem.doDecode(DataIn);
            //完成时间
            m_CompleteTime = DataIn.GetInt();

            //拼图块状态
            ushort count = DataIn.GetUShort();
            // The count is a ushort, so at most 65535 piece states are read.
            for (int i = 0; i < count; i++)
            {
                byte state = DataIn.GetByte();
                // One byte per piece; FillPuzzle later sets a filled piece to 1.
                m_PieceState.Add(state);
            }
            //总奖励
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(DataIn);
                m_Reward.Add(elem);
            }
            //奖励金币数
            m_Money = DataIn.GetInt();
        }
    }
