/*
 * Drives a quest window made of a list of quest rows and a detail pane for the selected quest,
 * which shows its description, completion conditions, rewards and a state button. Start registers
 * handlers for quest-list, accept and reward replies from the server. The list handler rebuilds
 * the rows, while the accept and reward handlers either redraw the current detail or ask for a
 * fresh list. Selecting a row calls SetSelectedData, which stores the row as the current item and
 * restarts the detail coroutine, so m_CurQuestItem must be set before the state button acts.
 * Opening a detail during the press-quest guide step advances the guide and may highlight the
 * complete button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuestEditor.LogicScripts;

/// <summary>
/// Owns the detail widgets and the current selection; rows keep a back reference to it, passed in
/// through QuestUI_Item.Init.
/// </summary>
public class QuestUI_Ctrl : UIWnd
{
    [SerializeField]
    private UILabel m_DescTxtLabel = null;
    [SerializeField]
    private UILabel m_CondTxtLabel = null;
    [SerializeField]
    private UILabel m_PrizeTxtLabel = null;

    [SerializeField]
    private GlobUI_GoodsItem m_PrizeItem0 = null;
    [SerializeField]
    private GlobUI_GoodsItem m_PrizeItem1 = null;

    [SerializeField]
    private QuestUI_StateBtn m_StateBtn = null;

    [SerializeField]
    private QuestUI_ItemList m_ItemList = null;

    /// <summary>
    /// Arrow marker that SetSelectedData moves under the selected row.
    /// </summary>
    [SerializeField]
    private Transform m_ArrowTran = null;

    [SerializeField]
    private Transform m_DescLabelTran = null;
    [SerializeField]
    private Transform m_CondLabelTran = null;
    [SerializeField]
    private Transform m_PrizeLabelTran = null;

    /// <summary>
    /// Shown only when the selected quest id has no quest document; HidAll hides it again.
    /// </summary>
    [SerializeField]
    private Transform m_NoQuestLabelTran = null;

    /// <summary>
    /// The camera and the two corner transforms are used only to project the complete button's
    /// rectangle into screen space for the guide highlight.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera = null;
    [SerializeField]
    private Transform m_CompleteBtnTL = null;
    [SerializeField]
    private Transform m_CompleteBtnBR = null;

    /// <summary>
    /// Window to return to on close; it stays UI_World unless OnShowWnd receives an ExData value.
    /// </summary>
    UIFlag m_WhereComeFrom = UIFlag.UI_World;
    /// <summary>
    /// Selected row. It is null until a row is selected, and the accept-reply and state-button
    /// paths log an error and return while it is null.
    /// </summary>
    [HideInInspector]
    public QuestUI_Item m_CurQuestItem = null;
    /// <summary>
    /// Handle of the running detail coroutine, kept so that a new selection can stop the old one
    /// before it finishes loading reward icons.
    /// </summary>
    private Coroutine m_ShowQuestCoroutine = null;

    void Start()
    {
        // These three handlers receive the replies to SendGetQuestList, AcceptQuest and
        // AcceptPrize respectively.
        NetObserver.AddNetMsgProcessor(GameMsgType._GameMsg_S2C_GetQuestList, new NetMsgProcessor(OnMsgGetQuestList));
        NetObserver.AddNetMsgProcessor(GameMsgType._GameMsg_S2C_AcceptQuestResult, new NetMsgProcessor(OnAcceptQuestResult));

        NetObserver.AddNetMsgProcessor(GameMsgType._GameMsg_S2C_GetQuestRewardResult, new NetMsgProcessor(OnGetQuestRewardResult));
    }

    // 进来的时候
    public override void OnShowWnd(WndData wndData)
    {        
        // ExData is cast directly to UIFlag, so callers must pass a UIFlag there or leave it null.
        if (wndData != null && wndData.ExData != null)
        {
            // 记录进来之前在哪
            m_WhereComeFrom = (UIFlag)wndData.ExData;
        }
               
        // Clears the detail pane before the list is rebuilt, so no earlier quest's detail stays
        // visible while nothing is selected.
        HidAll();

        // 填充ItemList数据
        m_ItemList.InitList();

        base.OnShowWnd(wndData);
    }

    // 退出的时候
    public override void OnDisableEx()
    {
        // 数据退场
        m_ItemList.ResetPanel();
        m_ItemList.HidAllChildren();

        base.OnDisableEx();
    }

    public void OnMsgGetQuestList(GameMsgBase msg)
    {
        // 更新 任务窗口列表
        m_ItemList.InitList();
    }

    public void OnAcceptQuestResult(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptQuestResult recvmsg = (GameMsg_S2C_AcceptQuestResult)msg;
        // Result 1 only logs an error, 0 is success, and any other value logs as unexpected. On
        // success, a reply whose quest id differs from the current row's is dropped with an error,
        // because the refresh applies only to m_CurQuestItem.
        if (recvmsg.m_nResult == 1)
        {
            Debug.LogError("GameMsg_S2C_AcceptQuestResult failure.");
        }
        else if (recvmsg.m_nResult == 0)
        {            
            if (m_CurQuestItem == null || m_CurQuestItem.m_SelfQuestItem == null || m_CurQuestItem.m_SelfQuestItem.m_nQuestID != recvmsg.m_nQuestID)
            {
                Debug.LogError("Current quest item can not be null or id is not matching,id=" + recvmsg.m_nQuestID);
                return;
            }
            else
            {
                // Reloads the quest from QuestData so the row and the pane reflect its state after
                // acceptance; SetSelectedData then redraws both and restarts the detail coroutine.
                m_CurQuestItem.m_SelfQuestItem = QuestData.GetQuestByID(recvmsg.m_nQuestID);
                SetSelectedData(m_CurQuestItem.GetSelectedArrow(), m_CurQuestItem);
            }
        }
        else
        {
            Debug.LogError("GameMsg_S2C_AcceptQuestResult unException.");
        }      
    }    

    // 领取任务回包
    void OnGetQuestRewardResult(GameMsgBase pmsgbase)
    {
        GameMsg_S2C_GetQuestRewardResult msg = (GameMsg_S2C_GetQuestRewardResult)pmsgbase;

        if (msg.m_nResult == 0)
        {
            // A successful claim during the complete-quest guide step removes the highlight over
            // the complete button.
            if (MainLogic.ProcGuideStep == ProcGuide.World_ToCompleteQuest)
            {
                ProcGuideControl.HideGuide();
            }

            // OnMsgGetQuestList, registered for _GameMsg_S2C_GetQuestList, rebuilds the rows when
            // the list arrives, so the claimed quest's new state shows only after that round trip.
            SendGetQuestList();
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Quest_HaveRewardError"), null);
        }
    }

    // 发请求任务列表报文
    void SendGetQuestList()
    {
        GameMsg_C2S_GetQuestList msg = new GameMsg_C2S_GetQuestList();
        MainLogic.SendMsg(msg);
    }

    #region"QuestComplete接口类集"
    /// <summary>
    /// Joins the completion text of every condition type the quest document defines, in enum order
    /// from Quest_Complete_None up to but not including Quest_Complete_NumMax. Each part is
    /// followed by cs_End, and the last separator is then replaced by cs_EndAll. With parts A and B
    /// the result is A+cs_End+B+cs_EndAll. With no parts it returns an empty string and cs_EndAll
    /// is not added.
    /// </summary>
    string GetQuestConditionString(CQuestDocNew qDoc, QuestItem qItem)
    {
        Quest_Complete_Type pQuestType = Quest_Complete_Type.Quest_Complete_None;
        string pCondution = string.Empty;
        string cEnd = QuestEditor.LogicScripts.CalvatiaWorld.CompleteString.Instance.cs_End;
        string cEndAll = QuestEditor.LogicScripts.CalvatiaWorld.CompleteString.Instance.cs_EndAll;

        for (; pQuestType < Quest_Complete_Type.Quest_Complete_NumMax; pQuestType++)
        {
            QuestEditor.LogicScripts.CalvatiaWorld.IQuestComplete IcQuest = qDoc.GetComplete(pQuestType);
            if (IcQuest != null)
            {
                pCondution += IcQuest.GetCompleteString(qItem) + cEnd;
            }
        }

        if (!string.IsNullOrEmpty(pCondution))
        {
            // TrimEnd treats cEnd as a set of characters and strips every trailing character found
            // in that set, not just one copy of the separator.
            pCondution = pCondution.TrimEnd(cEnd.ToCharArray()) + cEndAll;
        }

        return pCondution;
    }

    #endregion

    /// <summary>
    /// Coroutine that fills the detail pane from the CQuestDocNew for qItem. It yields while reward
    /// icons initialize, so SetSelectedData can stop it midway. If the quest id has no document,
    /// only the no-quest label is shown.
    /// </summary>
    public IEnumerator ShowQuestItem(QuestItem qItem)
    {
        HidAll();

        // 获得详细任务数据
        CQuestDocNew qQuestDoc = StaticData.QuestNewMgr.GetQuestByID(qItem.m_nQuestID);
        if (qQuestDoc != null)
        {
            // 任务描述
            m_DescTxtLabel.text = qQuestDoc.BaseInfo.Description;
            m_DescTxtLabel.gameObject.SetActive(true);
            m_DescLabelTran.gameObject.SetActive(true);

            CMusicInfoManager pMusicMgr = StaticData.MusicDataMgr;
            CItemInfoManager pItemMgr = StaticData.ItemDataMgr;
            // Condition text comes from GetQuestConditionString. The state button that follows
            // takes its state from the live QuestItem, not from the document, and
            // OnStateBtnClickEvent reads that state back through m_CurState.
            string strTarget = GetQuestConditionString(qQuestDoc, qItem);
            m_CondTxtLabel.text = strTarget;
            m_CondTxtLabel.gameObject.SetActive(true);
            m_CondLabelTran.gameObject.SetActive(true);

            // 任务状态按键
            m_StateBtn.SetState((QuestState)qItem.m_nState);
            m_StateBtn.gameObject.SetActive(true);

            // 三角符号
            m_ArrowTran.gameObject.SetActive(true);

            // 任务奖励
            m_PrizeTxtLabel.text = qQuestDoc.GetRewardString();
            m_PrizeTxtLabel.gameObject.SetActive(true);
            m_PrizeLabelTran.gameObject.SetActive(true);

            // The reward set depends on the main player's IsBoy flag; a null dictionary leaves
            // both prize slots hidden.
            Dictionary<ushort, CQuestItem> pDic = qQuestDoc.GetRewardItems(NewPlayer.MainPlayer.RoleAttr.IsBoy);
            if (pDic != null)
            {
                int nIndex = 0;

                foreach (KeyValuePair<ushort, CQuestItem> kv in pDic)
                {
                    CQuestItem pQuestItem = kv.Value;

                    if (pQuestItem == null)
                    {
                        Debug.LogError("CQuestItem can not be null.");
                        continue;
                    }

                    // There are only two prize slots: index 1 uses the second slot and every other
                    // index uses the first. A null entry is skipped without advancing the index,
                    // so the next valid item still takes the slot.
                    GlobUI_GoodsItem pGoodsItem = m_PrizeItem0;
                    if (nIndex == 1)
                    {
                        pGoodsItem = m_PrizeItem1;
                    }

                    // InitGlobItem returns an enumerator that is stepped here by hand, yielding
                    // one frame per step, so icon setup is spread over frames inside this
                    // coroutine instead of starting a nested one.
                    var itor = pGoodsItem.InitGlobItem(pQuestItem.ItemID, pQuestItem.QuantityRequired, pQuestItem.ValidTime);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    pGoodsItem.gameObject.SetActive(true);
                    m_PrizeLabelTran.gameObject.SetActive(true);

                    nIndex++;
                }
            }

            // 引导完成任务
            if (MainLogic.ProcGuideStep == ProcGuide.World_ToPressQuest)
            {
                // This runs only after all reward icons are drawn. The guide advances to
                // World_ToCompleteQuest for whichever quest is selected, but the highlight appears
                // only when that quest is UnAward; otherwise any shown guide is hidden.
                MainLogic.ProcGuideStep = ProcGuide.World_ToCompleteQuest;
                MainLogic.ReportProcGuideStep();

                if (qItem.m_nState == (byte)QuestState.UnAward)
                {
                    // Both corners are converted from world to screen coordinates by m_MainCamera,
                    // so the highlighted rectangle matches where the button currently sits on
                    // screen.
                    Vector3 screenTL = m_MainCamera.WorldToScreenPoint(m_CompleteBtnTL.position);
                    Vector3 screenBR = m_MainCamera.WorldToScreenPoint(m_CompleteBtnBR.position);
                    string bubbleTips = SystemTips.GetTipsContent("ProcGuide_ToCompleteQuest");
                    ProcGuideControl.ShowGuide(screenTL, screenBR, BubblePos.TL, bubbleTips);
                }
                else
                {
                    ProcGuideControl.HideGuide();
                }
            }
        }
        else
        {
            ShowNoQuestLabel();
        }

        yield return null;
    }

    /// <summary>
    /// Variant of ShowQuestItem that builds the pane from CQuestDoc and the per-target progress
    /// list in qItem. It fills the same widgets with its own text layout and sets the state button
    /// after the rewards instead of before.
    /// </summary>
    public IEnumerator ShowQuestItem2(QuestItem qItem)
    {
        HidAll();
        // 获得详细任务数据
        CQuestDoc pQuestDoc = StaticData.QuestMgr.GetQuest(qItem.m_nQuestID);
        if (pQuestDoc != null)
        {
            // 任务描述
            m_DescTxtLabel.text = pQuestDoc.Desccription;
            m_DescTxtLabel.gameObject.SetActive(true);
            m_DescLabelTran.gameObject.SetActive(true);

            // 任务要求
            CMusicInfoManager pMusicMgr = StaticData.MusicDataMgr;
            CItemInfoManager pItemMgr = StaticData.ItemDataMgr;
            string strTarget = string.Empty;
            // Each target adds a label part followed by a progress suffix and a newline. For
            // example, m_nCompleteCount 2 and m_nRequireCount 5 add 2/5 inside an NGUI color tag.
            // Null targets are skipped entirely. GROUP_LEVEL, SCHOOL and MARRIAGE_LEVEL add no
            // label but still get the suffix.
            foreach (QuestTargetSend pQuestTarget in qItem.m_listTarget)
            {
                if (pQuestTarget == null)
                {
                    Debug.LogError("QuestTargetSend  can not be null.");
                    continue;
                }

                switch ((QuestTargetType)pQuestTarget.m_ntype)
                {
                    case QuestTargetType.MUSIC:
                        // MUSIC targets take their text from GetMusicTargetInfo, which reads the
                        // quest document's music entries rather than the target's own fields.
                        strTarget += GetMusicTargetInfo(pQuestTarget, pQuestDoc, pMusicMgr, pItemMgr);
                        break;
                    case QuestTargetType.ITEM_USE:
                        CItemInfo pItemInfo = pItemMgr.GetByID(pQuestTarget.m_nItem);
                        if (pItemInfo != null)
                        {
                            strTarget += pItemInfo.m_strName;
                        }
                        break;
                    case QuestTargetType.ITEM_COLLECTION:
                        CItemInfo qItemInfo = pItemMgr.GetByID(pQuestTarget.m_nItem);
                        if (qItemInfo != null)
                        {
                            strTarget += qItemInfo.m_strName;
                        }
                        break;
                    case QuestTargetType.FRIEND_COUNT:
                        strTarget += SystemTips.GetTipsContent("Quest_FriendNum");
                        break;
                    case QuestTargetType.GROUP_LEVEL:
                        break;
                    case QuestTargetType.HOTVALUE:
                        strTarget += SystemTips.GetTipsContent("Quest_HotNum");
                        break;
                    case QuestTargetType.LEVEL:
                        strTarget += SystemTips.GetTipsContent("Quest_LevNum");
                        break;
                    case QuestTargetType.SCHOOL:
                        break;
                    case QuestTargetType.MARRIAGE_LEVEL:
                        break;
                }

                strTarget += "   [006400]" + pQuestTarget.m_nCompleteCount.ToString() + "/" + pQuestTarget.m_nRequireCount.ToString() + "[-]\n";
            }
            m_CondTxtLabel.text = strTarget;
            m_CondTxtLabel.gameObject.SetActive(true);
            m_CondLabelTran.gameObject.SetActive(true);

            // 任务奖励
            string str_Exp = string.Empty;
            string str_Money = string.Empty;
            
            str_Exp = pQuestDoc.RewardExp.ToString();
            str_Money = pQuestDoc.RewardMoney.ToString();
            
            // The reward line lists money first, then experience, each after its own localized
            // label.
            m_PrizeTxtLabel.text = SystemTips.GetTipsContent("Quest_GB") + str_Money + "  " + SystemTips.GetTipsContent("Quest_Exp") + str_Exp;
            m_PrizeTxtLabel.gameObject.SetActive(true);
            m_PrizeLabelTran.gameObject.SetActive(true);

            // RewardItemChoices is used unless the player's IsBoy flag is set, which switches to
            // RewardItemPlus. Hashtable key order is not defined, so which item lands in which
            // prize slot follows the table's enumeration order.
            Hashtable pHashTable = pQuestDoc.RewardItemChoices;
            if (NewPlayer.MainPlayer.RoleAttr.IsBoy)
            {
                pHashTable = pQuestDoc.RewardItemPlus;
            }

            int nIndex = 0;

            foreach (ushort nItem in pHashTable.Keys)
            {
                CQuestItem pQuestItem = (CQuestItem)pHashTable[nItem];

                if (pQuestItem == null)
                {
                    Debug.LogError("CQuestItem can not be null.");
                    continue;
                }

                GlobUI_GoodsItem pGoodsItem = m_PrizeItem0;
                if (nIndex == 1)
                {
                    pGoodsItem = m_PrizeItem1;
                }

                var itor = pGoodsItem.InitGlobItem(pQuestItem.ItemID, pQuestItem.QuantityRequired, pQuestItem.ValidTime);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                pGoodsItem.gameObject.SetActive(true);
                m_PrizeLabelTran.gameObject.SetActive(true);

                nIndex++;
            }

            // 任务状态按键
            m_StateBtn.SetState((QuestState)qItem.m_nState);
            m_StateBtn.gameObject.SetActive(true);

            // 三角符号
            m_ArrowTran.gameObject.SetActive(true);

            // 引导完成任务
            if (MainLogic.ProcGuideStep == ProcGuide.World_ToPressQuest)
            {
                MainLogic.ProcGuideStep = ProcGuide.World_ToCompleteQuest;
                MainLogic.ReportProcGuideStep();

                if (qItem.m_nState == (byte)QuestState.UnAward)
                {
                    Vector3 screenTL = m_MainCamera.WorldToScreenPoint(m_CompleteBtnTL.position);
                    Vector3 screenBR = m_MainCamera.WorldToScreenPoint(m_CompleteBtnBR.position);
                    string bubbleTips = SystemTips.GetTipsContent("ProcGuide_ToCompleteQuest");
                    ProcGuideControl.ShowGuide(screenTL, screenBR, BubblePos.TL, bubbleTips);
                }
                else
                {
                    ProcGuideControl.HideGuide();
                }
            }


        }
        else
        {
            ShowNoQuestLabel();
        }
    }

    /// <summary>
    /// Builds a description for every music entry in the quest document and joins the entries with
    /// no separator between them. Each entry runs in this order: required cloth names, play mode,
    /// minimum players, difficulty, song name (or the Quest_Tip11 text when MusicID is 0), the
    /// continuous flag, required count, then the optional thresholds.
    /// </summary>
    private string GetMusicTargetInfo(QuestTargetSend pTargetSend, CQuestDoc pQuestDoc, CMusicInfoManager pMusicMgr, CItemInfoManager pItemMgr)
    {
        if (pQuestDoc == null && pItemMgr == null)
        {
            Debug.LogError("CQuestDoc or CItemInfoManager can not be null.");
        }

        string strTarget = string.Empty;        
        int nCount = 0;

        foreach (DictionaryEntry pEntry in pQuestDoc.Musics)
        {
            CQuestMusic pQuestMusic = (CQuestMusic)pEntry.Value;
            if (pQuestMusic == null)
            {
                Debug.LogError("CQuestMusic can not be null.");
                continue;
            }

            foreach (DictionaryEntry pClothEntry in pQuestMusic.Cloth)
            {
                CQuestItem pQuestItem = (CQuestItem)pClothEntry.Value;
                if (pQuestItem == null)
                {
                    Debug.LogError("CQuestItem can not be null.");
                    continue;
                }

                CItemInfo pItemInfo = pItemMgr.GetByID(pQuestItem.ItemID);
                if (pItemInfo != null)
                {
                    // nCount is shared across all music entries, so the Quest_Tip1 lead-in appears
                    // once, before the first cloth name found anywhere. Cloth ids with no item
                    // info are left out.
                    if (nCount == 0)
                    {
                        strTarget += SystemTips.GetTipsContent("Quest_Tip1");
                    }
                    strTarget += "<[2600D7]" + pItemInfo.m_strName + "[-]>";
                    nCount++;
                }
            }

            // Mode values other than the four listed add no mode text.
            switch (pQuestMusic.ModelID)
            {
                case (byte)ECT.QAT.EMode.AUTO:
                    strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip22") + "[-]";
                    break;
                case (byte)ECT.QAT.EMode.ASYNCHRO:
                    strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip3") + "[-]";
                    break;
                case (byte)ECT.QAT.EMode.SPECIAL:
                    strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip5") + "[-]";
                    break;
                case (byte)ECT.QAT.EMode.SYNCHRO:
                    strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip4") + "[-]";
                    break;
            }

            if (pQuestMusic.MinPlayerNum != 0)
            {
                strTarget += SystemTips.GetTipsContent("Quest_Tip7") + "[2600D7]" + pQuestMusic.MinPlayerNum.ToString() + "[-]" + SystemTips.GetTipsContent("Quest_Tip8");
            }

            strTarget += SystemTips.GetTipsContent("Quest_Tip9");

            // Difficulty 0 adds Quest_MusicRadom, values 1 to 3 map to Quest_Tip23 through
            // Quest_Tip25, and any other value adds nothing.
            if (pQuestMusic.Difficulty != 0)
            {
                switch (pQuestMusic.Difficulty)
                {
                    case 1:
                        strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip23") + "[-]";
                        break;
                    case 2:
                        strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip24") + "[-]";
                        break;
                    case 3:
                        strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip25") + "[-]";
                        break;
                }
            }
            else
            {
                strTarget += SystemTips.GetTipsContent("Quest_MusicRadom");
            }

            if (pQuestMusic.MusicID == 0)
            {
                strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip11") + "[-]";
            }
            else
            {
                // A MusicID with no music info adds no song text.
                CMusicInfo pMusicInfo = pMusicMgr.GetMusicByID(pQuestMusic.MusicID);
                if (pMusicInfo != null)
                {
                    strTarget += "[2600D7]" + pMusicInfo.m_strMusicName + "[-]";
                }
            }

            if (pQuestMusic.BConRequired)
            {
                strTarget += "[2600D7]" + SystemTips.GetTipsContent("Quest_Tip12") + "[-]";
            }

            if (pQuestMusic.QuantityRequired > 0)
            {
                strTarget += "[2600D7]" + pQuestMusic.QuantityRequired.ToString() + "[-]" + SystemTips.GetTipsContent("Quest_Tip13");
            }

            // Threshold texts are collected separately, each ending with All_Comma, and are
            // appended after Quest_Tip26 only when at least one is non-zero. For example, MinScore
            // 5000 alone adds Quest_Tip26, Quest_Tip14, the tagged 5000 and a trailing comma.
            string strOr = string.Empty;
            if (pQuestMusic.MinScore != 0)
            {
                strOr += SystemTips.GetTipsContent("Quest_Tip14") + "[2600D7]" + pQuestMusic.MinScore.ToString() + "[-]" + SystemTips.GetTipsContent("All_Comma");
            }
            if (pQuestMusic.MinPerfect != 0)
            {
                strOr += SystemTips.GetTipsContent("Quest_Tip16") + "[2600D7]" + pQuestMusic.MinPerfect.ToString() + "[-]" + SystemTips.GetTipsContent("All_Comma");
            }
            if (pQuestMusic.MinConPerfect != 0)
            {
                strOr += SystemTips.GetTipsContent("Quest_Tip17") + "[2600D7]" + pQuestMusic.MinConPerfect.ToString() + "[-]" + SystemTips.GetTipsContent("All_Comma");
            }
            if (pQuestMusic.MinCombo != 0)
            {
                strOr += SystemTips.GetTipsContent("Quest_Tip19") + "[2600D7]" + pQuestMusic.MinCombo.ToString() + "[-]" + SystemTips.GetTipsContent("All_Comma");
            }
            if (pQuestMusic.MaxFail != 0)
            {
                strOr += SystemTips.GetTipsContent("Quest_Tip18") + SystemTips.GetTipsContent("Quest_Tip28") + "[2600D7]" + pQuestMusic.MaxFail.ToString() + "[-]" + SystemTips.GetTipsContent("All_Comma");
            }
            if (pQuestMusic.MinRank != 0)
            {
                strOr += SystemTips.GetTipsContent("Quest_Tip20") + "[2600D7]" + pQuestMusic.MinRank.ToString() + "[-]" + SystemTips.GetTipsContent("Quest_Tip21") + SystemTips.GetTipsContent("All_Comma");
            }

            // Quest_Tip27 is added only when more than one play is required, and it comes before
            // the threshold block.
            if (pQuestMusic.QuantityRequired > 1)
            {
                strTarget += SystemTips.GetTipsContent("Quest_Tip27");
            }
            if (strOr != string.Empty)
            {
                strTarget += SystemTips.GetTipsContent("Quest_Tip26") + strOr;
            }
        }
        return strTarget;
    }

    /// <summary>
    /// Hides every detail widget, including the no-quest label; the show paths then enable only
    /// what they fill.
    /// </summary>
    public void HidAll()
    {
        m_DescTxtLabel.gameObject.SetActive(false);
        m_CondTxtLabel.gameObject.SetActive(false);
        m_PrizeTxtLabel.gameObject.SetActive(false);

        m_PrizeItem0.gameObject.SetActive(false);
        m_PrizeItem1.gameObject.SetActive(false);

        m_ArrowTran.gameObject.SetActive(false);

        m_DescLabelTran.gameObject.SetActive(false);
        m_CondLabelTran.gameObject.SetActive(false);
        m_PrizeLabelTran.gameObject.SetActive(false);

        m_StateBtn.gameObject.SetActive(false);

        m_NoQuestLabelTran.gameObject.SetActive(false);
    }

    public void ShowNoQuestLabel()
    {
        m_NoQuestLabelTran.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaving during the complete-quest guide step moves the guide to World_ToEnterLobby without
    /// reporting it here; the window then switches back to where it was opened from.
    /// </summary>
    private void OnCloseClickEvent()
    {
        if (MainLogic.ProcGuideStep == ProcGuide.World_ToCompleteQuest)
        {
            MainLogic.ProcGuideStep = ProcGuide.World_ToEnterLobby;
        }

        UIMgr.ShowUISync(m_WhereComeFrom, null, UIID);
    }

    /// <summary>
    /// The action depends on m_StateBtn.m_CurState as set by the last detail load; states other
    /// than UnRead, HaveRead and UnAward do nothing.
    /// </summary>
    private void OnStateBtnClickEvent()
    {
        if (m_CurQuestItem == null)
        {
            Debug.LogError("Current QuestItem can not be null.");
            return;
        }

        // Only an accept changes the row here; a claim's outcome comes with the server's reply.
        switch (m_StateBtn.m_CurState)
        {
            case QuestState.UnRead:
                AcceptQuest();
                // The row label shows Doing before the server answers. A successful reply reloads
                // the quest and redraws it, while a result of 1 only logs an error.
                m_CurQuestItem.SetState(QuestState.Doing);
                break;
            case QuestState.HaveRead:
                AcceptQuest();
                m_CurQuestItem.SetState(QuestState.Doing);
                break;
            case QuestState.UnAward:
                AcceptPrize();
                break;
        }
    }

    private void AcceptQuest()
    {
        // 接受任务
        GameMsg_C2S_AcceptQuest sendMsg = new GameMsg_C2S_AcceptQuest();
        // The quest id is narrowed to ushort for the message.
        sendMsg.m_nQuestID = (ushort)m_CurQuestItem.m_SelfQuestItem.m_nQuestID;
        MainLogic.SendMsg(sendMsg);
    }

    private void AcceptPrize()
    {
        GameMsg_C2S_GetReward msgGetReward = new GameMsg_C2S_GetReward();
        // A quest id of 0 sends nothing.
        if (m_CurQuestItem.m_SelfQuestItem.m_nQuestID != 0)
        {
            msgGetReward.m_nQuestID = m_CurQuestItem.m_SelfQuestItem.m_nQuestID;
            MainLogic.SendMsg(msgGetReward);
        }
    }

    public void SetSelectedData(Transform parentTran, QuestUI_Item qItem)
    {
        // The arrow is reparented and its local position zeroed only when the parent changes,
        // which keeps it on the selected row's marker; reselecting the same row leaves it in
        // place.
        if (m_ArrowTran.parent != parentTran)
        {
            m_ArrowTran.parent = parentTran;

            m_ArrowTran.localPosition = Vector3.zero;
        }

        m_CurQuestItem = qItem;
        // The row label is refreshed from the quest's stored state each time the row is selected.
        m_CurQuestItem.SetState((QuestState)m_CurQuestItem.m_SelfQuestItem.m_nState);

        // Both calls go through MainGame.maingame because StopCoroutine has to be called on the
        // same MonoBehaviour that started the coroutine. Stopping first prevents two detail loads
        // from writing to the same widgets.
        if (m_ShowQuestCoroutine != null)
        {
            MainGame.maingame.StopCoroutine(m_ShowQuestCoroutine);
        }
        m_ShowQuestCoroutine = MainGame.maingame.StartCoroutine(ShowQuestItem(qItem.m_SelfQuestItem));
    }
}

/// <summary>
/// One row in the quest list. It shows title, type and state text, and on selection hands itself to
/// QuestUI_Ctrl.
/// </summary>
public class QuestUI_Item : MonoBehaviour
{
    [SerializeField]
    private UICheckboxExtern m_SelfCheckBox = null;
    [SerializeField]
    private UISprite m_NewSprite = null;
    [SerializeField]
    private UILabel m_StateLabel = null;
    [SerializeField]
    private UILabel m_TitleLabel = null;
    [SerializeField]
    private UILabel m_TypeLabel = null;
    [SerializeField]
    private Transform m_SelectedTran = null;

    /// <summary>
    /// Quest data for this row. QuestUI_Ctrl reads it when the row is selected and replaces it
    /// after a successful accept.
    /// </summary>
    [HideInInspector]
    public QuestItem m_SelfQuestItem = null;

    QuestUI_Ctrl m_QuestCtrl = null;
    QuestUI_ItemList m_QuestItemList = null;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void Init(QuestUI_Ctrl questCtrl, QuestUI_ItemList itemList, Transform parentTran)
    {
        // The radio root groups this checkbox with the other rows under parentTran.
        m_SelfCheckBox.radioButtonRoot = parentTran;

        m_QuestCtrl = questCtrl;
        m_QuestItemList = itemList;
    }

    public void SetTitle(string val)
    {
        m_TitleLabel.text = val;
    }

    public void SetType(string val)
    {
        m_TypeLabel.text = val;
    }

    public void SetCheckBoxState(bool stat)
    {
        m_SelfCheckBox.CheckedInstantly = stat;
    }
        
    public void SetState(QuestState state)
    {
        m_StateLabel.text = GetTipString(state);
    }

    /// <summary>
    /// Besides choosing the text, this toggles the new-marker sprite, which is shown only for
    /// UnRead. HaveRead and any unlisted state fall through to the Quest_UnAccept text.
    /// </summary>
    private string GetTipString(QuestState state)
    {
        string strState = "Quest_UnAccept";
        m_NewSprite.gameObject.SetActive(false);

        switch (state)
        {
            case QuestState.UnRead:
                m_NewSprite.gameObject.SetActive(true);
                break;
            case QuestState.UnAward:
                strState = "Quest_Complete";
                break;
            case QuestState.Doing:
                strState = "Quest_Doing";
                break;
        }

        return SystemTips.GetTipsContent(strState);
    }

    public Transform GetSelectedArrow()
    {
        return m_SelectedTran;
    }

    public UICheckboxExtern GetCheckBox()
    {
        return m_SelfCheckBox;
    }

    /// <summary>
    /// Only reacts when the checkbox becomes checked; unchecking does nothing. All three references
    /// must be set, or the selection is dropped with an error.
    /// </summary>
    public void OnClickEvent(bool isChecked)
    {
        if (isChecked)
        {
            if (m_QuestCtrl == null)
            {
                Debug.LogError("QuestCtrl can not be null.");
                return;
            }

            if (m_SelfQuestItem == null)
            {
                Debug.LogError("QuestItem can not be null.");
                return;
            }

            if (m_QuestItemList == null)
            {
                Debug.LogError("QuestItemList can not be null.");
                return;
            }


            // The first view of an UnRead quest writes state 2 into QuestData, hides the new
            // marker and tells the server the quest was read, all before the detail is shown.
            if ((QuestState)m_SelfQuestItem.m_nState == QuestState.UnRead)
            {
                QuestData.SetQuestState(m_SelfQuestItem.m_nQuestID, (byte)2);
                m_NewSprite.gameObject.SetActive(false);

                // 通知服务器改变此任务状态成已看过的
                GameMsg_C2S_HasReadQuest msgSend = new GameMsg_C2S_HasReadQuest();
                msgSend.m_nQuestID = m_SelfQuestItem.m_nQuestID;
                MainLogic.SendMsg(msgSend);
            }

            // SetSelectedData then moves the arrow, refreshes this row's label and restarts the
            // detail coroutine.
            m_QuestCtrl.SetSelectedData(m_SelectedTran, this);
        }
    }
}
