/*
 * Decodes the mall-share activity from a network buffer. The type byte is read first, and decoding
 * stops unless it is 12; otherwise the hot flag, weight and seven strings follow in a fixed order.
 * CMallShareActivity holds the share details, with its own shorter decode and a Clone that copies
 * every field into another instance.
 */
using UnityEngine;


public class CMallShareActivityInfo : CActivityCommonInfo
{
    public CMallShareActivity m_MallShareInfo = new CMallShareActivity();

    /// <summary>
    /// Field reads must follow the buffer's order. An activity of another type leaves
    /// m_ActivityOpen untouched and reads nothing more.
    /// </summary>
    public override void doDecode( NetReadBuffer DataIn )
    {
        m_ActivityType = DataIn.GetByte();
        if (!CheckSelfActivityType())
        {
            return;
        }

        m_ActivityOpen = true;
        m_IsHot = DataIn.GetBool();
        m_Weight = DataIn.GetInt();
        m_MallShareInfo.m_strTitle = DataIn.GetPerfixString();
        m_MallShareInfo.m_strContent = DataIn.GetPerfixString();
        m_MallShareInfo.m_HotPicName = DataIn.GetPerfixString();
        m_MallShareInfo.m_PictureName = DataIn.GetPerfixString();
        // The picture names are also copied into the inherited common fields.
        m_HotPicName = m_MallShareInfo.m_HotPicName;
        m_PictureName = m_MallShareInfo.m_PictureName;
        m_MallShareInfo.m_strActionName = DataIn.GetPerfixString();
        m_MallShareInfo.m_strShareTextMale = DataIn.GetPerfixString();
        m_MallShareInfo.m_strShareTextFemale = DataIn.GetPerfixString();
    }

    public void UpdateInfo() 
    {
    }

    public override bool CheckSelfActivityType()
    {
        return m_ActivityType == 12;
    }
}

public class CShareActivtiyInfoBase
{
    public virtual void doDecode( NetReadBuffer DataIn )
    { }
}

public class CMallShareActivity : CShareActivtiyInfoBase
{
    public byte m_nActivityID;
    public bool m_IsHot;
    public int m_nWeight;
    public string m_strTitle;
    public string m_strContent;
    public string m_HotPicName;
    public string m_PictureName;
    public string m_strActionName;
    public string m_strShareTextMale;
    public string m_strShareTextFemale;
    public int m_nRewardItemTime;

    /// <summary>
    /// Uses a different layout from the outer decode: no picture names, and a trailing integer
    /// reward time.
    /// </summary>
    public override void doDecode( NetReadBuffer DataIn )
    {
        m_strTitle = DataIn.GetPerfixString();
        m_strContent = DataIn.GetPerfixString();
        m_strActionName = DataIn.GetPerfixString();
        m_strShareTextMale = DataIn.GetPerfixString();
        m_strShareTextFemale = DataIn.GetPerfixString();
        m_nRewardItemTime = DataIn.GetInt();
    }

    /// <summary>
    /// Copies into the argument, not from it: the argument ends up as a copy of this instance.
    /// </summary>
    public void Clone(CMallShareActivity activity)
    {
        activity.m_nActivityID = m_nActivityID;
        activity.m_IsHot = m_IsHot;
        activity.m_nWeight = m_nWeight;
        activity.m_strTitle = m_strTitle;
        activity.m_strContent = m_strContent;
        activity.m_HotPicName = m_HotPicName;
        activity.m_PictureName = m_PictureName;
        activity.m_strActionName = m_strActionName;
        activity.m_strShareTextMale = m_strShareTextMale;
        activity.m_strShareTextFemale = m_strShareTextFemale; 
        activity.m_nRewardItemTime = m_nRewardItemTime; 
    }
}
