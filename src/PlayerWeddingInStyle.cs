/*
 * Wedding-in player style: movement type Walk, no chat bubble, and OnAwake and BeRemoved do
 * nothing at all.
 */
using UnityEngine;
public class PlayerWeddingInStyle : PlayerStyle
{
    public override PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    #region 不进行初始化休闲动作
    public override void OnAwake()
    {
    }
    #endregion

    #region 是否需要说话气泡
    public override bool NeedChatBubble { get { return false; } }
    #endregion

    public override void BeRemoved()
    {
    }
}
