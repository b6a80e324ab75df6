/*
 * One row in the buff list. InitInfo fills the percent, the remaining time and an icon chosen by
 * buff source: a VIP sprite, a double-exp sprite or an item icon loaded from an atlas. Only
 * item-sourced buffs with time left count down, once per second, in Update. The unapply button
 * opens a yes/no box whose confirm asks the owning controller to remove the buff. SetIcon loads
 * the item atlas asynchronously and releases the one held before; OnDisable and OnDestroy release
 * whatever atlas is held.
 */
using UnityEngine;

public class PlayerBuffUI_Item : MonoBehaviour
{
    [SerializeField]
    private UISprite m_SpriteIcon;
    [SerializeField]
    private UILabel m_LabelExpPercent;
    [SerializeField]
    private UILabel m_LabelTime;
    [SerializeField]
    private GameObject m_ContentPercent;
    [SerializeField]
    private GameObject m_BtnUnapply;
    [SerializeField]
    private UISprite m_SpriteVip;
    [SerializeField]
    private UIDragPanelContents m_DragPanelContents;
    [SerializeField]
    private UIAtlas m_DefaultAtlas;
    [SerializeField]
    private UISprite m_SpriteDoubleExp;
    private PlayerBuffUI_Ctrl m_PlayerBuffCtrl;
    /// <summary>
    /// True only while an item buff with time left is counting down.
    /// </summary>
    private bool m_bNeedRefreshTime = false;
    /// <summary>
    /// Remaining seconds shown on the label.
    /// </summary>
    private int m_Time;
    private BuffInfo m_BuffInfo;

    public void InitInfo(BuffInfo info)
    {
        m_bNeedRefreshTime = false;
        // Clears any partly counted second, because pooled rows are reused for other buffs.
        m_CalcTime = 0;
        m_BuffInfo = info;
        m_BtnUnapply.SetActive(info.m_bCanRemove);
        // A percent of 0 hides the percent block entirely.
        if (info.m_nPercent != 0)
        {
            m_ContentPercent.SetActive(true);
            m_LabelExpPercent.text = info.m_nPercent + "%";
        }
        else
        {
            m_ContentPercent.SetActive(false);
        }

        // Zero or negative time left shows "N/A" and starts no countdown.
        if (info.m_nLeftTime <= 0)
        {
            m_LabelTime.text = "N/A";
        }
        else
        {
            m_Time = info.m_nLeftTime;
            m_LabelTime.text = GetCdTime(m_Time);
            m_bNeedRefreshTime = true;
        }

        if (info.m_nBuffSrcType == (byte)SrcType._BST_VIP)
        {
            m_SpriteIcon.gameObject.SetActive(false);
            m_SpriteDoubleExp.gameObject.SetActive(false);
            m_SpriteVip.gameObject.SetActive(true);
            // The VIP sprite reflects the current player's VIP state, not data on the buff.
            m_SpriteVip.spriteName = VIPData.GetVIPSpriteName(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
        }
        else if (info.m_nBuffSrcType == (byte)SrcType._BST_TimeLimit)
        {
            m_SpriteIcon.gameObject.SetActive(false);
            m_SpriteDoubleExp.gameObject.SetActive(true);  
            m_SpriteVip.gameObject.SetActive(false);
        }
        else
        {
            m_SpriteDoubleExp.gameObject.SetActive(false);
            m_SpriteIcon.gameObject.SetActive(true);
            m_SpriteVip.gameObject.SetActive(false);
            // m_strItemType is passed as the item id whose atlas and icon are loaded.
            StartCoroutine(SetIcon(info.m_strItemType));
        }

        // Any source other than an item overrides the timer to "N/A", so only item buffs count
        // down.
        if (info.m_nBuffSrcType != (byte)SrcType._BST_Item)
        {
            m_LabelTime.text = "N/A";
            m_bNeedRefreshTime = false;
        }
    }

    /// <summary>
    /// Item whose atlas this row currently holds.
    /// </summary>
    private CItemInfo m_ItemInfo;
    /// <summary>
    /// Set before the async load finishes, so a row disabled mid-load can still release that atlas.
    /// </summary>
    private string m_LoadedItemName;
    private ushort m_ItemID = 0;
    private System.Collections.IEnumerator SetIcon(ushort itemID)
    {

        // Reloads unless the same non-zero id is already loaded. An id of 0 or a cleared
        // m_ItemInfo forces a reload.
        if (m_ItemInfo == null || m_ItemID == 0 || m_ItemID != itemID)
        {
            CItemInfo info = StaticData.ItemDataMgr.GetByID(itemID);
            if (info != null)
            {
                System.Collections.IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(info.m_strAtlas);
                m_LoadedItemName = info.m_strAtlas;
                while (itor.MoveNext())
                {
                    yield return null;
                }
                UIAtlas itemAtlas = UIAtlasLoader.GetUIAtlas(info.m_strAtlas);
                if (itemAtlas != null)
                {
                    m_SpriteIcon.atlas = itemAtlas;
                    m_SpriteIcon.spriteName = info.m_strIcon;

                    Vector3 spriteScale = GlobalFunc.SpriteScale(m_SpriteIcon.atlas, m_SpriteIcon.spriteName);
                    m_SpriteIcon.gameObject.transform.localScale = spriteScale;
                }
                else
                {
                    Debug.LogError("Atlas: " + info.m_strAtlas + " not exist");
                }

                // The previous atlas is released only after the new one has loaded.
                if (m_ItemInfo != null)
                {
                    UIAtlasLoader.ReleaseUIAtlas(m_ItemInfo.m_strAtlas);
                    m_ItemInfo = null;
                }
            }
            // Stored even when the lookup returned null, which makes the next call with this id
            // reload.
            m_ItemInfo = info;
            m_ItemID = itemID;
        }

    }
    /// <summary>
    /// Pooled rows are deactivated on each rebuild, so their atlas is released here and SetIcon
    /// reloads it when the row is reused.
    /// </summary>
    void OnDisable()
    {
        if (m_ItemInfo != null)
        {
            // Switches the sprite back to the default atlas before releasing the item atlas it was
            // drawing from.
            m_SpriteIcon.atlas = m_DefaultAtlas;
            m_SpriteIcon.spriteName = "wenhao";
            UIAtlasLoader.ReleaseUIAtlas(m_ItemInfo.m_strAtlas);
        }
        else if(m_LoadedItemName != null)
        {
             UIAtlasLoader.ReleaseUIAtlas(m_LoadedItemName);
        }
        m_ItemInfo = null;
        m_LoadedItemName = null;
    }
    void OnDestroy()
    {
        if (m_ItemInfo != null)
        {
            m_SpriteIcon.atlas = m_DefaultAtlas;
            m_SpriteIcon.spriteName = "wenhao";
            UIAtlasLoader.ReleaseUIAtlas(m_ItemInfo.m_strAtlas);
        }
        else if (m_LoadedItemName != null)
        {
            UIAtlasLoader.ReleaseUIAtlas(m_LoadedItemName);
        }
        m_ItemInfo = null;
        m_LoadedItemName = null;
    }
    public void SetBuffCtrl(PlayerBuffUI_Ctrl ctrl)
    {
        m_PlayerBuffCtrl = ctrl;
    }

    public void SetDragPanelContents(UIDraggablePanel dragpanel)
    {
        m_DragPanelContents.draggablePanel = dragpanel;
    }

    void OnClickUnApplyTransform()
    {
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Transform_UnapplyBuffTips"), UnapplyBuffCallBk, null);
    }
    /// <summary>
    /// The conditions are checked again, since the row may have been reused for another buff while
    /// the box was open.
    /// </summary>
    void UnapplyBuffCallBk()
    {
        if (m_PlayerBuffCtrl != null && m_BuffInfo != null && m_BuffInfo.m_bCanRemove)
        {
            m_PlayerBuffCtrl.RequestUnApply(m_BuffInfo);
        }
    }
    /// <summary>
    /// Seconds gathered from frame times until a whole second has passed.
    /// </summary>
    private float m_CalcTime = 0;
    void Update()
    {
        if (m_bNeedRefreshTime)
        {
            m_CalcTime += Time.deltaTime;
            // Each time a second passes, the count drops by one and any extra is discarded. Frames
            // of 0.6 s and 0.6 s reach 1.2, tick once and restart from 0.
            if (m_CalcTime >= 1)
            {
                m_Time--;
                m_LabelTime.text = GetCdTime(m_Time);
                if (m_Time <= 0)
                {
                    // GetCdTime(0) returns an empty string, so the label goes blank when time runs
                    // out.
                    m_LabelTime.text = GetCdTime(0);
                    m_bNeedRefreshTime = false;
                }
                m_CalcTime = 0;
            }
            
        }
    }

    /// <summary>
    /// 3725 gives "01:02:05", 125 gives "02:05" (hours are dropped when zero), and 0 or less gives
    /// an empty string.
    /// </summary>
    string GetCdTime(int times)
    {
        string strCDTime = string.Empty;
        if (times > 0)
        {
            int nHour = times / 3600;
            int nMinute = (times % 3600) / 60;
            int nSecond = times % 60;
            if (nHour > 0)
            {
                strCDTime = nHour.ToString("D2") + ":" + nMinute.ToString("D2") + ":" + nSecond.ToString("D2");
            }
            else
            {
                strCDTime = nMinute.ToString("D2") + ":" + nSecond.ToString("D2");
            }
        }

        return strCDTime;
    }
}
