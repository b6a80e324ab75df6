/*
 * Drives one star-level slot of the dance group activity bar. InitStarInfo compares the slot's
 * level with the group's level in MyDanceGroupData and gives the slot a finished, current or
 * locked look. ResetPower and ShowPacketIcon update the slot as power grows, and OnOpenPacket
 * turns a click into either a reward preview or a request through the controller. CalStickPer
 * measures from an original mask scale and fire position captured by the first InitStarInfo call,
 * so InitStarInfo must run before the other public methods.
 */
using UnityEngine;

public class DanceGroupHanllUI_ActivityPacketItem : MonoBehaviour {

    [SerializeField]
    UISprite m_IconSprite;    // 宝箱的图标
    [SerializeField]
    UISprite m_StarIconSprite;// 中间显示的小星星

    [SerializeField]
    UISprite m_StarEffectIconSprite;  // 点亮之后的小星星

    [SerializeField]
    UILabel m_ProgressLabel;

    [SerializeField]
    UISprite m_StarStickSP;    // 血条的遮罩

    [SerializeField]
    Transform m_FireTF;  // 小火苗的父节点

    [SerializeField]
    GameObject m_FireEffectObj;    // 火苗特效

    [SerializeField]
    GameObject m_StarActionObj;   // 区域选中特效


    [SerializeField]
    UILabel m_HasGainReward;

    ushort  m_nTotalValue = 0;  //当前星级的总活跃值

    ushort  m_nStarLevel = 0;   //  当前星级等级

    MyDanceGroupUI_Activity m_Control = null;  //控制器

    /// <summary>
    /// Stays zero until the first InitStarInfo copies the mask's scale. The zero value means
    /// nothing has been captured yet.
    /// </summary>
    Vector3  m_nOriginScale   = Vector3.zero;
    Vector3  m_fireEffectOriginPos = Vector3.zero;


    void Awake()
    { 
        // Writing the read scale back leaves it unchanged. The selection effect and the gained
        // label start hidden until InitStarInfo or ShowPacketIcon decide.
        Vector3 vOriginScale      = m_StarActionObj.transform.localScale;
        m_StarActionObj.transform.localScale = vOriginScale;
        m_StarActionObj.SetActive(false);

        m_HasGainReward.gameObject.SetActive(false);
    }

    ///<summary>
    /// 打开宝箱事件  @
    ///</summary>
    void OnOpenPacket()
    {
        if (null != m_Control)
        {
            // If the chest icon is enabled and the group's level has not passed this slot, the
            // rewards stored for this level are only previewed. Otherwise the controller handles
            // the open request for this level.
            if( m_IconSprite.enabled &&MyDanceGroupData.m_activityInfo.m_nStarLevel <= m_nStarLevel)
            {
				if( MyDanceGroupData.m_activityInfo.m_packetRewardList.ContainsKey(m_nStarLevel))
				{
					RewardWndParam rwp = new RewardWndParam();
					rwp.m_type = RewardWndType.DanceGroupActivityReward;
					rwp.m_str  = string.Empty;
					rwp.m_rewards = MyDanceGroupData.m_activityInfo.m_packetRewardList[m_nStarLevel];
					UIMgr.ShowUISync(UIFlag.UI_Reward, rwp);
				}
				else 
				{
					Debug.LogWarning("Current starLevel reward item list should not be null."); 
				}
            }
            else
            {
                m_Control.OnOpenPacket(m_nStarLevel);
            }
        }
        else
        {
            Debug.LogError("DanceGroupHallActivityPacketItem MyDanceGroupUI_Activity can not be null.");
        }
    }


    public void InitStarInfo(DanceGroupActivityStarBaseInfo starInfo, MyDanceGroupUI_Activity control)
    {
        if( null == starInfo )
        {
            Debug.LogError("Init dance hall star info failed.DanceGroupActivityStarBaseInfo  can not be null.");
            return;
        }

        m_Control         = control;
        m_nStarLevel      = starInfo.m_nStarLevel;
        m_nTotalValue     = starInfo.m_nProgressValue;
        // Captured only once, before CalStickPer has scaled the mask, so a later re-init never
        // takes a shrunk scale as its original.
        if( m_nOriginScale == Vector3.zero)
        {
            m_nOriginScale = new Vector3(m_StarStickSP.transform.localScale.x,m_StarStickSP.transform.localScale.y,m_StarStickSP.transform.localScale.z);      
            m_fireEffectOriginPos  = m_FireEffectObj.transform.localPosition;
        }

        // Level 3 gives the sprite name star03, for both the plain and the lit star.
        m_StarIconSprite.spriteName = "star0" + m_nStarLevel.ToString();
        m_StarEffectIconSprite.spriteName = "star0" + m_nStarLevel.ToString();

        string strCost       = m_nTotalValue.ToString();
        string strRecv       = MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue.ToString();

        // Levels below the group's are complete, showing total over total with the mask and fire
        // hidden. The group's own level shows current power and the only shrinking mask. Higher
        // levels show zero over total.
        if( starInfo.m_nStarLevel < MyDanceGroupData.m_activityInfo.m_nStarLevel )
        {
            m_ProgressLabel.text   = strCost + "/"  + strCost;
            m_FireTF.gameObject.SetActive(false);
            m_StarIconSprite.gameObject.SetActive(false);
            m_StarStickSP.gameObject.SetActive(false);

            CalStickPer(false);
        }
        else if (starInfo.m_nStarLevel == MyDanceGroupData.m_activityInfo.m_nStarLevel)
        {
            m_ProgressLabel.text   = strRecv + "/" + strCost;
            m_StarIconSprite.gameObject.SetActive(true);
            m_FireTF.gameObject.SetActive(true);
            m_StarStickSP.gameObject.SetActive(true);

            CalStickPer(true);
        }
        else
        {
            m_ProgressLabel.text   = "0" + "/" + strCost;
            m_StarIconSprite.gameObject.SetActive(true);
            m_FireTF.gameObject.SetActive(false);
            m_StarStickSP.gameObject.SetActive(true);

            CalStickPer(false);
        }
		m_HasGainReward.gameObject.SetActive(false);
		// The gained label is shown when this level is in the opened packet list; the search stops
		// at the first match.
		for( int i = 0, icount = MyDanceGroupData.m_activityInfo.m_openPacketList.Count; i < icount; ++i )
		{
			if( MyDanceGroupData.m_activityInfo.m_openPacketList[i] == m_nStarLevel )
			{
				m_HasGainReward.gameObject.SetActive(true);
				break;
			}
		}

        ShowStarObject(false);
    }

    ///<summary>
    /// 重置星级内的星星的个数 @
    /// nPowerValue: 活跃值个数
    ///</summary>
    public void ResetPower(uint nPowerValue)
    {
        // The label uses nPowerValue, but CalStickPer sizes the mask from the power stored in
        // MyDanceGroupData.
        m_ProgressLabel.text   = nPowerValue.ToString() + "/" + m_nTotalValue.ToString();

        if( m_StarStickSP.gameObject.activeSelf && 
            !m_FireTF.gameObject.activeSelf     )
        {
            m_FireTF.gameObject.SetActive(true);
        }

        CalStickPer(true);
    }


    ///<summary>
    /// 显示星级对应的奖励物品箱子图标 @
    ///</summary>
    public void ShowPacketIcon()
    {
        // The mask is hidden before ResetPower runs, so CalStickPer restores the original scale
        // and the fire stays off. The slot ends up showing total over total with the chest and the
        // selection effect.
        m_StarIconSprite.gameObject.SetActive(false);
        m_IconSprite.gameObject.SetActive(true);
        m_FireTF.gameObject.SetActive(false);
        m_StarStickSP.gameObject.SetActive(false);

        m_StarActionObj.gameObject.SetActive(true);

        ResetPower(m_nTotalValue);
    }


    ///<summary>
    /// 使对应的宝箱图标状态置为已打开 @
    ///</summary>
    public void OpenPacket()
    {
		m_HasGainReward.gameObject.SetActive(true);
    }

    ///<summary>
    /// 计算遮罩所占的百分比  @
    ///</summary>
    public void CalStickPer(bool bEnable = false)
    {
        // Only a visible mask on the current level is scaled; every other call restores the
        // original scale and fire position.
        if( m_StarStickSP.gameObject.activeSelf &&       // 活跃值遮罩显示
            bEnable)                                     // 当前星级就是玩家的星级
        {
            float  fNowValue = ((float)MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue) * 1.0f;
            float  fMaxValue = ((float)m_nTotalValue) * 1.0f;

            // With power 30 of a total 120, fPer is 0.75, so the mask keeps three quarters of its
            // original height.
            float  fPer = 1.0f -  fNowValue/ fMaxValue;
            Vector3 vStickScale = new Vector3(m_nOriginScale.x, m_nOriginScale.y, m_nOriginScale.z);
            vStickScale.y *= fPer;

            m_StarStickSP.transform.localScale = vStickScale;

            // 移动火焰的位置
            Vector3  vFirePos = m_fireEffectOriginPos;
            // The fire rises by the original height minus 1.1 times the remaining height. With an
            // original y scale of 1 and fPer 0.75, it moves up 1 - 0.825 = 0.175.
            vFirePos.y += m_nOriginScale.y - vStickScale.y * 1.1f;
            m_FireEffectObj.transform.localPosition = vFirePos;


        }else
        {
            m_StarStickSP.transform.localScale = m_nOriginScale;
            m_FireEffectObj.transform.localPosition = m_fireEffectOriginPos;
        }	
    }


    ///<summary>
    /// 显示或者隐藏方框选中标志  @
    ///</summary>    
    public void ShowStarObject(bool isActive)
    {
        m_StarActionObj.SetActive(isActive);
    }
}
