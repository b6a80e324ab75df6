/*
 * Game settings panel. ShowGameSetting activates it and loads the checkboxes from PlayerSetting.
 * Local options are written straight back to PlayerSetting, while room invites and location
 * sharing are sent to the server and their checkboxes are updated from its success reply. Cloth
 * effect quality is a dropdown of pooled items: the current level's text goes to m_lblShowText and
 * each other configured level gets a pooled item.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏设置界面类
/// </summary>
public class UIGameSetting_Control : NetMonoBehaviour
{
    #region Variables
	
    [SerializeField]
    private UICheckboxExtern m_chkFixedCamera;
    
    [SerializeField]
    private UICheckboxExtern m_chkEmptyScene;
    
    [SerializeField]
    private UICheckboxExtern m_chkMoneyFirst;
    
    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteRoom;

    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteFriend;
    
    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteAskFor;
    
    [SerializeField]
    private UICheckboxExtern m_chkAcceptCustomaryGesture;

    [SerializeField]
    private UICheckboxExtern m_chkOpenLBS;

    [SerializeField]
    private UICheckboxExtern m_chkWorldMapEffect;

    [SerializeField]
    private GameObject m_btnConfirm;

    [SerializeField]
    private GameObject m_btnFeedback;

    [SerializeField]
    private GameObject m_btnExitGame;

    [SerializeField]
    private GameObject m_btnSwitchPlayer;

    [SerializeField]
    private UILabel m_lblShowText;
    
    [SerializeField]
    private GameObject m_ClothEffectItemPrefab;
    
    [SerializeField]
    private UISimpleGrid m_DropdownGrid;

    [SerializeField]
    private PlayMakerFSM m_FSMClothEffect;

    [SerializeField]
    private GameObject m_btnAccountMgr;
    
    [SerializeField]
    private List<GameObject> m_DragList;
    
    [SerializeField]
    private UIGrid m_DragGrid;
    
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    private List<UIGameSetting_ClothEffectItem> m_ClothEffectList = new List<UIGameSetting_ClothEffectItem>();
    /// <summary>
    /// The number of pooled items handed out since the last HideClothEffectItemAll; items below
    /// this index are active.
    /// </summary>
    private int m_nOccupyCount = 0;
    #endregion
	
    private void Awake()
    {
        // Server replies to SendMsg_SetGameSetting arrive through these handlers, which set or
        // report the option's final state.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_OptionSettingSuc, OnOptionSettingSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_OptionSettingFail, OnOptionSettingFail);
    }
	
    /// <summary>
    /// 显示游戏设置界面
    /// </summary>
    /// <param name="bShow">是否显示</param>
    public void ShowGameSetting(bool bShow)
    {
        gameObject.SetActive(bShow);
        // Data is reloaded on every show, so each opening reflects the current settings.
        if (bShow) { InitData(); }
    }
	
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        m_chkFixedCamera.CheckedInstantly = PlayerSetting.FixedCamera;
        m_chkEmptyScene.CheckedInstantly = PlayerSetting.EmptyScene;
        m_chkMoneyFirst.CheckedInstantly = PlayerSetting.MoneyFirst;

        // If the key is missing, the checkbox keeps its previous state and only a warning is
        // logged.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
        {
            m_chkAcceptInviteRoom.CheckedInstantly = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom] == 0 ? false : true;
        }
        else
        { Debug.LogWarning("GameSetting init error: GameSettingType.AcceptInviteRoom"); }

        // Function switch key 1 decides whether m_DragList[5] is shown, and a missing key hides
        // it. The LBS checkbox is loaded only while that entry is shown.
        if (StaticData.SysMgr.m_functionSwitchDic.ContainsKey(1))
        {
            bool isShowShareLocation = StaticData.SysMgr.m_functionSwitchDic[1];
            m_DragList[ 5 ].SetActive(isShowShareLocation);
            if (isShowShareLocation)
            {
                if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
                {
                    m_chkOpenLBS.CheckedInstantly = (PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] == 0 ? false : true);
                }
            }
        }
        else
        {
            m_DragList[ 5 ].SetActive(false);
        }
        // These buttons are hidden on every show, while the switch-player button is shown at the
        // end.
        m_btnConfirm.SetActive(false);
        m_btnExitGame.SetActive(false);
        m_btnFeedback.SetActive(false);
        m_btnAccountMgr.SetActive(false);        
        RefreshClothEffectItem(PlayerSetting.ClothEffectLevel);

        m_chkWorldMapEffect.CheckedInstantly = PlayerSetting.ShowWorldMapSpecialEffect;
        
        // The grid is laid out again after row visibility changes so hidden rows leave no gap, and
        // then the panel scroll is reset.
        m_DragGrid.Reposition();
        m_DragPanel.ResetPosition();
        
        m_btnSwitchPlayer.SetActive(true);
    }
    
    #region RefreshClothEffect
    /// <summary>
    /// Stores the level, hides all pooled items, then checks three display keys. Keys whose
    /// SystemSetting level is -1 are skipped, the key matching curLevel sets the header text, and
    /// every other key takes a pooled item. For example, if the keys map to 2, 1 and 0 and curLevel
    /// is 1, the header shows the middle tip and items are made for 2 and 0.
    /// </summary>
    public void RefreshClothEffectItem(int curLevel)
    {
        PlayerSetting.ClothEffectLevel = curLevel;
        
        HideClothEffectItemAll();
        List<string> keyList = new List<string>() { "highDisplay", "middleDisplay", "lowDisplay" };
        foreach (string key in keyList)
        {
            int level = SystemSetting.GetClothEffectLevel(key);
            if (level == -1)
            { continue; }
            string strTips = SystemTips.GetTipsContent("ClothEffect_" + key);
            if (level == curLevel)
            {
                m_lblShowText.text = strTips;
            }
            else
            {
                UIGameSetting_ClothEffectItem itemCtrl = GetClothEffectItem();
                if (itemCtrl != null)
                {
                    itemCtrl.SetItemInfo(level, strTips, this, m_FSMClothEffect);
                }
                else
                {
                    Debug.LogError("Can not create a cloth effect item.Level=" + key);
                }
            }
        }
        // The main player picks up the new level immediately.
        if (NewPlayer.MainPlayer != null)
        {
            NewPlayer.MainPlayer.ChangeClothEffect();
        }
    }
    
    /// <summary>
    /// Reuses the next inactive pooled item, or instantiates one from the prefab and adds it to the
    /// grid and the pool.
    /// </summary>
    private UIGameSetting_ClothEffectItem GetClothEffectItem()
    {
        UIGameSetting_ClothEffectItem itemCtrl = null;
        if (m_nOccupyCount < m_ClothEffectList.Count)
        {
            itemCtrl = m_ClothEffectList[m_nOccupyCount];
            itemCtrl.gameObject.SetActive(true);
        }
        else
        {
            GameObject newItem = (GameObject)Instantiate(m_ClothEffectItemPrefab, m_ClothEffectItemPrefab.transform.position, m_ClothEffectItemPrefab.transform.rotation);
            if (newItem != null)
            {
                // DontSave keeps the runtime instance out of the saved scene.
                newItem.hideFlags = HideFlags.DontSave;
                itemCtrl = newItem.GetComponent<UIGameSetting_ClothEffectItem>();
                if (itemCtrl != null)
                {
                    m_DropdownGrid.AddItemToGrid(itemCtrl.gameObject);
                    GlobalFunc.SetFont(newItem);
                    m_ClothEffectList.Add(itemCtrl);
                    itemCtrl.gameObject.SetActive(true);
                }
                else
                {
                    // An instance without the component is destroyed and null is returned.
                    Destroy(newItem);
                }
            }
        }
        // The counter advances even when no item is produced; since the pool did not grow, later
        // calls keep taking the instantiate path.
        ++m_nOccupyCount;
        return itemCtrl;
    }
    
    private void HideClothEffectItemAll()
    {
        foreach( UIGameSetting_ClothEffectItem item in m_ClothEffectList )
        {
            item.gameObject.SetActive(false);
        }
        m_nOccupyCount = 0;
    }
    #endregion

    #region UI Interface
	
    /// <summary>
    /// 固定镜头
    /// </summary>
    /// <param name="bActivate"></param>
    private void OnActivate_FixedCamera(bool bActivate)
    {
        PlayerSetting.FixedCamera = bActivate;
    }
	
    /// <summary>
    /// 空景
    /// </summary>
    /// <param name="bActivate"></param>
    private void OnActivate_EmptyScene(bool bActivate)
    {
        PlayerSetting.EmptyScene = bActivate;
    }
    
    /// <summary>
    /// 金圈优先
    /// </summary>
    /// <param name="bActivate"></param>
    private void OnActivate_MoneyFirst(bool bActivate)
    {
        PlayerSetting.MoneyFirst = bActivate;
    }
    
    /// <summary>
    /// 接受邀请
    /// </summary>
    private void OnClick_AcceptInviteRoom()
    {
        // Requests the inverse of the current checkbox state; OnOptionSettingSuc then sets the
        // checkbox from the server's reply.
        SendMsg_SetGameSetting(GameSettingType.AcceptInviteRoom, !m_chkAcceptInviteRoom.isChecked);
    }
    
    /// <summary>
    /// 接受邀请
    /// </summary>
    private void OnClick_AcceptInviteFriend()
    {
        // These toggles only flip the checkbox with its gradual animation; nothing is stored or
        // sent.
        m_chkAcceptInviteFriend.CheckedGradually = !m_chkAcceptInviteFriend.isChecked;
    }
    
    /// <summary>
    /// 接受邀请
    /// </summary>
    private void OnClick_AcceptInviteAskFor()
    {
        m_chkAcceptInviteAskFor.CheckedGradually = !m_chkAcceptInviteAskFor.isChecked;
    }
    
    /// <summary>
    /// 接受邀请
    /// </summary>
    private void OnClick_CustomaryGesture()
    {
        m_chkAcceptCustomaryGesture.CheckedGradually = !m_chkAcceptCustomaryGesture.isChecked;
    }
    #endregion

	
    #region Button Click Event
    #region Net
    private void SendMsg_SetGameSetting(GameSettingType gsType, bool bState)
    {
        GameMSG_C2S_OptionSetting msg = new GameMSG_C2S_OptionSetting();
        if (msg != null)
        {
            msg.m_nOption = (byte)gsType;
            // The state goes over the wire as a byte: 1 for on, 0 for off.
            msg.m_bState = bState ? (byte)1 : (byte)0;
            MainLogic.SendMsg(msg);
        }
    }
    
    private void OnOptionSettingSuc(GameMsgBase msg)
    {
        GameMSG_S2C_OptionSettingSuc retMsg = (GameMSG_S2C_OptionSettingSuc)msg;
        if (retMsg != null)
        {
            GameSettingType gsType = (GameSettingType)retMsg.m_nOption;
            switch (gsType)
            {
                case GameSettingType.AcceptInviteRoom:
                    // Each checkbox is updated only when PlayerSetting holds its key, and success
                    // replies for any other option type are ignored.
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
                    { m_chkAcceptInviteRoom.CheckedInstantly = (retMsg.m_bState == 0 ? false : true); }
                    break;
                case GameSettingType.LBS:
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
                    { m_chkOpenLBS.CheckedInstantly = (retMsg.m_bState == 0 ? false : true); }
                    break;
                default:
                    break;
            }
        }
    }
    
    private void OnOptionSettingFail(GameMsgBase msg)
    {
        GameMSG_S2C_OptionSettingFail retMsg = (GameMSG_S2C_OptionSettingFail)msg;
        if (retMsg != null)
        {
            TipsBoxControl.ShowOKTipsBox(retMsg.m_strErr);
        }
    }
    #endregion

    private void OnClick_Feedback()
    {
        GlobalFunc.ShowFeedback(ThirdData.m_AccountId, ThirdData.m_ServerId);
        ShowGameSetting(false);
    }

    private void OnClick_ExitGame()
    {
        // Exiting uses the same path as pressing Esc, then closes the panel.
        MainLogic.OnPressEsc();
        OnClick_Close();
    }
    
    private void OnClick_Close()
    {
        ShowGameSetting(false);
    }

    private void OnClick_Confirm()
    {
        ShowGameSetting(false);
    }

    private void OnClick_AccountMgr()
    {
        GlobalFunc.ShowAccountMgr(ThirdPlatformFlag.s_PUID);
        ShowGameSetting(false);
    }
    
    private void OnClick_ShareLocation(bool isChecked)
    {
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
        {
            // Nothing is sent when the key is missing or when isChecked already equals the stored
            // LBS value.
            bool load_state = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] == 0 ? false : true;
            if (load_state != isChecked)
            {
                SendMsg_SetGameSetting(GameSettingType.LBS, isChecked);
            }
        }
    }
    
    private void OnClick_WorldMapEffect(bool isChecked)
    {
        PlayerSetting.ShowWorldMapSpecialEffect = isChecked;
        
        // Outside a scene with WorldScene, the value is only stored in PlayerSetting.
        WorldScene curScene = CSceneBehaviour.Current.GetComponent<WorldScene>();
        if (curScene != null)
        { curScene.SetWorldMapSpecialEffect(); }
    }
    
    private void OnClick_SwitchPlayer()
    {
        string strTips = SystemTips.GetTipsContent("All_SwitchPlayer");
        TipsBoxControl.ShowYesNoTipsBox(strTips, OnSwitchPlayer);
    }
    
    private void OnSwitchPlayer()
    {
        // The flag is set before the logout request is sent.
        ThirdPlatformFlag.s_bSwitchPlayer_VN = true;
        
        GameMsg_C2S_PlayerLogout logoutMsg = new GameMsg_C2S_PlayerLogout();
        MainLogic.SendMsg(logoutMsg);
    }
    
    private void OnClick_AccountInfo()
    {
        GlobalFunc.SendPlatformUnityMsg(3);
        OnClick_Close();
    }
    #endregion
}
