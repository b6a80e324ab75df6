/*
 * Fills the stage detail panel from LanternData.m_CurStageInfo: song, mode, level, target lines,
 * gained stars and rewards. The Next button checks the crystal count before entering the stage.
 * When crystals are short, it offers a path to buy more.
 */
using UnityEngine;

public class LanternZone_StageInfo : MonoBehaviour 
{
    [SerializeField] UILabel m_StageSong;
    [SerializeField] UILabel m_StageMode;
    [SerializeField] UILabel m_StageLevel;
    [SerializeField] UILabel m_StageTarget;
    [SerializeField] UISprite[] m_Stars;
    [SerializeField] LanternZone_StageRewardList m_RewardList;

	public void InitStageInfo()
    {
        m_StageSong.text = LanternData.m_CurStageInfo.m_SongName;
        string mode_str = string.Empty;
        // Mode 0 shows the all-modes text. Any other value is looked up as a model ID, and the
        // label stays blank if no model matches.
        if (0 == LanternData.m_CurStageInfo.m_SongMode)
        {
            mode_str = SystemTips.GetTipsContent("Room_ModeAll");
        }
        else
        {
            CModelInfo modelInfo = StaticData.ModelDataMgr.GetModelByID(LanternData.m_CurStageInfo.m_SongMode);
            if (modelInfo != null)
                mode_str = modelInfo.m_strModelName;
        }
        m_StageMode.text = mode_str;
        string level_str = string.Empty;
        // Levels 1, 2 and 3 map to easy, normal and hard. Any other value leaves the label blank.
        if (1 == LanternData.m_CurStageInfo.m_SongLevel)
        {
            level_str = SystemTips.GetTipsContent("Room_LevelEasy");
        }
        else if (2 == LanternData.m_CurStageInfo.m_SongLevel)
        {
            level_str = SystemTips.GetTipsContent("Room_LevelNormal");
        }
        else if (3 == LanternData.m_CurStageInfo.m_SongLevel)
        {
            level_str = SystemTips.GetTipsContent("Room_LevelHard");
        }
        m_StageLevel.text = level_str;
        string target_str = string.Empty;
        // Targets are joined with newlines and no trailing newline. For example, ["Combo 50",
        // "Score A"] becomes "Combo 50\nScore A". An empty list gives an empty label.
        for (int i = 0; i < LanternData.m_CurStageInfo.m_TargetInfo.Count; i++)
        {
            target_str += LanternData.m_CurStageInfo.m_TargetInfo[i];
            if (i != LanternData.m_CurStageInfo.m_TargetInfo.Count - 1)
                target_str += "\n";
        }
        m_StageTarget.text = target_str;

        // All stars are hidden first, then the first m_StarGained are shown. m_StarGained must not
        // exceed m_Stars.Length, or the indexer throws.
        foreach (UISprite star in m_Stars)
            star.gameObject.SetActive(false);
        for (int i = 0; i < LanternData.m_CurStageInfo.m_StarGained; i++)
            m_Stars[i].gameObject.SetActive(true);
        // The reward list fills over several frames as a coroutine on this component. It stops if
        // this GameObject is deactivated, for example by the close button.
        StartCoroutine(m_RewardList.InitItemList(LanternData.m_CurStageInfo.m_RewardList, LanternData.m_CurStageInfo.m_Money));
    }
    
    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
    void OnClickNextBtn()
    {
        // Equal counts are enough. Boss stages, and stages with any help props listed, go through
        // the help prop window instead of sending the entry request here.
        if (LanternData.m_CurCrystalCount >= LanternData.m_CurStageInfo.m_CrystalNeed)
        {
            if (LanternData.m_CurStageInfo.m_IsBossStage
                || LanternData.m_StageHelpPropList.Count > 0)
            {
                UIMgr.ShowUISync(UIFlag.UI_LanternHelpProp, null);
            }
            else
            {
                // The room is destroyed before the entry request is sent. An EnterStageFail reply
                // is shown by LanternZoneUI_Control.OnEnterStageFail.
                RoomData.DestroyRoom();
                GameMsg_C2S_RequestEnterStage msg = new GameMsg_C2S_RequestEnterStage();
                msg.m_StageIndex = LanternData.m_ChoosedStage;
                MainLogic.SendMsg(msg);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_EnterStageSuc, GameMsgType.MSG_S2C_EnterStageFail);
            }
        }
        else
        {
            string crystalneed = LanternData.m_CurStageInfo.m_CrystalNeed.ToString();
            // The crystal need is passed as the third argument, after an empty string. Choosing
            // the buy button calls BuyCrystal.
            string text = SystemTips.GetTipsContent("LanternCrystal_NotEnough", string.Empty, crystalneed);
            TipsBoxControl.ShowYesNoTipsBox(text, SystemTips.GetTipsContent("All_Buy"), BuyCrystal);
        }
    }
    void BuyCrystal(object ob)
    {
        UIMgr.ShowUISync(UIFlag.UI_LanternCrystalTrade, null);
    }
}
