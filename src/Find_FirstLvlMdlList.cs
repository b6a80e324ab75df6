using UnityEngine;

/// <summary>
/// The friend-search menu of search types; choosing one sets the friend window's search type
/// and closes the menu.
/// </summary>
public class Find_FirstLvlMdlList : MonoBehaviour
{
    [SerializeField]
    private FriendUI_Ctrl m_FriendCtrl = null;

    void Awake()
    {
        Messenger.AddListener("Show_FriendSearchUI", OnShowSearch);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("Show_FriendSearchUI", OnShowSearch);
    }

    // The menu shows again with the panel; the entries, in the order of FindFriendType, each name
    // their search type.
    private void OnShowSearch()
    {
        gameObject.SetActive(true);
        Find_FirstLvlMdlItem[] items = GetComponentsInChildren<Find_FirstLvlMdlItem>(true);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetItem((byte)i, ((FindFriendType)i).ToString(), this);
        }
    }

    public void SetShowType(FindFriendType type)
    {
        if (m_FriendCtrl != null)
        {
            m_FriendCtrl.SetSearchType(type);
        }
        gameObject.SetActive(false);
    }
}
