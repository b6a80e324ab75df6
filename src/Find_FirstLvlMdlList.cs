using UnityEngine;

/// <summary>
/// The friend-search menu of search types; choosing one sets the friend window's search type
/// and closes the menu.
/// </summary>
public class Find_FirstLvlMdlList : MonoBehaviour
{
    [SerializeField]
    private FriendUI_Ctrl m_FriendCtrl = null;

    public void SetShowType(FindFriendType type)
    {
        if (m_FriendCtrl != null)
        {
            m_FriendCtrl.SetSearchType(type);
        }
        gameObject.SetActive(false);
    }
}
