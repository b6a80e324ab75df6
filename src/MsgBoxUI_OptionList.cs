/*
 * Popup with open and ignore buttons placed beside a clicked message row. Refresh records the row
 * and moves the popup's parent vertically to match it. Either button passes the row's MsgBoxInfo
 * to the item list to delete it or mark it read. Open then also dispatches the message, either
 * through SendMessage to its target or by showing its window. Each click handler ends by hiding
 * the popup.
 */
using UnityEngine;

public class MsgBoxUI_OptionList : MonoBehaviour {
	[SerializeField] private Camera m_ListCamera;
	[SerializeField] private Transform m_TopLeftTran;
	[SerializeField] private Transform m_BottonRightTran;
	[SerializeField] private Transform m_OptionParentTran;
	[SerializeField] private GameObject m_OptionOpenObj;
	[SerializeField] private GameObject m_OptionIgnoreObj;
	[SerializeField] private MsgBoxUI_ItemList m_ItemList;

	private MsgBoxUI_Item m_CurMsgBoxItem;

	private void Start()
	{
		UIEventListener.Get(m_OptionOpenObj).onClick += MsgBoxOpenClickEvent;
		UIEventListener.Get(m_OptionIgnoreObj).onClick += MsgBoxIgnoreClickEvent;
	}

	public void Refresh(Transform targetTran, MsgBoxUI_Item msgBoxItem)
	{
		gameObject.SetActive(true);
		m_CurMsgBoxItem = msgBoxItem;
		RefreshPosition(targetTran);
	}

	private void RefreshPosition(Transform targetTran)
	{
		// The screen positions of the two markers set the vertical band the popup may occupy.
		Vector3 ulpos = m_ListCamera.WorldToScreenPoint(m_TopLeftTran.position);
		Vector3 brpos = m_ListCamera.WorldToScreenPoint(m_BottonRightTran.position);
		Vector3 localPos = targetTran.localPosition;
		Vector3 transTPos = targetTran.parent.TransformPoint(localPos);
		// Z is zeroed on both points before projecting, so only x and y drive the screen
		// comparison.
		transTPos.z = 0.0f;
		Vector3 posTPoint = targetTran.position;
		posTPoint.z = 0.0f;
		Vector3 screenPos = m_ListCamera.WorldToScreenPoint(posTPoint);
		Vector3 parentPos = m_ListCamera.WorldToScreenPoint(transTPos);
		Vector3 offsetPos = parentPos - screenPos;

		// The row's screen y is kept within the band with half of offsetPos.y as margin. For
		// example, with ulpos.y = 600 and a row at 650, screenPos.y becomes 600 minus that half.
		if (screenPos.y + offsetPos.y / 2.0f > ulpos.y)
		{
			screenPos.y = ulpos.y - offsetPos.y / 2.0f;
		}
		else if (screenPos.y - offsetPos.y / 2.0f < brpos.y)
		{
			screenPos.y = brpos.y + offsetPos.y / 2.0f;
		}

		// The depth in screenPos.z comes from WorldToScreenPoint, so the point maps back at the
		// row's depth. Only its y is copied to the popup, whose x and z stay put.
		Vector3 newWordPos = m_ListCamera.ScreenToWorldPoint(screenPos);

		Vector3 optionPos = m_OptionParentTran.position;
		optionPos.y = newWordPos.y;
		m_OptionParentTran.position = optionPos;
	}

	private void MsgBoxOpenClickEvent(GameObject go)
	{
		if (m_CurMsgBoxItem != null)
		{
			MsgBoxInfo msgBoxInfo = m_CurMsgBoxItem.CurMsgBoxInfo;
			// The item list is updated before dispatch, so a Function message is already deleted
			// and reported to the server when its target runs.
			m_ItemList.RefreshItemWhenOpen(msgBoxInfo, msgBoxInfo.m_Type);
			if (msgBoxInfo.m_UIFlag == UIFlag.None && msgBoxInfo.m_Target != null)
			{
				// DontRequireReceiver means a target without the named method receives the call
				// silently.
				msgBoxInfo.m_Target.SendMessage(msgBoxInfo.m_FunctionName, msgBoxInfo.m_WndData, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				if (msgBoxInfo.m_UIFlag == UIFlag.UI_Reward)
				{
					// Reward windows opened from the message box get m_PlayAni set to false on the
					// stored window data before showing.
					RewardWndParam reward = (RewardWndParam)msgBoxInfo.m_WndData;
					reward.m_PlayAni = false;
				}
				UIMgr.ShowUISync(msgBoxInfo.m_UIFlag, msgBoxInfo.m_WndData, UIFlag.UI_MsgBox);
			}
		}
		else
		{
			Debug.LogError("MsgBoxItem in MsgBoxUI_OptionList MsgBoxOpenClickEvent function can not be null.");
		}
		gameObject.SetActive(false);
	}

	private void MsgBoxIgnoreClickEvent(GameObject go)
	{
		if (m_CurMsgBoxItem != null)
		{
			MsgBoxInfo msgBoxInfo = m_CurMsgBoxItem.CurMsgBoxInfo;
			m_ItemList.RefreshItemWhenOpen(msgBoxInfo, msgBoxInfo.m_Type);
		}
		else
		{
			Debug.LogError("MsgBoxItem in MsgBoxUI_OptionList MsgBoxIgnoreClickEvent function can not be null.");
		}
		gameObject.SetActive(false);
	}

	private void OnBlockClickEvent()
	{
		gameObject.SetActive(false);
	}
}
