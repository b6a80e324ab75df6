/*
 * Shows one stage button on a page: index label, normal or boss sprites, enabled state, earned
 * stars and map position. ShowStar and ActivateStage run the after-result effects. They report
 * back to the owning LanternZone_StagePageList, which sequences the effect and the stage clicks.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class LanternZone_StageItem : MonoBehaviour 
{
    [SerializeField] UIImageButton m_StageBtn;
    [SerializeField] UILabel m_IndexLabel;
    [SerializeField] UISprite[] m_Stars;
    [SerializeField] PlayMakerFSM m_FSM;

    private byte m_StageIndex;
    private byte m_ShowStar;
    private LanternZone_StagePageList m_Control;

    public byte StageIndex
    {
        get { return m_StageIndex; }
    }

    public void InitStageInfo(LanternZoneStageBriefInfo info, LanternZone_StagePageList control, LanternZoneWndParam param)
    {
        m_Control = control;
        m_StageIndex = info.m_StageIndex;
        m_IndexLabel.text = info.m_StageIndex.ToString();
        foreach (UISprite star in m_Stars)
            star.gameObject.SetActive(false);

        string normal = string.Empty;
        string disabled = string.Empty;
        if (info.m_IsBossStage)
        {
            normal = "Sdbutton_boss";
            disabled = "Sdbutton_boss_a";
        }
        else
        {
            normal = "Sdbutton_1";
            disabled = "Sdbutton_1_a";
        }
        m_StageBtn.target.spriteName = normal;
        // The target's scale is recomputed from the chosen sprite, so boss and normal buttons keep
        // the sprite's own size.
        m_StageBtn.target.transform.localScale = GlobalFunc.SpriteScale(m_StageBtn.target.atlas, m_StageBtn.target.spriteName);
        m_StageBtn.normalSprite = normal;
        m_StageBtn.hoverSprite = normal;
        m_StageBtn.pressedSprite = normal;
        m_StageBtn.disabledSprite = disabled;
        if (info.m_IsActived)
        {
            // The stage that has just been activated stays disabled while a window param is
            // present. ActivateStage enables it once the page list reaches it.
            if (param != null && LanternData.m_NewActivedStage == info.m_StageIndex)
            {
                m_StageBtn.isEnabled = false;
            }
            else
            {
                m_StageBtn.isEnabled = true;
            }
            // When the result screen returns to the stage just played, and the stage has moved on,
            // its stars are left hidden so ShowStar can animate them. This applies only when the
            // stored stars do not exceed the result's stars. Example: stage 3 won with 2 stars,
            // next stage 4, stored 2 gives no stars shown, and ShowStar(2) animates. With 3
            // stored, all 3 are shown and ShowStar(2) skips straight to FinishShowStar.
            if (param != null
                && param.m_CurStage == info.m_StageIndex
                && param.m_CurStage != param.m_NextStage
                && info.m_StarGained <= param.m_StarCount)
            {
                m_ShowStar = 0;
            }
            else
            {
                m_ShowStar = 0;
                // m_ShowStar counts the visible stars. The index throws if m_StarGained exceeds
                // m_Stars.Length.
                for (int i = 0; i < info.m_StarGained; i++)
                {
                    m_Stars[i].gameObject.SetActive(true);
                    m_ShowStar++;
                }
            }
        }
        else
        {
            // A stage that is not yet active gets the disabled sprite directly, as well as the
            // disabled flag.
            m_StageBtn.isEnabled = false;
            m_StageBtn.target.spriteName = disabled;
        }
        transform.localPosition = new Vector3(info.m_Pos_x, info.m_Pos_y, 0);
    }

    public void ShowStar(byte count)
    {
        // The FSM animation runs only when the new count beats the stars already shown. The count
        // goes into the FSM's StarCount variable before the ShowStar event is sent.
        if (count > m_ShowStar)
        {
            FsmInt fsmInt = m_FSM.FsmVariables.GetFsmInt("StarCount");
            fsmInt.Value = (int)count;
            m_FSM.SendEvent("ShowStar");
        }
        else
        {
            FinishShowStar();
        }
    }
    public void ActivateStage(bool autoStart)
    {
        m_StageBtn.isEnabled = true;
        // Clearing m_NewActivedStage stops later InitStageInfo calls from disabling this stage
        // again. With autoStart, the stage details are requested right away.
        LanternData.m_NewActivedStage = 0;
        if (autoStart)
            m_Control.RequestStageInfo();
    }
    void FinishShowStar()
    {
        m_Control.FinishShowStar();
    }
    void OnClickStageBtn()
    {
        // The page list moves the marker to this stage first, then calls its RequestStageInfo by
        // name.
        m_Control.ClickStageItem(m_StageIndex, "RequestStageInfo");
    }
}
