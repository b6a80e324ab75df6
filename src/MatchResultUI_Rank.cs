/*
 * Draws one row of the match result list: name, total mark, experience, grade, experience-gene
 * buffs and VIP badge. The local player's row is highlighted. RefreshResult stores the player and
 * mark so the click callback can later ask the shared MatchResultUI_Control to compare with that
 * player. The local player's row has its button disabled and the callback ignores it.
 * RefreshTeamResult separately shows a first- or second-place sprite or hides it.
 */
using UnityEngine;

public class MatchResultUI_Rank : MonoBehaviour
{
    [SerializeField]
    private MatchResultUI_Control m_Control;
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private UILabel m_LabelTotalPoint;
    [SerializeField]
    private UILabel m_LabelExp;
    [SerializeField]
    private UISprite m_SpriteGrade;
    [SerializeField]
    private GameObject m_DoubleS;
    [SerializeField]
    private UISprite m_SpriteSelf;
    [SerializeField]
    private UISprite m_SpriteOther;
    [SerializeField]
    private GameObject[] m_BuffGo;
    [SerializeField]
    private UILabel[] m_BuffEffect;
    [SerializeField]
    private UIButton m_Button;
    [SerializeField]
    private UICheckboxExtern m_Checkbox;
    [SerializeField]
    private Color32 m_Color;
    [SerializeField]
    private UISprite m_spriteVIPAddition;
    [SerializeField]
    private UISprite m_spriteVIPLevel;
    [SerializeField]
    private Transform m_transformVIPLevel;

    [SerializeField]
    private UISprite m_SpriteRank;

    public UICheckboxExtern RankCheckbox
    {
        get { return m_Checkbox; }
    }

    /// <summary>
    /// Kept from the last RefreshResult so OnClickRank can pass them to the comparison request;
    /// m_MarkInfo stays null until a row is first refreshed.
    /// </summary>
    private RoomPlayer m_PlayerInfo;
    private RoomMark m_MarkInfo;
    //bool值标示是否是自己
    private bool m_Self;

    /// <summary>
    /// 刷新一条评分信息
    /// </summary>
    public void RefreshResult(RoomPlayer playerInfo, bool isSelf)
    {
        // Decides both the row colours and whether a click may start a comparison.
        m_Self = isSelf;
        //颜色
        if (m_Self)
        {
            m_SpriteSelf.gameObject.SetActive(true);
            m_SpriteOther.gameObject.SetActive(false);
            m_Button.isEnabled = false;
            // The local row uses the inspector colour m_Color; other rows reset to white, so a
            // reused row never keeps the highlight.
            m_LabelName.color = m_Color;
            m_LabelTotalPoint.color = m_Color;
            m_LabelExp.color = m_Color;
        }
        else
        {
            m_SpriteSelf.gameObject.SetActive(false);
            m_SpriteOther.gameObject.SetActive(true);
            m_Button.isEnabled = true;
            m_LabelName.color = Color.white;
            m_LabelTotalPoint.color = Color.white;
            m_LabelExp.color = Color.white;
        }

        //解析
        m_LabelName.text = playerInfo.RoleName;
        m_PlayerInfo = playerInfo;
        m_MarkInfo = playerInfo.MarkInfo;
        m_LabelTotalPoint.text = m_MarkInfo.Mark.ToString();
        m_LabelExp.text = m_MarkInfo.Exp.ToString();


        //评价
        m_DoubleS.SetActive(false);
        // Both grade visuals are reset before choosing; a grade outside D to SS leaves the single
        // sprite shown with its previous name.
        m_SpriteGrade.gameObject.SetActive(true);
        if (m_MarkInfo.Grade == RoomDanceGrade.D)
        {
            m_SpriteGrade.spriteName = "pingfen_d";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.C)
        {
            m_SpriteGrade.spriteName = "pingfen_c";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.B)
        {
            m_SpriteGrade.spriteName = "pingfen_b";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.A)
        {
            m_SpriteGrade.spriteName = "pingfen_a";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.S)
        {
            m_SpriteGrade.spriteName = "pingfen_s";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.SS)
        {
            // The single grade sprite is hidden for SS; it is turned back on before the grade
            // is chosen, so a reused row shows other grades again.
            m_SpriteGrade.gameObject.SetActive(false);
            m_DoubleS.SetActive(true);
        }

        ShowBuff(playerInfo.RolePos);

        // VIP标志
        if (playerInfo.IsVIP)
        {
            // The level sprite name is only refreshed for VIP players; for others both VIP sprites
            // are hidden just below, so a stale name is never seen.
            m_spriteVIPLevel.spriteName = VIPData.GetVIPSpriteName(true, playerInfo.VIPLevel);
        }
        m_spriteVIPAddition.gameObject.SetActive(playerInfo.IsVIP);
        m_spriteVIPLevel.gameObject.SetActive(playerInfo.IsVIP);
    }

    public void RefreshTeamResult(bool isTop, bool isShow)
    {
        m_SpriteRank.gameObject.SetActive(isShow);
        if (isShow)
        {
            if (isTop)
            {
                m_SpriteRank.spriteName = "pingfen_diyi";
            }
            else
            {
                m_SpriteRank.spriteName = "pingfen_dier";
            }

            // Resizes the sprite to the newly chosen image's own size.
            m_SpriteRank.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 显示Buff
    /// </summary>
    private void ShowBuff(int pos)
    {
        // The player is looked up by room position rather than taken from the RoomPlayer passed
        // in; if none is found, the buff slots keep their previous state.
        NewPlayer palyer = RoomData.GetRoomPlayerByPos(pos);

        if (palyer != null)
        {
            int index = 0;
            foreach (var info in palyer.RoleGene.AllGene)
            {
                // Only experience genes fill slots, in enumeration order, and any beyond the slot
                // count are dropped. For example, with three slots and one experience gene whose
                // nParam1 is 20, slot 0 shows "20%" and slots 1 and 2 are hidden by the loop
                // below.
                if (GlobalFunc.IsExpGene(info.Key))
                {
                    if (index < m_BuffGo.Length)
                    {
                        m_BuffGo[index].SetActive(true);
                        // The index is checked only against m_BuffGo, so m_BuffEffect must hold at
                        // least as many labels.
                        m_BuffEffect[index].text = info.Value.nParam1.ToString() + "%";
                        ++index;
                    }
                }
            }

            //隐藏其余显示
            for (; index < m_BuffGo.Length; ++index)
            {
                m_BuffGo[index].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 单击回调
    /// </summary>
    private void OnClickRank(bool isSet)
    {
        // isSet is the checkbox state; only a row of another player becoming checked, with a mark
        // already stored, starts a comparison.
        if (m_Self == false && isSet && m_MarkInfo != null)
        {
            m_Control.RequestCompareWithOther(m_MarkInfo, m_PlayerInfo);
        }
    }
}
