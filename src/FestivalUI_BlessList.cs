using UnityEngine;

/// <summary>
/// The blessings the player got, newest first, one line each: who blessed and the words.
/// </summary>
public class FestivalUI_BlessList : MonoBehaviour
{
    [SerializeField]
    private UILabel m_BlessLabel;

    public void InitBlessList()
    {
        RefreshList();
    }

    public void RefreshList()
    {
        string text = string.Empty;
        foreach (FestivalBlessItem item in AllActivityData.m_BlessInfo.m_BlessItemList)
        {
            text += item.m_RoleName + ": " + AllActivityData.GetBlessWordByIndex(item.m_BlessWord) + "\n";
        }
        m_BlessLabel.text = text.TrimEnd('\n');
    }
}
