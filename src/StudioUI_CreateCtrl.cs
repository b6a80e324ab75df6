/*
 * Drives the studio creation window. On show it asks the server for the player's open studio and
 * loads an NPC texture, which is released on hide. Server replies and close notifications update
 * m_StudioType and highlight the matching item through SetItemState. Item clicks come back through
 * OnItemClickEvent, which checks level and couple rules, then either enters the open studio or
 * starts creation. Creation keeps the chosen type in m_TempType until the confirmation callback
 * sends the request; if license items are short, the mall cart is offered instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class StudioUI_CreateCtrl : UIWnd
{
    [SerializeField]
    StudioUI_CreateItem[] m_CreateItems;

    [SerializeField]
    UITexture m_TextureNpc = null;
    /// <summary>
    /// Holds the type picked in SendCreateStudio until OnYesCallBack, which takes no argument,
    /// sends the create request.
    /// </summary>
    private StudioType m_TempType = StudioType.None;
    /// <summary>
    /// The studio type the server reports as open; None means nothing is open, which lets any type
    /// be created in OnItemClickEvent.
    /// </summary>
    private StudioType m_StudioType = StudioType.None;
    private string photoName = "sheying_npc";

    void Start()
    {
        // Handlers are registered in Start so the replies to the request sent in OnShowWnd reach
        // this window.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateStudioFail, OnStudioCreateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterMyStudioFail, OnTryEnterMyStudioFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyStudioInfoSuc, OnGetMyStudioInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyStudioInfoFail, OnGetMyStudioInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioCloseNotification, OnStudioCloseNotification);
    }

    //创建失败
    void OnStudioCreateFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateStudioFail fail = msg as GameMsg_S2C_CreateStudioFail;
        CreateStudioError error = (CreateStudioError)fail.m_ErrorType;
        // The error code becomes its enum name to form the tips key, so each CreateStudioError
        // value needs a matching tips entry.
        string key = "Studio_CreateFail_" + error.ToString();
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnTryEnterMyStudioFail(GameMsgBase msg)
    {
        GameMsg_S2C_TryEnterMyStudioFail fail = msg as GameMsg_S2C_TryEnterMyStudioFail;
        TryEnterMyStudioError error = (TryEnterMyStudioError)fail.m_ErrorType;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Stuido_EnterRoomError_" + error.ToString()));
    }

    void OnGetMyStudioInfoSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetMyStudioInfoSuc suc = msg as GameMsg_S2C_GetMyStudioInfoSuc;
        // The theme ID is cast straight to StudioType, so theme IDs and enum values must line up,
        // as GetThemeInfoByID((uint)type) also assumes.
        m_StudioType = (StudioType)suc.m_StudioThemeID;
        SetItemState(m_StudioType);
    }

    void OnGetMyStudioInfoFail(GameMsgBase msg)
    {
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_GetStudioInfoFail"));
    }

    void OnStudioCloseNotification(GameMsgBase msg)
    {
        m_StudioType = StudioType.None;
        SetItemState(m_StudioType);
    }

    public override void OnShowWnd(WndData wndData)
    {
        GameMsg_C2S_GetMyStudioInfo req = new GameMsg_C2S_GetMyStudioInfo();
        MainLogic.SendMsg(req);
        // Both the success and the failure reply are listed, so the wait can end on either
        // outcome.
        MsgWaitControl.StartWaiting(new GameMsgType[] 
        {
            GameMsgType.MSG_S2C_GetMyStudioInfoSuc,
            GameMsgType.MSG_S2C_GetMyStudioInfoFail,
        });

        StartCoroutine(LoadNPCTexture());
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Clearing the widget first keeps it from pointing at the texture being released.
        m_TextureNpc.mainTexture = null;
        UIWndLoader.ReleaseTexture(photoName);
        base.OnHideWnd();
    }

    IEnumerator LoadNPCTexture()
    {
        IEnumerator itor = UIWndLoader.LoadTexture(photoName);
        // The loader enumerator is stepped by hand, one step per frame, and the texture is read
        // only after it finishes; a null result leaves the widget unchanged.
        while (itor.MoveNext())
        {
            yield return null;
        }
        Texture tex = UIWndLoader.GetTexture(photoName);
        if (tex != null)
        {
            m_TextureNpc.mainTexture = tex;
        }
    }

    void SetItemState(StudioType type)
    {
        // Only items whose type equals the given type are selected and all others deselected.
        for (int i = 0; i < m_CreateItems.Length; ++i )
        {
            StudioUI_CreateItem item = m_CreateItems[i];
            if (item.GetStudioType() == type)
            {
                item.SetState(true);
            }
            else
            {
                item.SetState(false);
            }
        }
    }

    //创建工作室
    public void OnItemClickEvent(StudioType type, bool isActive)
    {
        // Without theme info the required level stays 0, so the level check always passes.
        int levelFix = 0;
        CStudioThemeInfo themeInfo = StaticData.StudioInfoMgr.GetThemeInfoByID((uint)type);
        if (themeInfo != null)
        {
            levelFix = themeInfo.m_RequiredLevel;
        }

        //等级不足
        if (NewPlayer.MainPlayer.RoleAttr.Level < levelFix)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_LevelLow", new string[] { string.Empty, levelFix.ToString() }));
        }
        //情侣工作室，无情侣关系
        else if (type == StudioType.Lover && !CoupleData.m_HasCouple)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoCouple"));
        }
        else if (isActive)
        {
            
            GameMsg_C2S_TryEnterMyStudio req = new GameMsg_C2S_TryEnterMyStudio();
            req.m_StudioType = (byte)type;
            MainLogic.SendMsg(req);
        }
        else
        {
            //如果打开状态不为空，且不是当前状态
            if (m_StudioType != StudioType.None && m_StudioType != type)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_HasOpenOther"));
            }
            else
            {
                SendCreateStudio(type);
            }
        }
    }

    void SendCreateStudio(StudioType sType)
    {
        m_TempType = sType;
        int itemId = 31020; //工作室执照
        //获取价格
        CStudioThemeInfo themeInfo = StaticData.StudioInfoMgr.GetThemeInfoByID((uint)sType);
        // With no license items required, the request goes out at once with no confirmation box.
        if (themeInfo.m_nRequiredItemCount == 0)
        {
            OnYesCallBack();
        }
        else 
        {
            CItemBase item = NewPlayer.MainPlayer.RoleItem.GetItemByType((ushort)itemId);
            ushort needCount = themeInfo.m_nRequiredItemCount;

            // With enough items, the Yes box shows the required count and Yes sends the request
            // through OnYesCallBack.
            if (item != null && item.Count >= needCount)
            {
                TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_CreateTips", new string[]{string.Empty
                    , themeInfo.m_nRequiredItemCount.ToString()}),
                    OnYesCallBack, null);
            }
            else
            {
                // The item name falls back to an empty string when its info is missing.
                string iName = string.Empty;
                CItemInfo info = StaticData.ItemDataMgr.GetByID(itemId);
                if (info != null)
                {
                    iName = info.m_strName;
                }
                string str = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, iName });

                // The item ID is boxed as a ushort callback argument, which OnGotoMallCart
                // unboxes.
                TipsBoxControl.ShowYesNoTipsBox(str, SystemTips.GetTipsContent("All_Buy"),
                            OnGotoMallCart, (ushort)itemId);
            }
            
        }
    }

    void OnGotoMallCart(System.Object idObj)
    {
        // The unbox needs a boxed ushort exactly; any other boxed type throws
        // InvalidCastException.
        ushort itemId = (ushort)idObj;
        CartControl.CartType type = CartControl.CartType.StudioCreate;
        List<ushort> idList = new List<ushort>();
        idList.Add(itemId);
        CartControl.CallMallCart(type, idList);
    }

    void OnYesCallBack()
    {
        GameMsg_C2S_CreateStudio req = new GameMsg_C2S_CreateStudio();
        req.m_nStudioType = (byte)m_TempType;
        MainLogic.SendMsg(req);
    }

    void OnBackBtnClickEvent()
    {
        // Nothing happens if there is no current scene or it has no WorldScene component.
        if (CSceneBehaviour.Current != null) 
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.LeaveBuilding(UIID);
            }
        }
    }
}
