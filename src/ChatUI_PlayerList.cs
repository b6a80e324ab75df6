/*
 * Lays out the rows of the chat friend panel for one friend category, reusing a pool of row
 * objects. InitList hides every child, then takes pooled rows in order and creates new ones from
 * the prefab only when the pool runs out. The pool grows to the largest list shown, and surplus
 * rows stay inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatUI_PlayerList : MonoBehaviour {

	[SerializeField]
	private ChatUI_Ctrl chatUI_Ctrl;
	[SerializeField]
	private GameObject playerPreb;
    [SerializeField]
    private FriendUI_OptionList friendOptionList;

	private int m_OccupyCount = 0;
	private List<ChatUI_PlayerItem> m_ItemList = new List<ChatUI_PlayerItem>();

	/*
	 * public methods;
	 */
    public void InitList(FriendType sType)
    {
        DisableList();
        List<FriendInfo> playerInfos = GetPlayers(sType);
        
        float offsetY = 0f;
        foreach (FriendInfo info in playerInfos)
        {
            ChatUI_PlayerItem itemScript;

            if (m_OccupyCount < m_ItemList.Count && m_OccupyCount < m_ItemList.Count)
            {
                itemScript = m_ItemList[m_OccupyCount];
                itemScript.gameObject.SetActive(true);
                m_OccupyCount++;
            }
            else
            {
                GameObject itemObj = NGUITools.AddChild(gameObject, playerPreb);
                itemScript = itemObj.GetComponent<ChatUI_PlayerItem>();
                m_ItemList.Add(itemScript);
                m_OccupyCount++;
            }


            // Rows step 52 units down: the first sits at y 0, the second at -52, the third at
            // -104.
            itemScript.transform.localPosition = Vector3.up * offsetY;
            offsetY -= 52f;

            if (itemScript != null)
            {
                itemScript.SetName(FriendData.GetFriendDisplayName(info));
				itemScript.SetLevel(info.m_nLev + string.Empty);
				itemScript.SetSex(info.m_nSex);
				itemScript.SetOnlineState(info.IsOnLine);
                itemScript.m_OptionList = friendOptionList;
                itemScript.m_CurFriendType = sType;
                itemScript.m_CurFriendInfo = info;
                itemScript.UpdatePlayerVIPNameColor();
            }
        }
    }

	/*
	 * private methods;
	 */
    private void DisableList()
    {
		Transform trans = transform;
		int itemCounts = trans.childCount;
		// Hides every child of this transform, not only pooled rows, and resets the count of rows
		// in use.
		for (int i = itemCounts - 1; i >= 0; --i)
		{
			trans.GetChild(i).gameObject.SetActive(false);
		}
        m_OccupyCount = 0;
    }
    
	private List<FriendInfo> GetPlayers(FriendType sType)
    {
		// Chat mates and play mates come back as the shared FriendData lists; the friend list is
		// copied with online friends first, each group keeping its original order.
		switch (sType)
		{
		case FriendType.ChatFriend:
			return FriendData.m_ChatMateList;
		case FriendType.FriendList:
		{
			List<FriendInfo> infos = FriendData.m_FriendList;
			List<FriendInfo> newInfos = new List<FriendInfo>();
			List<FriendInfo> offlineInfo = new List<FriendInfo>();

			foreach (var per in infos)
			{
				if (per.IsOnLine == true)
				{
					newInfos.Add(per);
				}
				else
				{
					offlineInfo.Add(per);
				}
			}

			newInfos.AddRange(offlineInfo);
			return newInfos;
		}
		case FriendType.PlayerMate:
			return FriendData.m_PlayMateList;
		default:
			return null;
		}
    }
}
