/*
 * Fills one page of VIP details: a title, a numbered list of the privileges a level grants, and a
 * grid of reward items. SetVIPPrivilegeInfo is a coroutine that builds the text and places the
 * reward area under the measured bottom of the text label. It then steps through InitItemList,
 * which fills the grid from a pool kept by RecycleOccupyItem, HideAllItem and OccupyItem. The
 * page's box collider is switched off at the end and is turned on from outside through
 * EnableBoxCollider, which VIPUI_InfoList reaches by SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VIP 每级的显示信息
/// </summary>
public class VIPUI_InfoItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RewardArea;
    [SerializeField]
    private UILabel m_lblPrivilegeTitle;
    [SerializeField]
    private UILabel m_lblPrivilege;
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private BoxCollider m_BoxCollider;

    /// <summary>
    /// Count of pooled goods items handed out in the current fill. Items at or above it are free.
    /// </summary>
    private int mOccupyCount = 0;
    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();

    /// <summary>
    /// Yields once for each step the item-list coroutine yields, so callers must drive it to the
    /// end with MoveNext or StartCoroutine.
    /// </summary>
    public IEnumerator SetVIPPrivilegeInfo(CVIPPrivilegeInfo info)
    {
        m_lblPrivilegeTitle.text = SystemTips.GetTipsContent("VIP_Privilege_Title", new string[] { string.Empty, info.m_nLevel.ToString() });

        string strDetail = string.Empty;
        string strTemp = string.Empty;
        // The number goes up only for lines actually added, so the list stays consecutive. With
        // speaker effect and kicking on and no exp bonus, the lines are: 1 level symbol, 2
        // speaker, 3 name colour, 4 kick.
        int nIndex = 1;
        strTemp = SystemTips.GetTipsContent("VIP_Symbol", new string[] { string.Empty, info.m_nLevel.ToString() });
        strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
        // Every line, the last included, ends in a newline, which CalcPosYOfLabelBottom later sees
        // as an empty final segment.
        strDetail += "\n";

        if (info.m_bSpeakerFontEffe)
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Speaker_Effect");
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        if (info.m_nExpRateBonus > 0)
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Exp_Bonus", new string[] { string.Empty, info.m_nExpRateBonus.ToString() });
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        // The name colour line has no condition and is always present.
        nIndex++;
        strTemp = SystemTips.GetTipsContent("VIP_Role_Name_Color", new string[] { string.Empty, info.m_nExpRateBonus.ToString() });
        strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
        strDetail += "\n";

        if (info.m_bCanKickRoomPlayer)
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Can_Kick");
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        if (info.m_bExclusiveRoomAction)
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Room_Action");
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        if (info.m_bEnterRoomSoundEffe)
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Room_Sound");
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        if (!string.IsNullOrEmpty(info.m_strEnterRoomViewEffe))
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Room_View");
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        if (info.m_bExclusiveSelfInfoBoard)
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Self_Info_Board");
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        if (info.m_bVIPOnlineAnnounce)
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Online_Announce");
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        if (info.m_nMaxFriendCount > 0)
        {
            nIndex++;
            strTemp = SystemTips.GetTipsContent("VIP_Friend_Maxcount", new string[] { string.Empty, info.m_nMaxFriendCount.ToString() });
            strDetail += SystemTips.GetTipsContent("VIP_Privilege", new string[] { string.Empty, nIndex.ToString(), strTemp });
            strDetail += "\n";
        }
        m_lblPrivilege.text = strDetail;

        // Money takes one extra grid slot beside the listed items.
        int itemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0)
        {
            itemCount++;
        }
        if (itemCount > 0)
        {
            m_RewardArea.SetActive(true);
            Vector3 pos = m_RewardArea.transform.localPosition;
            // Puts the reward area 10 units below the computed bottom of the privilege text, so
            // the label text must already be set.
            pos.y = CalcPosYOfLabelBottom(m_lblPrivilege) - 10f;
            m_RewardArea.transform.localPosition = pos;
            IEnumerator itor = InitItemList(info.m_listItem, info.m_nMoney);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            m_RewardArea.SetActive(false);
        }

        // Leaves the page unclickable until VIPUI_InfoList finishes moving to it and calls
        // EnableBoxCollider(true).
        EnableBoxCollider(false);
    }

    /// <summary>
    /// Estimates the label's bottom y after word wrap. It counts wrapped lines for each paragraph
    /// and treats the label's y scale as the height of one line.
    /// </summary>
    private static float CalcPosYOfLabelBottom(UILabel lblContent)
    {
        int nMaxLineCount = 0;
        string strTemp = lblContent.text;
        string[] strParagraphs = strTemp.Split('\n');
        foreach (string textLine in strParagraphs)
        {
            //根据文本计算指定字体大小后的宽度。  可用来计算自动排版后需要的行数。 
            Vector2 v2 = Vector2.zero;
            if (!string.IsNullOrEmpty(textLine))
            {
                // This is the printed width in font units. It is multiplied by the label's x scale
                // before being divided by lineWidth.
                v2 = lblContent.font.CalculatePrintedSize(textLine, lblContent.supportEncoding, lblContent.symbolStyle);
            }
            else
            {
                // An empty segment, such as the one after the trailing newline, is given width 1,
                // so it normally counts as one line.
                v2 = Vector2.one;
            }

            //计算文本占用行数。
            int n = (((v2.x * lblContent.cachedTransform.localScale.x) % lblContent.lineWidth) == 0) 
                ? (int)(v2.x * lblContent.cachedTransform.localScale.x / lblContent.lineWidth) 
                : (int)(v2.x * lblContent.cachedTransform.localScale.x / lblContent.lineWidth) + 1;

            //返回自动排版后的行数
            nMaxLineCount += n;
        }
        // Lines per paragraph are the scaled width divided by lineWidth and rounded up, with exact
        // multiples not rounded. With lineWidth 100, width 250 gives 3 lines and width 200 gives
        // 2. Counts of 3, 2 and 1 with a y scale of 20 put the bottom 120 below the label.
        return lblContent.transform.localPosition.y - nMaxLineCount * lblContent.cachedTransform.localScale.y;
    }

    /// <summary>
    /// Resetting the count to zero first makes HideAllItem hide the whole pool. OccupyItem then
    /// reactivates items one by one in list order.
    /// </summary>
    private IEnumerator InitItemList(List<RewardItemElem> itemList, int money)
    {
        RecycleOccupyItem();
        HideAllItem();
        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                // Each goods item loads through its own coroutine, driven here step by step.
                IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        
        // Money takes the slot after the last listed item.
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
    }

    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }

    private void HideAllItem()
    {
        for (int i = mOccupyCount; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }

    private GlobUI_GoodsItem OccupyItem()
    {
        GlobUI_GoodsItem ret = null;
        // Reuses the next free pooled item and shows it. Otherwise the prefab is cloned at the
        // prefab's position and rotation.
        if (mOccupyCount < m_ItemList.Count)
        {
            ret = m_ItemList[mOccupyCount];
            ret.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject objItem = (GameObject)Object.Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);
            if (objItem != null)
            {
                // DontSave keeps the runtime clone out of saved scenes.
                objItem.hideFlags = HideFlags.DontSave;
                ret = objItem.GetComponent<GlobUI_GoodsItem>();
                if (ret != null)
                {
                    m_RewardsGrid.AddItemToGrid(objItem);
                    m_ItemList.Add(ret);
                    mOccupyCount++;
                    GlobalFunc.SetFont(ret.gameObject);
                }
                else
                {
                    // A clone without a goods item component is destroyed and null is returned,
                    // without growing the pool or the count.
                    Object.Destroy(objItem);
                }
            }
        }
        return ret;
    }

    public void EnableBoxCollider(bool bEnable)
    {
        m_BoxCollider.enabled = bEnable;
    }
}
