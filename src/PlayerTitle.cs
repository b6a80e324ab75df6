/*
 * Drives a character's overhead title: a name line, an optional VIP icon to the right of the name,
 * an optional dance-group line with a position sprite and a badge, and floating "+N exp" text.
 * Positions come from the printed width of label text: the VIP icon and position sprite shift
 * right by half that width, the badge shifts left by half, and the name area is raised while the
 * dance-group line is shown. Setting a dance group flows into the position sprite and then the
 * badge, which stores badge and effect ids and, when an owning player is set, starts a coroutine
 * that unloads the previous badge effect and loads the new one. m_effectBase is the one effect
 * record shared by loading and unloading.
 */
using UnityEngine;
using System.Collections;

public class PlayerTitle : MonoBehaviour
{
    /// <summary>
    /// Name colour used only by SetNpcName.
    /// </summary>
    [SerializeField] private Color32 m_NpcColor;
    [SerializeField] private GameObject m_goDanceGroupArea = null;

    [SerializeField] private UILabel  m_DanceGroup = null;          //舞队
    [SerializeField] private GameObject m_DanceGroupPosGo = null;
    [SerializeField] private UISprite m_DanceGroupPos = null;
    [SerializeField] private UISprite m_danceGroupTuanhuiBadgeSP = null;
    [SerializeField] private GameObject m_danceGroupTuanhui = null;
    [SerializeField] private Transform m_danceGroupTuanhuiEffectTF = null;

    [SerializeField] private GameObject m_goRoleNameArea = null;

    [SerializeField] private UILabel m_NameLabel = null;            //角色名
    [SerializeField] private GameObject m_goVIPIcon;
    [SerializeField] private UISprite m_spriteVIP;
    [SerializeField] private HUDText m_HUDText = null;              //经验
    [HideInInspector] public NewPlayer m_OwnPlayer;
    /// <summary>
    /// Created lazily in RepleaceEffect and reused for every badge change; the same object is
    /// passed to UnloadEffectSync when the group area is hidden.
    /// </summary>
    private EffectElemTuanhui m_effectBase = null;
    private byte m_nBadgeId = 0;
    /// <summary>
    /// Effect id from the last badge call; RepleaceEffect loads this value.
    /// </summary>
    private byte m_nEffect = 0;

    /// <summary>
    /// Designed local position of the VIP icon, read once in Awake, so RefreshPos_VIPIcon offsets
    /// from a fixed base and repeated name changes don't add up.
    /// </summary>
    private Vector3 m_VIPIconInitPos = Vector3.zero;
    void Awake()
    {
        m_VIPIconInitPos = m_goVIPIcon.transform.localPosition;
    }

	// Use this for initialization
	void Start ()
    {
        // SetPlayerName and SetDanceGroup assign the shared font again before measuring text.
        m_NameLabel.font = GlobalValue.s_UIFont;
        m_DanceGroup.font = GlobalValue.s_UIFont;
        m_HUDText.font = GlobalValue.s_UIFont;
	}

    /// <summary>
    /// 设置玩家名称
    /// </summary>
    /// <param name="name"></param>
    /// <param name="bMain">是否是自己的角色</param>
    public void SetPlayerName(string name, bool bMain)
    {
        m_NameLabel.font = GlobalValue.s_UIFont;
        m_NameLabel.text = name;

        // SetDanceGroup copies this colour to the group label, so the player name should be set
        // first for the two to match.
        if (bMain)
        {
            m_NameLabel.color = Color.yellow;
        }
        else
        {
            m_NameLabel.color = Color.white;
        }

        // The name width changed, so the VIP icon is moved to follow it.
        RefreshPos_VIPIcon();
    }

    /// <summary>
    /// 设置npc名称
    /// </summary>
    /// <param name="name"></param>
    public void SetNpcName(string name)
    {
        // Unlike SetPlayerName, this neither resets the font nor moves the VIP icon.
        m_NameLabel.text = name;
        m_NameLabel.color = m_NpcColor;
    }

    #region 设置显示当前所在的舞队
    public void SetDanceGroup(string danceGroup, byte posLev, byte badgeid = 0, byte effectId = 0)
    {
        // A null or empty group hides the whole group area, drops the name area to y 0 and unloads
        // the badge effect when an owner is set.
        if (!string.IsNullOrEmpty(danceGroup))
        {
            m_DanceGroup.font = GlobalValue.s_UIFont;
            m_DanceGroup.text = danceGroup;
            m_DanceGroup.color = m_NameLabel.color;

            // Must follow setting the text, because ChangeDanceGroupPos hides the sprite while the
            // label text is empty.
            ChangeDanceGroupPos(posLev);

            Vector3 posGoPos = Vector3.zero;
            Vector3 tuanhuiGoPos = Vector3.zero;
            // Example: label at x 0, printed width 10, label x scale 2 gives the position sprite x
            // 10 and the badge x -10; y and z of both become 0.
            Vector2 danceGroupSize = m_DanceGroup.font.CalculatePrintedSize(m_DanceGroup.text, m_DanceGroup.supportEncoding, m_DanceGroup.symbolStyle);
            posGoPos.x = m_DanceGroup.transform.localPosition.x + danceGroupSize.x * m_DanceGroup.cachedTransform.localScale.x / 2f;
            tuanhuiGoPos.x = m_DanceGroup.transform.localPosition.x - danceGroupSize.x * m_DanceGroup.cachedTransform.localScale.x / 2f;
            m_DanceGroupPosGo.transform.localPosition = posGoPos;
            m_danceGroupTuanhui.transform.localPosition = tuanhuiGoPos;

            RefreshPos_Area(true);

            // The byte ids widen to the ushort parameters.
            ChangeDanceGroupTuanhuiBadgeAndEffect(badgeid, effectId);
        }
        else
        {
            RefreshPos_Area(false);
        }
    }
    public void ChangeDanceGroupPos(byte position)
    {
        // Positions 0 to 4 pick sprites "wt_0" to "wt_4" (position 2 gives "wt_2"); larger values
        // or an empty label hide the position sprite.
        if ((position >= 0) && (position <= 4) && !string.IsNullOrEmpty(m_DanceGroup.text))
        {
            m_DanceGroupPosGo.SetActive(true);

            m_DanceGroupPos.spriteName = ("wt_" + position).ToString();
            Vector3 scale = GlobalFunc.SpriteScale(m_DanceGroupPos.atlas, m_DanceGroupPos.spriteName);
            m_DanceGroupPos.transform.localScale = scale;
        }
        else
        {
            m_DanceGroupPosGo.SetActive(false);
        }
    }

    public void ChangeDanceGroupTuanhuiBadgeAndEffect(ushort nBadge, ushort nEffect)
    {
        // When the badge object itself is inactive, nothing happens and the ids are not even
        // stored.
        if (m_danceGroupTuanhui.activeSelf)
        {
            // Badge 0 skips the sprite update but still reloads the effect below.
            m_nBadgeId = (byte)nBadge;
            if (m_nBadgeId > 0 && m_danceGroupTuanhuiBadgeSP != null && m_danceGroupTuanhuiBadgeSP.atlas != null)
            {
                m_danceGroupTuanhuiBadgeSP.spriteName = "tuan_" + nBadge.ToString();
                Vector3 scale = GlobalFunc.SpriteScale(m_danceGroupTuanhuiBadgeSP.atlas, m_danceGroupTuanhuiBadgeSP.spriteName);
                UIAtlas.Sprite badgeSprite = m_danceGroupTuanhuiBadgeSP.atlas.GetSprite(m_danceGroupTuanhuiBadgeSP.spriteName);
                float paddingRight = 0;
                if (badgeSprite != null)
                {
                    // Example: paddingRight 0.1 and scale x 40 give 4, then 2.6; the badge scale
                    // becomes 26, so the effect sits at x -(13 + 2.6) = -15.6, just left of the
                    // badge's trimmed edge.
                    paddingRight = badgeSprite.paddingRight * scale.x;
                    paddingRight *= 0.65f;
                }
                scale *= 0.65f;
                m_danceGroupTuanhuiBadgeSP.transform.localScale = scale;
                Vector3 effectPos = m_danceGroupTuanhuiEffectTF.localPosition;
                effectPos.x = -(m_danceGroupTuanhuiBadgeSP.transform.localScale.x / 2f + paddingRight);
                m_danceGroupTuanhuiEffectTF.localPosition = effectPos;
            }

            m_nEffect = (byte)nEffect;
            RepleaceEffect();
        }

        
    }
    public void RemoveDanceGroup()
    {
        // Hides the area and unloads the effect, but the group label text stays as it was.
        RefreshPos_Area(false);
    }
    #endregion

    /// <summary>
    /// 设置婚礼中角色的身份
    /// </summary>
    /// <param name="type"></param>
    /// <param name="name"></param>
    public void SetWeddingPlayerType(byte type, string name)
    {
        string typeName = string.Empty;

        // Types 1 to 5 prefix the name with the tip text for "CoupleType_<type>" and a space; any
        // other type shows the name alone.
        if (type > 0 && type < 6)
        {
            typeName = SystemTips.GetTipsContent("CoupleType_" + type);
            typeName += " " + name;
        }
        else
        {
            typeName = name;
        }

        m_NameLabel.text = typeName;

        RefreshPos_VIPIcon();
    }

    /// <summary>
    /// 刷新整个区域的位置
    /// </summary>
    /// <param name="bShowDanceGroup"></param>
    private void RefreshPos_Area(bool bShowDanceGroup)
    {
        float yPos = 0;
        if (bShowDanceGroup)
        {
            m_goDanceGroupArea.SetActive(true);

            // Example: group label at y 0.3 with y scale 0.2 puts the name area at 0.55; when
            // hidden it sits at 0.
            yPos = m_DanceGroup.transform.localPosition.y + m_DanceGroup.transform.localScale.y + 0.05f;
        }
        else
        {
            m_goDanceGroupArea.SetActive(false);

            if (m_OwnPlayer != null)
            {
                // Unloads only when an owner is set, matching RepleaceEffect, which loads only
                // then.
                UnloadEffectSync(m_effectBase);
            }
        }
        Vector3 tmpVec3 = m_goRoleNameArea.transform.localPosition;
        tmpVec3.y = yPos;
        m_goRoleNameArea.transform.localPosition = tmpVec3;        
    }
    /// <summary>
    /// 刷新VIP图标的显示位置
    /// </summary>
    private void RefreshPos_VIPIcon()
    {
        // Without a font the name can't be measured, so the icon stays where it was.
        if (m_NameLabel.font != null)
        {
            Vector3 vipIconPos = m_VIPIconInitPos;
            Vector2 playerNameSize = m_NameLabel.font.CalculatePrintedSize(m_NameLabel.text, m_NameLabel.supportEncoding, m_NameLabel.symbolStyle);
            // Example: base x 5, name width 20, scale 1 moves the icon to x 15.
            vipIconPos.x += playerNameSize.x * m_NameLabel.cachedTransform.localScale.x / 2f;
            m_goVIPIcon.transform.localPosition = vipIconPos;
        }
    }
    /// <summary>
    /// 设置VIP图标
    /// </summary>
    /// <param name="bValid">是否可用</param>
    /// <param name="nLevel">VIP等级</param>
    public void SetVIPIcon(bool bValid, ushort nLevel)
    {
        // When hidden, the icon keeps its previous sprite.
        m_goVIPIcon.SetActive(bValid);
        if (bValid)
        {
            m_spriteVIP.spriteName = VIPData.GetVIPSpriteName(bValid, nLevel);
            Vector3 scale = GlobalFunc.SpriteScale(m_spriteVIP.atlas, m_spriteVIP.spriteName);
            m_spriteVIP.transform.localScale = scale;
        }
    }

    /// <summary>
    /// 增加经验
    /// </summary>
    /// <param name="exp"></param>
    public void AddExpEffect(int exp)
    {
        if (m_HUDText != null)
        {
            string s = "+" + exp.ToString() + "exp";
            // Places the text at the name area's y plus the name label's y scale, just above the
            // name; an exp of 50 shows "+50exp" in green.
            float yPos = m_goRoleNameArea.transform.localPosition.y + m_NameLabel.transform.localScale.y;
            Vector3 tmpVec3 = m_HUDText.transform.localPosition;
            tmpVec3.y = yPos;
            m_HUDText.transform.localPosition = tmpVec3;
            m_HUDText.Add(s, UnityEngine.Color.green, 0f);
        }
    }
    #region 舞队图标特效
    void RepleaceEffect()
    {
        // Without an owner no effect is loaded, though the ids have still been stored.
        if (m_OwnPlayer != null)
        {
            if (m_effectBase == null)
            {
                m_effectBase = new EffectElemTuanhui();
            }
            m_effectBase.tf = m_danceGroupTuanhuiEffectTF;
            // Pos is the world position of the effect transform at the time of this call.
            m_effectBase.Pos = m_effectBase.tf.position;
            MainGame.maingame.StartCoroutine(LoadEffectPartAsyn(m_effectBase, m_nEffect, false));
        }
    }
    public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, int nEffectId, bool bShowLoading)
    {
        if (bShowLoading)
        {
            LoadingControl.ShowLoading(true);
        }

        // The old effect goes first; if the id has no info entry, the badge is left without an
        // effect.
        UnloadEffectSync(effectBase);
        
        CTuanhuiEffectInfo effectInfo = StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById((ushort)nEffectId);
        // Unloading clears EffectName, so after a successful unload this name check doesn't block
        // reloading the same effect.
        if (effectInfo != null && !effectBase.EffectName.Equals(effectInfo.m_name))
        {
            effectBase.EffectName = effectInfo.m_name;
            IEnumerator itor = _LoadEffectAsync(effectBase);
            // Steps the inner iterator by hand, yielding one frame per step and ignoring what it
            // yields.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        if (bShowLoading)
        {
            LoadingControl.ShowLoading(false);
        }
    }
    IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        if (!string.IsNullOrEmpty(effectBase.EffectName))
        {
            IEnumerator itor = EffectLoader.LoadEffectAsync(effectBase.EffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            
            // If no asset is found, EffectMain stays unset while EffectName keeps the new name.
            GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
            if (null != effectAsset)
            {
                effectBase.EffectMain = Instantiate(effectAsset) as GameObject;
                // The cast requires an EffectElemTuanhui; the instance sits on the badge's effect
                // transform at zero offset and unit scale, on the Player_Title layer.
                effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf;
                effectBase.EffectMain.transform.localPosition = Vector3.zero;
                effectBase.EffectMain.transform.localScale = Vector3.one;
                GlobalFunc.SetLayer(effectBase.EffectMain, GameLayer.Player_Title, true);
            }
        }
    }
    public void UnloadEffectSync(EffectBase effectBase)
    {
        // Acts only when a name and a live instance both exist: the reference is cleared before
        // Destroy, the loader releases the asset by name, and the name is emptied for the next
        // load check.
        if (effectBase != null && !string.IsNullOrEmpty(effectBase.EffectName))
        {
            GameObject effectTemp = effectBase.EffectMain;
            if (null != effectTemp)
            {
                effectBase.EffectMain = null;

                Destroy(effectTemp);
                EffectLoader.ReleaseEffect(effectBase.EffectName);
                effectBase.EffectName = string.Empty;
            }
        }
    }

    #endregion
}
