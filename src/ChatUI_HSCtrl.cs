/*
 * Keeps a small chat list and a horn chat list on screen in step with incoming chat, and lets the
 * player enlarge or shrink both. Chat and whisper network messages only set dirty flags, and
 * Update turns those flags into at most one refresh per list every sixth frame. Start records each
 * panel's clip range, softness and list position. The zoom handler either applies fixed enlarged
 * layouts for the configured ChatType with dragging on, or writes the recorded values back with
 * dragging off.
 */
using UnityEngine;

public class ChatUI_HSCtrl : NetMonoBehaviour {

	[SerializeField]
	public ChatUI_ScreenList smallChatRecord;
	[SerializeField]
	private UIDraggablePanel smallDraggablePanel;
	[SerializeField]
	private BoxCollider m_SmallDraggableCollider;
	[SerializeField]
	private UIPanel smallPanel;
	[SerializeField]
	public ChatUI_ScreenList hornChatRecord;
	[SerializeField]
	private UIDraggablePanel hornDraggablePanel;
	[SerializeField]
	private BoxCollider m_HornDraggableCollider;
	[SerializeField]
	private UIPanel hornPanel;
	[SerializeField]
	private UIFlag whereComeFrom;
	[SerializeField]
	private ChatType m_ChatType = ChatType.Top;
	private bool m_bEnLarged = false;


	/*
	 * private data members;
	 */
	private static ChatUI_HSCtrl m_Instance = null;

	/// <summary>
	/// Compact layout captured in Start and written back when the window shrinks.
	/// </summary>
	private Vector3 m_smallPos;
	private Vector4 m_smallRange;
	private Vector2 m_smallSoftness;
	private Vector3 m_hornPos;
	private Vector4 m_hornRange;
	private Vector2 m_hornSoftness;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before the component wakes and after it
	/// is destroyed.
	/// </summary>
	public static ChatUI_HSCtrl m_Singletion
	{
		get
		{
			return m_Instance;
		}
	}

	/*
	 * private methods;
	 */
	///////////////////////////////////
	void Awake()
	{
		m_Instance = this;
	}

	void OnDestroy()
	{
		m_Instance = null;
	}

	void Start()
	{
		NetObserver.AddNetMsgProcessor (GameMsgType.OP_NotifyChat, new NetMsgProcessor(this.OnRecvChat));
		NetObserver.AddNetMsgProcessor (GameMsgType.OP_NotifyWhisperChat, new NetMsgProcessor (this.OnRecvWhisper));

		// The compact layout must be captured here, before any zoom, because shrinking restores
		// exactly these values.
		m_smallRange = smallPanel.clipRange;
		m_smallSoftness = smallPanel.clipSoftness;
		m_smallPos = smallChatRecord.transform.localPosition;

		m_hornRange = hornPanel.clipRange;
		m_hornSoftness = hornPanel.clipSoftness;
		m_hornPos = hornChatRecord.transform.localPosition;

		// Dragging and its colliders start off, so the compact lists cannot be scrolled until they
		// are enlarged.
		smallDraggablePanel.enabled = false;
		hornDraggablePanel.enabled = false;

		m_SmallDraggableCollider.enabled = false;
		m_HornDraggableCollider.enabled = false;
	}

	private bool m_NeedRefreshHorn = false;
	private bool m_NeedRefreshNormal = false;
	void Update()
	{
		// Refreshes are throttled: a burst of messages between frames 1 and 5 sets a flag
		// repeatedly but causes one rebuild on frame 6. Each flag is cleared only after its
		// refresh runs.
		if (Time.frameCount % 6 == 0) {
			if (m_NeedRefreshNormal) {
				smallChatRecord.RefreshSmallWindowList ();
				m_NeedRefreshNormal = false;
			}
			if (m_NeedRefreshHorn) {
				hornChatRecord.RefreshHornWindowList ();
				m_NeedRefreshHorn = false;
			}
		}
	}

	void OnRecvChat(GameMsgBase pMsg)
	{
		GameMsg_S2C_Chat pGameMsg = (GameMsg_S2C_Chat)pMsg;

		ShowScreenChatWindow(pGameMsg.m_nChannel);
	}

	/// <summary>
	/// The message content is ignored and every whisper is routed as channel 1.
	/// </summary>
	void OnRecvWhisper(GameMsgBase pMsgBase)
	{
		ShowScreenChatWindow(1);
	}

	void ShowScreenChatWindow(byte nChannel)
	{
		// Channels 3 and 4 mark the horn list dirty; every other channel, including the whisper's
		// 1, marks the small list.
		if (nChannel == 4 || nChannel == 3) {
			m_NeedRefreshHorn = true;
		} else {
			m_NeedRefreshNormal = true;
		}
	}

	void OnBigWinChatClickEvent()
	{
		// Reopens the full chat UI with the last recorded chat parameters, or with a fresh set for
		// the current channel when none exist.
		ChatWndParam param = null;
		if (ChatData.m_CurrentChatParam == null)
		{
			param = new ChatWndParam();
			param.m_Channel = ChatChannel.Current;
		}
		else
		{
			param = ChatData.m_CurrentChatParam;
		}

		UIMgr.ShowUISync(UIFlag.UI_Chat, param);
	}

	void OnZoomClickEvent()
	{
		// Each click toggles between the enlarged and compact layouts.
		if (m_bEnLarged)
		{
			m_bEnLarged = false;
		}
		else
		{
			m_bEnLarged = true;
		}

		if (smallDraggablePanel == null || hornDraggablePanel == null || smallPanel == null || hornPanel == null
			|| m_SmallDraggableCollider == null || m_HornDraggableCollider == null)
		{
			Debug.LogError("UIDraggablePanel or UIPanel can not be null!");
			return;
		}

		// Enlarging turns on dragging and the colliders that receive drags, then widens each clip
		// area to 328 wide (197 or 145 tall) and moves each list; the colliders are 336 wide,
		// slightly wider than the clips.
		if (m_bEnLarged)
		{
			//小窗口变大：
			smallDraggablePanel.enabled = true;
			hornDraggablePanel.enabled = true;

			m_SmallDraggableCollider.enabled = true;
			m_HornDraggableCollider.enabled = true;

			if (m_ChatType == ChatType.Top)
			{
				smallPanel.clipRange = new Vector4(162f, 86.5f, 328f, 197f);
				smallPanel.clipSoftness = new Vector2(1f, 10f);
				smallChatRecord.transform.localPosition = new Vector3(5f, 36.5f, -1.0f);
				hornPanel.clipRange = new Vector4(162f, 62.5f, 328f, 145f);
				hornPanel.clipSoftness = new Vector2(1f, 10f);
				hornChatRecord.transform.localPosition = new Vector3(5f, -0.5f, -1.0f);

				//碰撞器位置：

				m_SmallDraggableCollider.center = new Vector3(162f, 130f, 0f);
				m_SmallDraggableCollider.size = new Vector3(336f, 195f, 0f);

				m_HornDraggableCollider.center = new Vector3(162f, 12f, 0f);
				m_HornDraggableCollider.size = new Vector3(336f, 148f, 0f);
			}
			else if (m_ChatType == ChatType.Down)
			{
				smallPanel.clipRange = new Vector4(162f, -93f, 328f, 197f);
				smallPanel.clipSoftness = new Vector2(1f, 10f);
				smallChatRecord.transform.localPosition = new Vector3(5f, -85f, -1.0f);
				hornPanel.clipRange = new Vector4(162f, -68f, 328f, 145f);
				hornPanel.clipSoftness = new Vector2(1f, 10f);
				hornChatRecord.transform.localPosition = new Vector3(5f, -137f, -1.0f);

				//碰撞器位置：

				m_SmallDraggableCollider.center = new Vector3(171f, -181f, 0f);
				m_SmallDraggableCollider.size = new Vector3(336f, 195f, 0f);
				
				m_HornDraggableCollider.center = new Vector3(171f, -205f, 0f);
				m_HornDraggableCollider.size = new Vector3(336f, 148f, 0f);
			}
		}
		else
		{
			//小窗口变小：
			SpringPanel springSmall = smallChatRecord.gameObject.GetComponent<SpringPanel>();
			SpringPanel springHorn = hornChatRecord.gameObject.GetComponent<SpringPanel>();

			if (springSmall != null && springHorn != null)
			{
				springSmall.enabled = false;
				springHorn.enabled = false;
			}

			smallDraggablePanel.enabled = false;
			hornDraggablePanel.enabled = false;
			m_SmallDraggableCollider.enabled = false;
			m_HornDraggableCollider.enabled = false;

			smallPanel.clipRange = m_smallRange;
			smallPanel.clipSoftness = m_smallSoftness;
			smallChatRecord.transform.localPosition = m_smallPos;
			hornPanel.clipRange = m_hornRange;
			hornPanel.clipSoftness = m_hornSoftness;
			hornChatRecord.transform.localPosition = m_hornPos;
		}
	}
}
