/*
 * Plain data carriers: AmuseAniEventParam describes one amusement animation request with a finish
 * callback, and BriefAttr holds a role's summary fields.
 */
using UnityEngine;

public class AmuseAniEventParam
{
	public string m_AniName = string.Empty;

	public float m_Duration;

	public WrapMode m_WrapMode;

	public SceneBehaviourParam.OnFinished m_Finish;

	public object m_FinishData;

	public void OnFinish()
	{
		// m_Finish is cleared after the call, so repeated OnFinish calls run the callback at most
		// once.
		if (m_Finish != null)
		{
			m_Finish(m_FinishData);
		}
		m_Finish = null;
	}
}

public class BriefAttr
{
	public uint m_nRoleID;

	public bool m_bIsBoy;

	public byte m_nSkinColor;

	public string m_strRoleName = string.Empty;

	public string m_strDanceGroup = string.Empty;

	public byte m_nDanceGroupPos;

	public bool m_bIsVIP;

	public ushort m_nVIPLevel;

	public byte m_nBadgeId;

	public byte m_nEffectId;
}
