/*
 * Lists player search results in a grid that shares one pop-up option menu. Awake hides the menu
 * and creates twenty pooled items in the grid. InitPlayerList hides them all, then takes items
 * through AddModelItem, which grows the pool when the list is longer. Each item is initialised
 * with the search word so the match can be highlighted.
 */
using UnityEngine;
using System.Collections. Generic;

public class PlayerUI_Ctrl : MonoBehaviour {
    [SerializeField]
    private UISimpleGrid recordGrid;
    [SerializeField]
    private UIDraggablePanel playerListDragPanel;
	//执行物体
	[SerializeField]private GameObject itemPrefab;
	//弹出菜单
	[SerializeField]
	private FriendUI_OptionList friendUI_OptionList;
	//对象池计数器
	private int m_OccupyCount = 0;
	private int m_InitCount = 20;
	//载入的对象
	[HideInInspector]
	public List<PlayerUI_Item> m_Items = new List<PlayerUI_Item>();
	
	void Awake()
	{
		friendUI_OptionList.gameObject.SetActive(false);
		if(itemPrefab != null)
		{
			for(int i = 0; i < m_InitCount; i++)
			{
				GameObject go = GameObject.Instantiate(itemPrefab) as GameObject;
				//添加物体至Grid中
                recordGrid.AddItemToGrid(go);

				go.SetActive(false);
				PlayerUI_Item item = go.GetComponent<PlayerUI_Item>();
				m_Items.Add(item);
			}
		}
		else
		{
			Debug.LogError("ResultUI_Ctrl prefab miss");
		}
	}
	/// <summary>
	/// 初始化当前玩家列表（包含关键字高亮）.
	/// </summary>
	/// <param name="list">玩家列表.</param>
	/// <param name="wordName">玩家显示名.</param>
	public void InitPlayerList(List<PlayerInfo> list,string wordName)
	{
		//隐藏所有的InfoItem
		DisableAll();
		//初始化
		if(list.Count>0 && itemPrefab != null)
		{
			// Null entries are skipped without taking a pooled item. An empty list or a missing
			// prefab only logs, leaving every item hidden.
			for(int i = 0;i<list.Count; i++)
			{
				PlayerInfo pInfo = list[i];
				if(pInfo == null)
				{
					Debug.LogError("playerInfo can not be null.");
					continue;
				}
				PlayerUI_Item item = AddModelItem();
				if(item != null)
				{
					item.Init(pInfo,wordName,friendUI_OptionList);
				}
			}
            // Scrolls back to the start after refilling.
            playerListDragPanel.ResetPosition();
		}
		else
		{
			Debug.LogError("ResultUI_Ctrl can not get player list");
		}
	}
	
	PlayerUI_Item AddModelItem()
	{
		PlayerUI_Item item = null;
		// m_OccupyCount is the next free pooled slot. It is advanced on every call, including
		// calls that create a new item.
		if(m_Items.Count > 0 && m_OccupyCount < m_Items.Count)
		{
			item = m_Items[m_OccupyCount];
			item.gameObject.SetActive(true);
		}
		else
		{
			GameObject tmp = GameObject.Instantiate(itemPrefab) as GameObject;
			item = tmp.GetComponent<PlayerUI_Item>();
			if(item != null)
			{
				//添加物体至Grid中
				recordGrid.AddItemToGrid(tmp);
				m_Items.Add(item);
			}
			else
			{
				Debug.LogWarning("PlayerUI_Ctrl PlayerUI_Item can not be null.");
				// A prefab without PlayerUI_Item is destroyed and null is returned, which
				// InitPlayerList skips.
				GameObject.Destroy(tmp);
			}
		}		
		m_OccupyCount ++;
		return item;
	}
	
	/// <summary>
	/// 隐藏所有的子集.
	/// </summary>
	void DisableAll()
	{
		foreach(PlayerUI_Item item in m_Items)
		{
			item.gameObject.SetActive(false);
		}
		m_OccupyCount = 0;
	}

    //关闭按钮事件
    private void OnClose()
    {
        this.gameObject.SetActive(false);
    }
}
