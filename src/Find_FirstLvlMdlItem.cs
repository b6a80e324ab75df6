/*
 * Shows one name label in a list and, when clicked, tells the owning list to switch to the type
 * matching the index given to SetItem.
 */
using UnityEngine;


public class Find_FirstLvlMdlItem : MonoBehaviour
{
    [SerializeField]
    private UILabel           m_ItemLabel = null;

    private byte               m_showIndex;

    private Find_FirstLvlMdlList find_modelList;

    void Start()
    {
        GlobalFunc.SetFont(base.gameObject);
    }

    public void SetItem(byte index, string name, Find_FirstLvlMdlList find_modelList)
    {
        m_showIndex       = index;
        m_ItemLabel.text  = name;
        this.find_modelList = find_modelList;
    }

     /// <summary>
     /// Does nothing until SetItem has supplied an owning list; the stored byte is cast straight to
     /// FindFriendType.
     /// </summary>
     private void OnChangeClickEvent(GameObject obj)
     {
        if (find_modelList != null)
        {
            find_modelList.SetShowType((FindFriendType)m_showIndex);
        }
     }
}
