/*
 * Shows the message left in an opened time egg with a typewriter effect. When the effect component
 * is gone, it waits two seconds, closes itself and opens the reward window. The reward window is
 * filled from the AmusementActionParam_OpenTimeEgg passed in as ExData.
 */
using UnityEngine;

public class TimeEggUI_Message : UIWnd
{
	[SerializeField]
	private UILabel m_LabelMessage;

	[SerializeField]
	private TypewriterEffect m_WriterEffect;

	private AmusementActionParam_OpenTimeEgg m_Param;

	private bool m_bStartWriter;

	private bool m_bEndWriter;

	private int m_charsPerSecond = 3;

	private float m_DelayTime = 2f;

	public override void OnShowWnd(WndData wndData)
	{
		this.m_bEndWriter = false;
		this.m_bStartWriter = false;
		this.m_DelayTime = 2f;
		this.m_Param = (wndData.ExData as AmusementActionParam_OpenTimeEgg);
		if (this.m_WriterEffect == null)
		{
			this.m_WriterEffect = this.m_LabelMessage.gameObject.AddComponent<TypewriterEffect>();
		}
		this.m_WriterEffect.charsPerSecond = this.m_charsPerSecond;
		// With no parameter the text is not set and the writer never starts, so the window stays
		// open.
		if (this.m_Param != null)
		{
			this.m_LabelMessage.text = this.m_Param.m_strWords;
			this.m_WriterEffect.enabled = true;
			this.m_bStartWriter = true;
		}
		base.OnShowWnd(wndData);
	}

	private void Update()
	{
		// The end of typing is detected only by the effect component becoming null.
		if (this.m_bStartWriter && this.m_WriterEffect == null)
		{
			this.m_bStartWriter = false;
			this.m_bEndWriter = true;
			this.m_DelayTime = 2f;
		}
		if (this.m_bEndWriter)
		{
			this.m_DelayTime -= Time.deltaTime;
			if (this.m_DelayTime <= 0f)
			{
				this.EndWritter();
				this.m_bEndWriter = false;
			}
		}
	}

	private void EndWritter()
	{
		UIMgr.HideUI(this.UIID);
		TimeEggRewardWndParam timeEggRewardWndParam = new TimeEggRewardWndParam();
		if (this.m_Param != null)
		{
			timeEggRewardWndParam.m_type = (OpenEggType)this.m_Param.m_bOpenType;
			timeEggRewardWndParam.m_str = this.m_Param.m_strPartnerName;
			// The reward money is the sum of the extra and fixed money; fixed rewards are listed
			// before extra rewards, and gift rewards go into the extra rewards list.
			timeEggRewardWndParam.m_money = (this.m_Param.m_nExtraMoneyReward + this.m_Param.m_nFixedMoneyReward);
			timeEggRewardWndParam.m_CoupleId = this.m_Param.m_nPartnerID;
			for (int i = 0; i < this.m_Param.m_listFixedReward.Count; i++)
			{
				timeEggRewardWndParam.m_rewards.Add(this.m_Param.m_listFixedReward[i]);
			}
			for (int j = 0; j < this.m_Param.m_listExtraReward.Count; j++)
			{
				timeEggRewardWndParam.m_rewards.Add(this.m_Param.m_listExtraReward[j]);
			}
			for (int k = 0; k < this.m_Param.m_listGiftReward.Count; k++)
			{
				timeEggRewardWndParam.m_extraRewards.Add(this.m_Param.m_listGiftReward[k]);
			}
		}
		UIMgr.ShowUISync(UIFlag.UI_TimeEggReward, timeEggRewardWndParam);
	}
}
