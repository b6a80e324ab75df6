/*
 * Shows the encounter results. OnShowWnd decodes each captured photo in EncounterData into a
 * Texture2D under the same key, then either plays the photo sequence or goes straight to the main
 * view. In the sequence, SendPhotoEvent fires photochange_N at a PlayMaker state machine, and
 * OnTweenSignEnd pushes the shown photo back and moves on; after the last photo comes the main
 * view. The main view lists rewards with a 20 second countdown that Update ticks, and when it
 * expires, or on Continue, the client asks to enter the encounter room.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_EncounterReward_Ctrl : UIWnd
{
	[System.Serializable]
	public class PhotoInfo
	{
		[SerializeField] private GameObject m_Root = null;
		[SerializeField] private UITexture m_Texture = null;

		private string m_DefaultSpriteName = string.Empty;

		public void Show(bool isShow)
		{
			if (m_Root != null)
			{
				m_Root.SetActive(isShow);
			}
		}

		public void SetTexture(Texture2D tex)
		{
			if (m_Texture != null)
			{
				m_Texture.mainTexture = tex;
				// The texture is read back through mainTexture to set trilinear filtering,
				// anisotropy level 4 and clamped edges.
				Texture2D tex2D = (Texture2D)m_Texture.mainTexture;
				tex2D.filterMode = FilterMode.Trilinear;
				tex2D.anisoLevel = 4;
				tex2D.wrapMode = TextureWrapMode.Clamp;
			}
		}

		public void SetTextureDepth(float zOrder)
		{
			if (m_Texture != null)
			{
				Vector3 localPos = m_Texture.transform.localPosition;
				localPos.z = zOrder;
				m_Texture.transform.localPosition = localPos;
			}
		}

		public void Clear()
		{
			if (m_Texture != null)
			{
				m_Texture.mainTexture = null;
			}
		}
	}

	[SerializeField] private RewardUI_RewardList m_RewardList = null;
	[SerializeField] private UILabel m_LabelCountDown = null;
	[SerializeField] private UILabel m_LabelTogetherPhotoCount = null;

	[SerializeField] private PhotoInfo[] m_EncounterPhotos = null;
	[SerializeField] private PlayMakerFSM m_PhotoFsm = null;

	[SerializeField] private GameObject m_PhotoUI = null;
	[SerializeField] private UISprite m_SpriteSignBoy = null;
	[SerializeField] private UISprite m_SpriteSignGril = null;
	[SerializeField] private TweenScale m_TweenScaleBoy = null;
	[SerializeField] private TweenScale m_TweenScaleGirl = null;
	[SerializeField] private UITexture[] m_ShowTex = null;

	[SerializeField] private UILabel m_LabelStageName = null;
	[SerializeField] private UILabel m_PhotoUITogetherPhotoCount = null;
	[SerializeField] private TweenScale m_TweenMainUI = null;

	/// <summary>
	/// While true the countdown is frozen. This covers the photo sequence and the time after the
	/// room request is sent, so GoToAmusement fires only once.
	/// </summary>
	private bool mInQuiting = false;
	private int m_TogetherPhotoCount = 0;
	private float mWaitTime = 20f;
	private int m_PhotoIndex = 1;
	/// <summary>
	/// Starts at 10 and drops by one per shown photo, so each later photo gets a smaller z.
	/// </summary>
	private float m_TextureZOrder = 10f;
	private Dictionary<int, Texture2D> mShowTextureDic = new Dictionary<int, Texture2D>();

	public override void OnShowWnd(WndData wndData)
	{
		foreach (KeyValuePair<int, CaptureData> kv in EncounterData.m_EncounterPhotoDataDic)
		{
			// LoadImage replaces this screen-sized texture with the decoded image's size. The
			// texture is added even when loading fails.
			Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			bool isLoad = tex.LoadImage(kv.Value.m_Bytes);
			if (isLoad)
			{
				tex.Compress(false);
			}
			else
			{
				Debug.LogError("Load image failed.");
			}

			mShowTextureDic.Add(kv.Key, tex);
		}

		m_TogetherPhotoCount = 0;
		InitMain();

		// With photos present the countdown stays frozen until ShowMainUI runs at the end of the
		// sequence.
		if (EncounterData.m_EncounterPhotoDataDic.Count > 0)
		{
			m_PhotoIndex = 1;
			mInQuiting = true;
			InitPhoto();
		}
		else
		{
			ShowMainUI();
		}

		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		ClearPhotoInfo();
		ClearShowPhoto();
		// Widget references are cleared before the decoded textures are destroyed.
		ReleasePhotoTexture();
		EncounterData.DestroyRoom();
		base.OnHideWnd();
	}

	private void ClearPhotoInfo()
	{
		for (int i = 0; i < m_EncounterPhotos.Length; ++i)
		{
			m_EncounterPhotos[i].Clear();
		}
	}

	private void ReleasePhotoTexture()
	{
		foreach (int key in mShowTextureDic.Keys)
		{
			Texture2D tex = mShowTextureDic[key];
			Destroy(tex);
		}

		mShowTextureDic.Clear();
	}

	private void InitPhoto()
	{
		ClearPhotoInfo();
		for (int i = 0, max = m_EncounterPhotos.Length; i < max; ++i)
		{
			m_EncounterPhotos[i].Show(false);
		}

		int index = 0;
		// Slots are filled in dictionary enumeration order, so m_EncounterPhotos needs at least as
		// many entries as there are photos. A photo with no decoded texture leaves its slot hidden
		// but still uses up an index.
		foreach (KeyValuePair<int, CaptureData> kv in EncounterData.m_EncounterPhotoDataDic)
		{
			if (mShowTextureDic.ContainsKey(kv.Key))
			{
				m_EncounterPhotos[index].Show(true);
				m_EncounterPhotos[index].SetTexture(mShowTextureDic[kv.Key]);
			}

			index++;
		}

		// The state machine gets 80 percent of the screen, for example 1536 by 864 on a 1920 by
		// 1080 screen.
		Vector3 screenScale = new Vector3(Screen.width * 0.8f, Screen.height * 0.8f);
		m_PhotoFsm.FsmVariables.GetFsmVector3("photoscale").Value = screenScale;
		SendPhotoEvent(m_PhotoIndex);
	}

	private IEnumerator ShowReward(List<RewardItemElem> reward, int money)
	{
		IEnumerator itor = m_RewardList.InitItemList(reward, money);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	void Update()
	{
		if (!mInQuiting)
		{
			mWaitTime -= Time.deltaTime;

			if (mWaitTime <= 0f)
			{
				GoToAmusement();
			}
			else
			{
				// Rounded up for display, so 19.3 seconds left shows as 00:00:20.
				int remaindTime = (int)mWaitTime + 1;
				SetRemaindTime(remaindTime);
			}
		}
	}

	private void SetRemaindTime(float times)
	{
		if (times > 0f)
		{
			const float cSecondsOfDay = 24.0f * 3600f;
			const float cSecondsOfHour = 3600f;
			const float cSecondsOfMinite = 60f;
			// For 3725 seconds this gives 1 hour, 2 minutes and 5 seconds; whole days are dropped.
			int h = (int)((times % cSecondsOfDay) / cSecondsOfHour);
			int m = (int)((times % cSecondsOfHour) / cSecondsOfMinite);
			int s = (int)(times % cSecondsOfMinite);

			m_LabelCountDown.text = h.ToString("D2") + ":" + m.ToString("D2") + ":" + s.ToString("D2");
		}
	}

	private void OnContinueClickEvent()
	{
		GoToAmusement();
	}

	private void GoToAmusement()
	{
		mInQuiting = true;
		GameMsg_C2S_EnterEncounterRoom msg = new GameMsg_C2S_EnterEncounterRoom();
		MainLogic.SendMsg(msg);
	}

	private void OnShowSign()
	{
		m_TweenScaleBoy.Reset();
		m_TweenScaleGirl.Reset();

		m_TweenScaleBoy.Play(true);
		m_TweenScaleGirl.Play(true);
	}

	private void OnTweenSignEnd()
	{
		// m_PhotoIndex counts from one, while the slot array counts from zero.
		m_EncounterPhotos[m_PhotoIndex - 1].SetTextureDepth(m_TextureZOrder);
		m_TextureZOrder--;
		m_PhotoIndex++;

		// After the last photo, the main view appears two seconds later; otherwise the next photo
		// event follows after one second.
		if (m_PhotoIndex > EncounterData.m_EncounterPhotoDataDic.Count)
		{
			StartCoroutine(PhotoToMainUI());
		}
		else
		{
			StartCoroutine(WaitSendPhotoEvent(m_PhotoIndex));
		}
	}

	private IEnumerator WaitSendPhotoEvent(int index)
	{
		yield return new WaitForSeconds(1f);
		SendPhotoEvent(index);
	}

	private void SendPhotoEvent(int index)
	{
		EncounterPhotoInfo info = EncounterData.GetEncounterPhotoInfo(index);
		if (info != null)
		{
			m_SpriteSignBoy.spriteName = GetSpriteSignName(info.m_bMalePhoto, true);
			m_SpriteSignGril.spriteName = GetSpriteSignName(info.m_bFemalePhoto, false);
			m_LabelStageName.text = SystemTips.GetTipsContent("Encounter_StageName", string.Empty, info.m_StageName);

			// The running count grows only for photos that have both the male and the female shot.
			if (info.m_bFemalePhoto && info.m_bMalePhoto)
			{
				m_TogetherPhotoCount++;
			}

			m_PhotoUITogetherPhotoCount.text = SystemTips.GetTipsContent("Encounter_TogetherCount", string.Empty, m_TogetherPhotoCount.ToString());
		}
		else
		{
			m_SpriteSignBoy.spriteName = GetSpriteSignName(false, true);
			m_SpriteSignGril.spriteName = GetSpriteSignName(false, false);
		}

		// Signs and labels are hidden before this index's event is fired, for example
		// photochange_2.
		m_SpriteSignBoy.gameObject.SetActive(false);
		m_SpriteSignGril.gameObject.SetActive(false);
		m_LabelStageName.gameObject.SetActive(false);
		m_PhotoUITogetherPhotoCount.gameObject.SetActive(false);

		string eventID = "photochange_" + index;
		m_PhotoFsm.SendEvent(eventID);
	}

	private string GetSpriteSignName(bool isPhoto, bool isBoy)
	{
		if (isPhoto)
		{
			if (isBoy)
			{
				return "xiehou_logo_boy";
			}
			else
			{
				return "xiehou_logo_girl";
			}
		}
		else
		{
			return "xiehou_logo_none";
		}
	}

	private void ClearShowPhoto()
	{
		for (int i = 0; i < m_ShowTex.Length; ++i)
		{
			m_ShowTex[i].mainTexture = null;
		}
	}

	private IEnumerator PhotoToMainUI()
	{
		yield return new WaitForSeconds(2f);
		ShowMainUI();
	}

	private void ShowMainUI()
	{
		ClearPhotoInfo();
		m_PhotoUI.SetActive(false);
		// Re-arms the 20 second countdown and lets Update run it.
		mWaitTime = 20f;
		mInQuiting = false;

		m_TweenMainUI.Reset();
		m_TweenMainUI.Play(true);
	}

	private void InitMain()
	{
		int index = 0;
		foreach (KeyValuePair<int, CaptureData> kv in EncounterData.m_EncounterPhotoDataDic)
		{
			m_ShowTex[index].gameObject.SetActive(true);
			if (mShowTextureDic.ContainsKey(kv.Key))
			{
				m_ShowTex[index].mainTexture = mShowTextureDic[kv.Key];
			}

			index++;
		}

		// Slots beyond the photo count are hidden.
		for (; index < m_ShowTex.Length; ++index)
		{
			m_ShowTex[index].gameObject.SetActive(false);
		}

		StartCoroutine(ShowReward(EncounterData.m_RewardList, 0));

		int togetherCountTemp = 0;
		// The main view's count comes from the photo info list, separate from the running count
		// shown during the sequence.
		for (int i = 0; i < EncounterData.m_EncounterPhotoInfoList.Count; ++i)
		{
			EncounterPhotoInfo tempInfo = EncounterData.m_EncounterPhotoInfoList[i];
			if (tempInfo != null)
			{
				if (tempInfo.m_bMalePhoto && tempInfo.m_bFemalePhoto)
				{
					togetherCountTemp++;
				}
			}
		}

		m_LabelTogetherPhotoCount.text = togetherCountTemp.ToString();
	}
}
