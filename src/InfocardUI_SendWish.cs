using UnityEngine;
using System.Collections.Generic;

public class InfocardUI_SendWish : MonoBehaviour
{
    [SerializeField]
    UILabel                     m_PlayerName = null;
    [SerializeField]
    UISprite                    m_ItemIcon = null;
    [SerializeField]
    UILabel                     m_ItemName = null;
    [SerializeField]
    UILabel                     m_ItemPrice = null;
    [SerializeField]
    UIInput                     m_SendWords = null;
    [SerializeField]
    List<InfocardUI_SendWishExpType>    m_ExpTypes = null;
   
    uint                        m_PlayerId = 0;
    MallGood                    m_SendItem = null;
    /// <summary>
    /// Maps an option type (0 to 3) to its MallGood; the option buttons' Type values are used as
    /// keys.
    /// </summary>
    XQHashtable                 m_SendItemMap = null;

    public void InitInfo(PlayerCardInfo playerInfo, MallGood good, XQHashtable goodMap)
    {
        m_PlayerId              = playerInfo.m_nRoleID;
        m_PlayerName.text       = playerInfo.m_strName;

        m_SendItemMap           = goodMap;
        m_SendItem              = MallBase.GetFirstGood(m_SendItemMap);
        // Nothing is shown or enabled unless the first good is valid and the map has entries.
        if (m_SendItem != null && m_SendItem.IsValid() && m_SendItemMap != null && m_SendItemMap.Count > 0)
        {
            var itemAtlas       = UIAtlasLoader.GetUIAtlas(m_SendItem.m_ItemInfo.m_strAtlas);
            if (itemAtlas != null)
            {
                m_ItemIcon.atlas    = itemAtlas;
                m_ItemIcon.spriteName = m_SendItem.m_ItemInfo.m_strIcon;
                Vector3 newScale    = GlobalFunc.SpriteScale(m_ItemIcon.atlas, m_ItemIcon.spriteName);
                m_ItemIcon.gameObject.transform.localScale = newScale;
            }
            else
            {
                Debug.LogError("Atlas: " + m_SendItem.m_ItemInfo.m_strAtlas + " not exist");
            }

            m_ItemName.text = m_SendItem.m_ItemInfo.m_strName;
            // The price applies a percent discount in integer arithmetic: price 250 with discount
            // 80 gives 250*80/100 = 200.
            m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();

            foreach (var item in m_ExpTypes)
            {
                item.gameObject.SetActive(false);
            }

            // Option buttons fill slots in order while the label index follows the price field. So
            // a good with only price and price2 set uses slots 0 and 1, with types 0 and 2 and
            // labels nums[0] and nums[2].
            List<string> nums = MallUtil.GetNumsLabel(good);
            int count = 0;
            if ( good.m_nPrice > 0 && count < 3 )
            {
                m_ExpTypes[count].gameObject.SetActive(true);
                m_ExpTypes[count].Type = 0;
                m_ExpTypes[count].SetLabel(nums[0]);
                count++;
            }
            if ( good.m_nPrice1 > 0 && count < 3 )
            {
                m_ExpTypes[count].gameObject.SetActive(true);
                m_ExpTypes[count].Type = 1;
                m_ExpTypes[count].SetLabel(nums[1]);
                count++;
            }
            if ( good.m_nPrice2 > 0 && count < 3 )
            {
                m_ExpTypes[count].gameObject.SetActive(true);
                m_ExpTypes[count].Type = 2;
                m_ExpTypes[count].SetLabel(nums[2]);
                count++;
            }
            if ( good.m_nPrice3 > 0 && count < 3 )
            {
                m_ExpTypes[count].gameObject.SetActive(true);
                m_ExpTypes[count].Type = 3;
                m_ExpTypes[count].SetLabel(nums[3]);
                count++;
            }

            // The first slot starts checked.
            m_ExpTypes[0].GetComponent<UICheckboxExtern>().CheckedInstantly = true;
        }
    }

    void OnExpTypeChoose(GameObject go)
    {
        if (go != null && m_SendItemMap != null)
        {
            var item = go.GetComponent<InfocardUI_SendWishExpType>();
            if (item != null)
            {
                var index = item.Type;
                if (m_SendItemMap.Contains(index))
                {
                    var good = (MallGood)m_SendItemMap[index];
                    m_SendItem = good;
                    // m_SendItem is replaced whenever the key exists. The price label changes only
                    // if that entry is valid and its own index matches the chosen type.
                    if (m_SendItem != null && m_SendItem.IsValid() && m_SendItem.m_nIndexInMap == index)
                    {
                        m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();
                    }
                }
            }
        }
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    void OnClickSendBtn()
    {
        // Needs a selected good and a nonzero player ID; otherwise nothing is sent and the dialog
        // stays open.
        if (m_SendItem != null && m_PlayerId > 0)
        {
            GameMsg_C2S_SendFriendDesire msg    = new GameMsg_C2S_SendFriendDesire();
            msg.m_nFriendRoleID                 = m_PlayerId;
            msg.AddGood(MallUtil.TransGoodToPeddle(m_SendItem));
            msg.m_strInfo                       = m_SendWords.text;
            MainLogic.SendMsg(msg);
            gameObject.SetActive(false);
        }
    }
}
