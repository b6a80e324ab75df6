/*
 * Builds the announcement list from a pool of AnnounItem rows that grows but never shrinks. Each
 * rebuild resets the used count, hides all pooled rows, then reclaims or instantiates one row per
 * entry. The entry whose m_nIndex matches the requested index is checked and clicked in code, and
 * the scroll panel moves so that row lines up with a dock transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnnounItemListInit : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private GameObject m_Preb;
    [SerializeField]
    UISimpleGrid m_AnnounceGrid;
    [SerializeField]
    private GameObject m_Target;
    [SerializeField]
    private Transform m_Dock;

    /// <summary>
    /// Number of pooled rows in use for the current list; rows at or beyond this index are hidden.
    /// </summary>
    private int mOccupyCount;

    private List<AnnounItem> m_AnnList = new List<AnnounItem>();

    public void InitAnnounceItemList(List<CAnnounceInfo> pList, byte index)
    {
        // The reset comes before hiding so HideAnnounce, starting from 0, deactivates every pooled
        // row.
        RecycleOccupyAnnounce();
        HideAnnounce();

        Vector3 position = Vector3.zero;
        for (int i = 0; i < pList.Count; i++)
        {
            AnnounItem pItem = OccupyAnnounce();
            if (pItem != null)
            {
                pItem.SetItemInfo(pList[i]);

                if (pList[i].m_nIndex == index)
                {
                    pItem.AnnounceRadio.CheckedInstantly = true;

                    UIButtonMessage btn = pItem.AnnounceButton;
                    // Sends the button's own message to its target as a click would, so the
                    // selected announcement's content is shown.
                    btn.target.SendMessage(btn.functionName, btn.gameObject, SendMessageOptions.DontRequireReceiver);
                    position = pItem.transform.position;
                }
            }
        }
        // Index 0 selects the first row and scrolls to the top; otherwise the panel moves
        // vertically so the selected row sits at the dock, e.g. dock local y -50 and row local y
        // -300 give an offset of +250. If no row matched, position stays at the world origin.
        if (index == 0)
        {
            ShowFirstAnnounce();
            m_ParentPanel.ResetPosition();
        }
        else
        {
            Vector3 centerLocalPos = m_ParentPanel.transform.InverseTransformPoint(position);
            Vector3 dockLocalPos = m_ParentPanel.transform.InverseTransformPoint(m_Dock.position);

            Vector3 relativeOffset = new Vector3(0, dockLocalPos.y - centerLocalPos.y, 0);
            m_ParentPanel.DisableSpring();
            m_ParentPanel.MoveRelative(relativeOffset);
        }
        // Clamps the panel after either branch so the offset cannot scroll past the content.
        m_ParentPanel.RestrictWithinBounds(true);
    }

    public void ShowFirstAnnounce()
    {
        if (m_AnnList.Count > 0)
        {
            if (m_AnnList[0] != null)
            {
                m_AnnList[0].AnnounceRadio.CheckedInstantly = true;
                UIButtonMessage btn = m_AnnList[0].AnnounceButton;
                btn.target.SendMessage(btn.functionName, btn.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void HideAnnounce()
    {
        for (int i = mOccupyCount; i < m_AnnList.Count; ++i)
        {
            m_AnnList[i].gameObject.SetActive(false);
		}
	}
	
	void RecycleOccupyAnnounce()
	{
		mOccupyCount = 0;
	}

    AnnounItem OccupyAnnounce()
	{
        AnnounItem pItem = null;
        if (mOccupyCount < m_AnnList.Count)
		{
            pItem = m_AnnList[mOccupyCount];
            pItem.gameObject.SetActive(true);
			++mOccupyCount;
		}
		else
		{
			// New rows join the grid unchecked, are grouped as radio buttons under this transform,
			// and end up sending clicks to m_Target, since the second receiver assignment replaces
			// the first.
			GameObject obj = Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation) as GameObject;
			if (obj != null)
			{
				obj.hideFlags = HideFlags.HideAndDontSave;
                pItem = obj.GetComponent<AnnounItem>();
                if (pItem != null)
				{
					m_AnnounceGrid.AddItemToGrid(obj);
                    pItem.m_ControlReciv = this.gameObject;
                    pItem.AnnounceRadio.startsChecked = false;
                    pItem.AnnounceRadio.radioButtonRoot = this.transform;
                    pItem.m_ControlReciv = this.m_Target;

                    m_AnnList.Add(pItem);
					++mOccupyCount;

					GlobalFunc.SetFont(pItem.gameObject);
				}
				else
				{
					Destroy(obj);
				}
			}
		}
		
        return pItem;
    }
}
