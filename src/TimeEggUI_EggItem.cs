/*
 * One egg cell in the world list. It shows the amusement scene icon and either a countdown or the
 * open-egg text, and stays current by subscribing RefreshTime to the egg's OnFinish event. A click
 * asks the server to create an amusement room in that scene. OnDisable and OnDestroy unsubscribe
 * and clear the references, so a pooled cell can be initialised again.
 */
using UnityEngine;

public class TimeEggUI_EggItem : MonoBehaviour
{
	[SerializeField]
	private UIDragPanelContents m_PanelContent;

	[SerializeField]
	private UISprite m_SpriteScene;

	[SerializeField]
	private UILabel m_LabelTime;

	private AmusementSceneData m_AmusementSceneData;

	private TimeEggInfo m_EggInfo;

	public void Init(TimeEggInfo info)
	{
		// A null info leaves the cell's previous display and subscribes nothing.
		if (info == null)
		{
			return;
		}
		this.m_EggInfo = info;
		// If the scene lookup fails, the sprite stays unchanged and clicks do nothing.
		this.m_AmusementSceneData = StaticData.AmusementMgr.GetAmusementSceneByID(info.m_AmusementSceneID);
		if (this.m_AmusementSceneData != null)
		{
			string iconName = this.m_AmusementSceneData.m_IconName;
			this.m_SpriteScene.spriteName = iconName;
		}
		this.RefreshTime(info.m_EndTime);
		this.AddEvent();
	}

	private void RefreshTime(float time)
	{
		if (time > 0f)
		{
			this.m_LabelTime.text = this.GetCdTime(time);
		}
		else
		{
			this.m_LabelTime.text = SystemTips.GetTipsContent("TimeEgg_OpenEgg");
		}
	}

	/// <summary>
	/// Same split as the room panel: 125 seconds gives "02:05", and one hour or more adds an hours
	/// field.
	/// </summary>
	private string GetCdTime(float times)
	{
		string text = string.Empty;
		if (times > 0f)
		{
			int num = (int)times / 3600;
			int num2 = (int)(times % 3600f) / 60;
			int num3 = (int)times % 60;
			if (num > 0)
			{
				text = num.ToString("D2") + ":" + num2.ToString("D2") + ":" + num3.ToString("D2");
			}
			else
			{
				text = num2.ToString("D2") + ":" + num3.ToString("D2");
			}
		}
		return text;
	}

	public void SetDragPanelContents(UIDraggablePanel panel)
	{
		if (this.m_PanelContent != null)
		{
			this.m_PanelContent.draggablePanel = panel;
		}
	}

	private void OnClick()
	{
		if (this.m_AmusementSceneData != null)
		{
			// Requests a room in this scene with title 1, the default room name and an empty
			// password; the scene id is narrowed to a byte.
			MainLogic.SendMsg(new GameMsg_C2S_RequestCreateAmusementRoom
			{
				m_SceneID = (byte)this.m_AmusementSceneData.m_SceneID,
				m_TitleID = 1,
				m_RoomName = SystemTips.GetTipsContent("CreateRoom_DefaultName"),
				m_Password = string.Empty
			});
		}
	}

	private void OnDestroy()
	{
		this.RemoveEvent();
		this.m_EggInfo = null;
		this.m_AmusementSceneData = null;
	}

	private void OnDisable()
	{
		this.RemoveEvent();
		this.m_EggInfo = null;
		this.m_AmusementSceneData = null;
	}

	private void AddEvent()
	{
		if (this.m_EggInfo != null)
		{
			this.m_EggInfo.OnFinish += new TimeEggCallBK(this.RefreshTime);
		}
	}

	private void RemoveEvent()
	{
		if (this.m_EggInfo != null)
		{
			this.m_EggInfo.OnFinish -= new TimeEggCallBK(this.RefreshTime);
		}
	}
}
