/*
 * Shows a compact, scrollable list of the player's friends, online ones first, built from a pool
 * of item objects. Start creates twenty hidden items. Show orders FriendData.m_FriendList and
 * passes it to Init, which activates pooled items, adds more when needed and stacks them 45 units
 * apart. SelectedItem marks one friend's item and scrolls it into view, and each item calls
 * OnBlockClickEvent to close the list after a pick.
 */
using System.Collections. Generic;
using UnityEngine;

public class FriendUI_SimpleCtrl : MonoBehaviour {
	//定义请求信息
	[SerializeField]
	private UISimpleGrid record;
	[SerializeField] private UIDraggablePanel recordDraggablePanel;
	[SerializeField] private UIPanel recordPanel;

	[SerializeField]
	private GameObject simpleItemPrefab;

	//对象池计数器
	private int m_OccupyCount = 0;
	/// <summary>
	/// Number of items created ahead of time in Start. m_OccupyCount counts how many entries of
	/// m_Items the current list is using.
	/// </summary>
	private int m_InitCount = 20;

	// 存储记录
	private List<FriendUI_SimpleItem> m_Items = new List<FriendUI_SimpleItem>();
	/// <summary>
	/// The clip centre y at Start, used later to measure how far the panel has scrolled since then.
	/// </summary>
	private float m_OrgClipRangeY = 0f;

	void Start()
	{
		GlobalFunc.SetFont(this.gameObject);
		m_OrgClipRangeY = recordPanel.clipRange.y;
		for(int i = 0; i < m_InitCount; i++)
		{
			GameObject go = NGUITools.AddChild(record.gameObject, simpleItemPrefab);
			FriendUI_SimpleItem item = go.GetComponent<FriendUI_SimpleItem>();
			go.SetActive(false);
			m_Items.Add(item);
		}
	}
    //初始化
    public static FriendUI_SimpleCtrl Instatiate(Vector3 pos, int cameraDepth,GameObject mParent,GameObject prefab)
    {
        // Adds a copy of the prefab under mParent, places it at pos and sets the depth of its
        // child camera.
        GameObject go = NGUITools.AddChild(mParent, prefab);
        var ctrl = go.GetComponent<FriendUI_SimpleCtrl>();
        Camera cc = ctrl.GetComponentInChildren<Camera>();
        Transform compTran = go.transform;
        compTran.localPosition = pos;
        cc.depth = cameraDepth;
        return ctrl;
    }
    public void Init(List<FriendInfo> list,GameObject target)
    {
        // Hiding every child and resetting the counter first means pooled items beyond the new
        // list's length stay hidden.
        DisableList();
        int yAdd = 0;
        foreach (FriendInfo info in list)
        {
            FriendUI_SimpleItem item = null;
            if (m_Items.Count > 0 && m_OccupyCount < m_Items.Count)
            {
                item = m_Items[m_OccupyCount];
                m_OccupyCount ++;
                item.gameObject.SetActive(true);
            }
            else
            {
                // The pool is used up, so a new item is added and kept in m_Items for later calls
                // to reuse. It starts active.
                GameObject tmp = NGUITools.AddChild(record.gameObject, simpleItemPrefab);
                item = tmp.GetComponent<FriendUI_SimpleItem>();
                m_Items.Add(item);
                m_OccupyCount ++;
            }
            // Each item sits 45 units below the previous one: the first at 0, the fifth at -180.
            item.transform.localPosition = Vector3.up * yAdd;
            yAdd -= 45;
            item.m_FriendInfo = info;
            item.m_RootTarget = target;
            item.m_FriendSimpleCtrl = this;
            bool isOnLine = info.IsOnLine;
            item.SetName(info.m_strRoleName, true);
            if (info.m_nSex == 1)
            {
                item.SetSex(Sex_Type.Male, isOnLine);
            }
            else
            {
                item.SetSex(Sex_Type.Female, isOnLine);
            }
            item.SetState(isOnLine, false);
        }
    }

    public void Show(GameObject target)
    {
        this.gameObject.SetActive(true);
        List<FriendInfo> newList = new List<FriendInfo>();
        List<FriendInfo> offlineList = new List<FriendInfo>();
        // Friends are split into online and offline lists and the offline ones are appended, so
        // online friends come first and each group keeps FriendData order.
        foreach (var friend in FriendData.m_FriendList)
        {
            if (friend.IsOnLine)
            {
                newList.Add(friend);
            }
            else
            {
                offlineList.Add(friend);
            }
        }
        newList.AddRange(offlineList);
        // When there are no friends, Init is not called and items from an earlier call are
        // hidden.
        if (newList.Count > 0)
        {
            Init(newList,target);
        }
        else
        {
            DisableList();
        }
    }

    public FriendInfo SelectedItem(uint roleId)
    {
        FriendInfo info = FriendData.GetFriend(roleId);
        if (info == null)
        {
            Debug.LogError("Can not find this player,roleId="+roleId);
            return null;
        }
        FriendUI_SimpleItem item = GetItem(roleId);
        if (item == null)
        {
            Debug.LogError("FriendUI_SimpleItem can not be null");
            return null;
        }
        item.SetState(info.IsOnLine, true);
        //把找到的选项拉到最高处
        Transform itemTran = item.transform;
        // Items at -300 or lower are scrolled up. For example, an item at -405 with no scrolling
        // since Start moves the panel up by 0 + 105. Any scrolling already done is added through
        // offsetHeight, and RestrictWithinBounds keeps the result inside the content.
        if (itemTran.localPosition.y <= -300)
        {
            float offsetHeight = recordPanel.clipRange.y - m_OrgClipRangeY;
            float offsetOldHeight = Mathf.Abs(itemTran.localPosition.y + 300);
            recordDraggablePanel.MoveRelative(Vector3.up * (offsetHeight + offsetOldHeight),false);
            recordDraggablePanel.RestrictWithinBounds(true);
        }
        return info;
    }

    private FriendUI_SimpleItem GetItem(uint roleId)
    {
        // Scans the whole pool, hidden items included, and returns the first item whose info
        // matches.
        foreach (FriendUI_SimpleItem tmp in m_Items)
        {
            if (tmp.m_FriendInfo.m_nRoleID == roleId)
            {
                return tmp;
            }
        }
        return null;
    }

    private void DisableList()
    {
        Transform tran = record.transform;
        int cc = tran.childCount;
        for(int i = cc -1;i>=0;i--)
        {
            tran.GetChild(i).gameObject.SetActive(false);
        }
        m_OccupyCount = 0;
    }

    public void OnBlockClickEvent()
    {
        this.gameObject.SetActive(false);
    }
}
