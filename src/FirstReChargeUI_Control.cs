/*
 * First-recharge window that lists the reward items and shows a 3D copy of the main player wearing
 * the clothing and badge effects among them. If the reward rules are not loaded yet, OnShowWnd
 * requests them and the reply handler runs InitData. Otherwise InitData runs at once. InitData
 * sets the title by reward flag, fills the item list on this component, and builds the model in a
 * coroutine on MainGame.maingame. OnHideWnd stops that coroutine and destroys the model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirstReChargeUI_Control : UIWnd
{
    [SerializeField]
    private FirstReChargeUI_ItemList m_ItemList;
    #region m3dModel相关
    [SerializeField]
    private Transform m_DockTL;
    [SerializeField]
    private Transform m_DockBR;
    [SerializeField]
    private Camera m_DockCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_PlayerScrutinizeCtrl;
    #endregion

    [SerializeField]
    private GameObject m_coinObject;
    [SerializeField]
    private UISprite m_sprTitle;

    private NewPlayer mModelPlayer;
    private Coroutine mModelCoroutine;
    public override void OnShowWnd(WndData wndData)
    {
        if (!ChargeData.InitFirstRewardRuleFlag)
        {
            GameMsg_C2S_GetFirstPaymentRewards msg = new GameMsg_C2S_GetFirstPaymentRewards();
            MainLogic.SendMsg(msg);
            // Starts the wait indicator until the rewards reply arrives, and
            // OnGetFirstRechargeRewards then fills the window.
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes);
        }
        else
        {
            InitData();
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();

        if (mModelCoroutine != null)
        {
            // Unity requires StopCoroutine to be called on the same MonoBehaviour that started the
            // coroutine, which here is MainGame.maingame.
            MainGame.maingame.StopCoroutine(mModelCoroutine);
            mModelCoroutine = null;
        }

        if (mModelPlayer != null)
        {
            // DestroyPlayer is an enumerator, so it is run as a coroutine on MainGame.maingame
            // like the build.
            MainGame.maingame.StartCoroutine(mModelPlayer.DestroyPlayer());
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, OnGetFirstRechargeRewards);
    }

    private void OnGetFirstRechargeRewards(GameMsgBase msg)
    {
        InitData();
    }

    private void InitData()
    {
        // The coin object shows if either flag is set. When both are set, the Mcoin title wins
        // because it is checked first.
        m_coinObject.SetActive(ChargeData.McoinRewardFlag || ChargeData.MoneyRewardFlag);
        if(ChargeData.McoinRewardFlag)
        {
            m_sprTitle.spriteName = "wz_hlmb";
            m_sprTitle.transform.localScale = GlobalFunc.SpriteScale(m_sprTitle.atlas, "wz_hlmb");
        }
        else if(ChargeData.MoneyRewardFlag)
        {
            m_sprTitle.spriteName = "wz_hljq";
            m_sprTitle.transform.localScale = GlobalFunc.SpriteScale(m_sprTitle.atlas, "wz_hljq");
        }

        StartCoroutine(InitRewardItemList(ChargeData.FirstChargeRewardsList));
        // Model building runs on MainGame, and OnHideWnd stops it. mModelPlayer
        // is assigned at its first step, so OnHideWnd can still destroy it.
        mModelCoroutine = MainGame.maingame.StartCoroutine(CreateModelPlayer(ChargeData.FirstChargeRewardsList));
    }

    IEnumerator InitRewardItemList(List<RewardItemElem> rewardList)
    {
        IEnumerator itor = m_ItemList.InitItemList(rewardList);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    IEnumerator CreateModelPlayer(List<RewardItemElem> rewardList)
    {
        mModelPlayer = NewPlayer.CopyLogicDress(NewPlayer.MainPlayer, false);

        mModelPlayer.name = "UI_FirstReChargeModel";
        mModelPlayer.transform.position = new Vector3(0.0f, -10.0f, 0.0f);

        // Each loading enumerator is stepped by hand with one frame per step, so the model builds
        // over many frames and can be stopped between steps.
        IEnumerator itor = mModelPlayer.CreatePhysics(false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        mModelPlayer.CurrentStyle = PlayerStyleType.World;

        for (int i = 0; i < rewardList.Count; i++)
        {
            CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(rewardList[i].m_nItemID);
            if (itemInfo != null)
            {
                // Clothing rewards are loaded as body parts, and the file name is the item's icon
                // string with ".clh" appended.
                if (itemInfo.IsCloth())
                {
                    itor = mModelPlayer.LoadBodyPartAsync(itemInfo.m_nType, 
                        (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strIcon + ".clh", itemInfo.ExcludeItems);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                // Badge rewards load one effect per gene entry. An item that is both cloth and
                // badge gets both.
                if (itemInfo.IsBadge() && itemInfo.m_aGeneMap.Count > 0)
                {
                    foreach (DictionaryEntry de in itemInfo.m_aGeneMap)
                    {
                        GeneInfo geneInfo = (GeneInfo)(de.Value);

                        itor = mModelPlayer.LoadEffectPartAsync(geneInfo.m_nGeneID, geneInfo.m_nParam1, geneInfo.m_nParam2);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }

        // The UI camera and the inspect control get the model only after every part has loaded, so
        // a build stopped early never reaches them.
        mModelPlayer.CreateUIRoleCamera(m_DockTL.position, m_DockBR.position, m_DockCamera);
        m_PlayerScrutinizeCtrl.TargetPlayer = mModelPlayer;
    }

    private void OnClickRechargeBtn()
    {
        MainLogic.RequestRecharge();
        // The recharge request is sent first, and then the window hides itself.
        UIMgr.HideUI(UIID);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    private void OnClickDetail()
    {
        UIMgr.HideUI(UIID);
        // Hides this window and opens the recharge UI, passing it the first-charge rule list.
        UIMgr.ShowUISync(UIFlag.UI_ReCharge, ChargeData.FirstChargeRewardRuleList);
    }


}
