/*
 * Builds a grid of chat motion icons once, from the IDs in the static motion table, and wires each
 * item to the chat controller and to this panel. The panel starts hidden; IsShow shows or hides
 * it, and a click on the blocking area hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatUI_MotionCtrl : MonoBehaviour {

	[SerializeField]
	private UISimpleGrid motionRecord;
	[SerializeField]
	private GameObject motionItemPrefab;
	[SerializeField]
	private ChatUI_Ctrl chatUI_Ctrl;

	private bool m_bIsShow = false;
	private bool m_bIsMotionInit = false;

	public bool IsShow
	{
		get { return m_bIsShow; }

		set
		{
			// Only a change of value touches the GameObject.
			if (m_bIsShow != value)
			{
				m_bIsShow = value;
				SetActiveSelf(value);
			}
		}
	}

	/*
	 * private methods;
	 */
	void Start()
	{
		Init();
	}

	void Init()
	{
		SetActiveSelf(m_bIsShow);

		if (!m_bIsMotionInit)
		{
			// An item whose motion info is missing stays in the grid with its ID set but no
			// sprite; a missing atlas likewise only logs an error.
			List<short> idList = StaticData.ChatMotionMgr.GetMotionIDs();
			foreach (short id in idList)
			{
				GameObject itemObj = (GameObject)Instantiate(motionItemPrefab);
				motionRecord.AddItemToGrid(itemObj);
				ChatUI_MotionItem itemScript = itemObj.GetComponent<ChatUI_MotionItem>();

				if (itemScript != null)
				{
					itemScript.m_Index = id;
					itemScript.m_ChatCtrl = chatUI_Ctrl;
					itemScript.m_MotionCtrl = this;

					CChatMotionInfo motionInfo = StaticData.ChatMotionMgr.GetMotionByID(id);
					if (motionInfo == null)
					{
						Debug.LogError("motionInfo can not be null");
						continue;
					}

					UIAtlas atlas = UIAtlasLoader.GetUIAtlas(motionInfo.AtlasName);

					if (atlas != null)
					{
						itemScript.SetSprite(motionInfo.SpriteName, atlas);
					}
					else
					{
						Debug.LogError("Atlas: " + motionInfo.AtlasName + " not exist");
					}
				}
			}

			m_bIsMotionInit = true;
		}
	}

	private void SetActiveSelf(bool state)
	{
		gameObject.SetActive(state);
		m_bIsShow = state;
	}

	void OnBlockClickEvent()
	{
		SetActiveSelf(false);
	}
}
