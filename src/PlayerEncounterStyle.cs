/*
 * Player style that walks, shows no chat bubble, and does nothing on awake or removal.
 */
using UnityEngine;

// 和球球的NPC对话的角色风格
public class PlayerEncounterStyle : PlayerStyle
{
    public override PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }

    public override void OnAwake()
    {
    }

    public override void BeRemoved()
    {
    }
}
