/*
 * Wraps single player or transform operations as objects whose constructor captures the target and
 * arguments and whose Execute applies them later, so callers can queue steps and run them in a
 * chosen order. Animation commands pack their arguments into an AmuseAniEventParam and deliver it
 * through Unity's SendMessage by method name, which raises no error when no component handles it.
 * Transform commands assign the parent, local position or local rotation directly.
 */
using System;

public class Command
{
    public Command()
    {       
    }

    /// <summary>
    /// The base does nothing, so executing a plain Command is a no-op.
    /// </summary>
    public virtual void Execute() { }
}

public class Command_PlayerAnimation : Command
{
    private NewPlayer m_Player;
    private AmuseAniEventParam m_Param;

    public  Command_PlayerAnimation(NewPlayer player, string aniName, float duration, UnityEngine.WrapMode mode)
    {
        m_Player = player;

        m_Param = new AmuseAniEventParam();
        m_Param.m_AniName = aniName;
        m_Param.m_Duration = duration;
        m_Param.m_WrapMode = mode;
    }

    public override void Execute()
    {        
        m_Player.SendMessage( "PlayBehaviourAnimation", m_Param, UnityEngine.SendMessageOptions.DontRequireReceiver );
    }
}

public class Command_StopPlayerAnimation : Command
{
    private NewPlayer m_Player;

    public Command_StopPlayerAnimation( NewPlayer player )
    {
        m_Player = player;
    }

    public override void Execute()
    {
        m_Player.SendMessage("StopBehaviourAnimation", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class Command_SetParent : Command
{
    private UnityEngine.Transform m_Trans;
    private UnityEngine.Transform m_Parent;

    public Command_SetParent(UnityEngine.Transform objTrans, UnityEngine.Transform parTrans )
    {
        m_Trans = objTrans;
        m_Parent = parTrans;
    }

    public override void Execute()
    {
        // Assigning parent keeps the world position, so a following local position or rotation
        // command is interpreted relative to the new parent. Running those commands before this
        // one gives a different final placement.
        m_Trans.parent = m_Parent;
    }
}

public class Command_SetLocalPosition : Command
{
    private UnityEngine.Transform m_Trans;
    private UnityEngine.Vector3 m_Position = UnityEngine.Vector3.zero;

    public Command_SetLocalPosition( UnityEngine.Transform objTrans, UnityEngine.Vector3 position )
    {
        m_Trans = objTrans;
        m_Position = position;
    }

    public override void Execute()
    {
        m_Trans.localPosition = m_Position;
    }
}

public class Command_SetLocalRotation : Command
{
    private UnityEngine.Transform m_Trans;
    /// <summary>
    /// The all-zero initializer is always replaced by the constructor argument before Execute can
    /// run.
    /// </summary>
    private UnityEngine.Quaternion m_Rotation = new UnityEngine.Quaternion(0, 0, 0, 0);

    public Command_SetLocalRotation(UnityEngine.Transform objTrans, UnityEngine.Quaternion rotation)
    {
        m_Trans = objTrans;
        m_Rotation= rotation;
    }

    public override void Execute()
    {
        m_Trans.localRotation = m_Rotation;
    }
}

public class Command_PlayerStateAnimation : Command
{
    private NewPlayer m_Player;
    private AmuseAniEventParam m_Param;

    public Command_PlayerStateAnimation(NewPlayer player, string aniName, float duration, UnityEngine.WrapMode mode, SceneBehaviourParam.OnFinished finish, System.Object finishData)
    {
        m_Player = player;

        m_Param = new AmuseAniEventParam();
        m_Param.m_AniName = aniName;
        m_Param.m_Duration = duration;
        m_Param.m_WrapMode = mode;
        // The finish callback and its data reach the receiver only through this parameter object;
        // this command itself never calls them.
        m_Param.m_Finish = finish;
        m_Param.m_FinishData = finishData;
    }

    public override void Execute()
    {
        m_Player.SendMessage("PlayStateAnimation", m_Param, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
