/*
 * Shows a popup of actions for one player in the live room. ShowOptionList records the target and
 * picks the buttons from the viewer's room role and the target's role. The overload with a
 * transform places the popup beside the target, clamped between two screen-bound transforms; the
 * other overload only lines up the arrow. Show sizes the background to the button count, and each
 * button handler acts on the recorded player and then hides the popup.
 */
using UnityEngine;

public class LiveRoomUI_OptionList : MonoBehaviour 
{
	[SerializeField]
	LiveRoomUI_Ctrl m_Control;
	[SerializeField]
	UIGrid grid;
	[SerializeField]
	UIImageButton mViewBtn;
	[SerializeField]
	UIImageButton mVoteBtn;
    [SerializeField]
    UIImageButton mKickBtn;
	[SerializeField]
	Transform m_TopLeftTran;
	[SerializeField]
	Transform m_BottonRightTran;
	[SerializeField]
	Transform m_BackgroundTran;
	[SerializeField]
	Transform m_OptionParentTran;
	[SerializeField]
	Camera m_Camera;
	[SerializeField]
	UISprite m_Arrow;
	RoomPlayer m_PlayerInfo = null;
	
	public void OnHideObject()
	{
		gameObject.SetActive(false);
	}


	/// <summary>
	/// The fixed local position is set first; SetOptionPosition then moves only the option block
	/// vertically.
	/// </summary>
	public void ShowOptionList(Transform targetTran, RoomPlayer targetPlayer, RoomPlayer meInfo, RoleRoomType selfRoomType)
	{
		m_PlayerInfo = targetPlayer;
		transform.localPosition = new Vector3(290.0f, -180.0f, 0);
		SetOptions(targetPlayer, meInfo, selfRoomType);
		SetOptionPosition(targetTran);
	}   

    public void ShowOptionList(RoomPlayer targetPlayer, RoomPlayer meInfo, RoleRoomType selfRoomType)
    {
        m_PlayerInfo = targetPlayer;
        SetOptions(targetPlayer, meInfo, selfRoomType);
        //设置箭头位置根据背景scale减半
        Vector3 arrowPos = m_Arrow.transform.localPosition;
        arrowPos.y = m_OptionParentTran.localPosition.y;
        arrowPos.y -= m_BackgroundTran.localScale.y/2;
        m_Arrow.transform.localPosition = arrowPos;
    } 

    void SetOptions(RoomPlayer targetPlayer, RoomPlayer meInfo, RoleRoomType selfRoomType)
    {
        // An operator gets Kick only if the target is not an operator and, when a main operator
        // exists and meInfo is given, the viewer is the main operator. A dancer gets only View. An
        // audience member gets Vote for dancer targets while voting is open. For any other role no
        // buttons change and the popup is not activated here.
        if (selfRoomType == RoleRoomType.Operator)
        {
            bool canKick = true;
            if (RoomData.HasMainOperator() && meInfo!=null)
            {
                canKick &= RoomData.IsMainOperator(meInfo.RoleID);
            }
            canKick &= targetPlayer.RoleType != RoleRoomType.Operator;
        
            if(canKick)
                Show(new LiveRoomOption[] { LiveRoomOption.ViewCard, LiveRoomOption.Kick });
            else
                Show(new LiveRoomOption[] { LiveRoomOption.ViewCard});
        }
        else if (selfRoomType == RoleRoomType.Dancer)
        {
            Show(new LiveRoomOption[] { LiveRoomOption.ViewCard});
        }
        else if (selfRoomType == RoleRoomType.Audience)
        {
            
            if (RoomData.OpenVote && targetPlayer.RoleType == RoleRoomType.Dancer)
                Show(new LiveRoomOption[] { LiveRoomOption.ViewCard, LiveRoomOption.Vote });
            else
                Show(new LiveRoomOption[] { LiveRoomOption.ViewCard });
            
        }
    }

	void Show(LiveRoomOption[] options)
	{
		gameObject.SetActive(true);

		HideAllBtn();
		foreach(LiveRoomOption option in options)
		{
			GameObject go = GetObject(option);
            go.SetActive(true);
		}
		// The grid re-lays out the visible buttons, so hidden ones leave no gap.
		grid.repositionNow = true;

		Vector3 scale = m_BackgroundTran.localScale;
		// Each button adds 50 and the border adds 16: one option gives 66 and two options give
		// 116.
		scale.y = options.Length  * 50 + 16;
		m_BackgroundTran.localScale = scale;
	}

	void HideAllBtn()
	{
		mViewBtn.gameObject.SetActive(false);
		mVoteBtn.gameObject.SetActive(false);
        mKickBtn.gameObject.SetActive(false);
	}

	GameObject GetObject(LiveRoomOption option)
	{
		GameObject go = null;
		switch(option)
		{
		case LiveRoomOption.ViewCard:
			go = mViewBtn.gameObject;
			break;
		case LiveRoomOption.Vote:
			go = mVoteBtn.gameObject;
			break;
		case LiveRoomOption.Kick:
			go = mKickBtn.gameObject;
			break;
		}
		return go;
	}

	/// <summary>
	/// dis.y is the background height converted to screen pixels at the target's position. The
	/// popup's centre is clamped so that half of that height stays inside the top and bottom
	/// bounds. Example: top bound 700, target 680 and dis.y 116 give 680 + 58 &gt; 700, so the
	/// centre moves to 642. The arrow keeps the target's own unclamped y.
	/// </summary>
	void SetOptionPosition(Transform targetTran)
	{
		Vector3 scale = m_BackgroundTran.localScale;
		
		Vector3 topLeftPos = m_Camera.WorldToScreenPoint(m_TopLeftTran.position);
		Vector3 bottomRightPos = m_Camera.WorldToScreenPoint(m_BottonRightTran.position);

		Vector3 pos = targetTran.localPosition;
		pos.y += scale.y;

		Vector3 curPos = targetTran.position;
		curPos.z = 0;

		Vector3 buttonOldPos = m_Camera.WorldToScreenPoint(curPos);
		Vector3 arrowPos = m_Arrow.transform.position;

		arrowPos.y = m_Camera.ScreenToWorldPoint(buttonOldPos).y;
		m_Arrow.transform.position = arrowPos;
		
		Vector3 worldPos = targetTran.parent.TransformPoint(pos);
		worldPos.z = 0;
		Vector3 dis = m_Camera.WorldToScreenPoint(worldPos) - buttonOldPos;

		if (buttonOldPos.y + dis.y / 2 > topLeftPos.y)
		{
			buttonOldPos.y = topLeftPos.y - dis.y / 2;
		}
		else if (buttonOldPos.y - dis.y / 2 < bottomRightPos.y)
		{
			buttonOldPos.y = bottomRightPos.y + dis.y / 2;
		}
		Vector3 newButtonPos = m_Camera.ScreenToWorldPoint(buttonOldPos);

		Vector3 position = m_OptionParentTran.position;
		position.y = newButtonPos.y;
		m_OptionParentTran.position = position;

		//描述节点坐标偏移到下边界
		newButtonPos = m_OptionParentTran.localPosition;
		// The block is raised by half the background height in local units after being placed at
		// the clamped centre.
		newButtonPos.y += scale.y/2;
		m_OptionParentTran.localPosition = newButtonPos;
	}
	
	void OnClickViewCardBtn()
	{
		// Requests the target's info card, then hides the popup like the other actions.
		MainLogic.RequestViewInfocard(m_PlayerInfo.RoleID);
		OnHideObject();
	}

	void OnClickVoteBtn()
	{
		if (m_Control != null)
		{
			m_Control.OnVotePlayer(m_PlayerInfo);
		}
		OnHideObject();
	}
    void OnClickKickBtn()
    {
        if (m_Control != null)
        {
            m_Control.OnKickoutPlayer(m_PlayerInfo);
        }
        OnHideObject();
    }
}
