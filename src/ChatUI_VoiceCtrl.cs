/*
 * Drives press-to-talk voice recording in the chat window through a small state machine. A press
 * on the record button enters CreateVoice. Update waits m_WaitStartRecordTime seconds, then starts
 * native recording and moves to UploadVoice. Vertical dragging past m_CancelLength toggles between
 * UploadVoice and CancelVoice. Release uploads, cancels, or, if recording never started, makes no
 * native call. OnChangeVoiceState issues the native start, stop or cancel calls, while
 * SwitchVoiceState only updates labels and sprites; callers invoke both separately and must keep
 * them in step.
 */
using UnityEngine;


    public class ChatUI_VoiceCtrl : MonoBehaviour
    {
        /// <summary>
        /// NONE is idle; CreateVoice is a held press whose recording has not begun; UploadVoice is
        /// recording that will be sent on release; CancelVoice is recording that will be dropped on
        /// release.
        /// </summary>
        private enum VoiceState
        {
            NONE,
            CreateVoice,
            CancelVoice,
            UploadVoice
        }
        /// <summary>
        /// Sign applied to the vertical drag distance in OnDragVoiceRecord, choosing which way the
        /// finger must move to cancel.
        /// </summary>
        private enum Direction
        {
            Down = -1,
            Up = 1,
        }
       
        [SerializeField]
        private UILabel m_CancleLabel;
        [SerializeField]
        private UILabel m_RecordLabel;
       
        [SerializeField]
        private ChatUI_Ctrl m_ChatCtrl;

        [SerializeField]
        private Camera m_camera;

        /// <summary>
        /// Drag distance, in the units of UICamera.lastTouchPosition, beyond which a running
        /// recording switches to CancelVoice.
        /// </summary>
        [SerializeField]
        private float m_CancelLength = 40f;

        [SerializeField]
        private GameObject m_VoiceRecordCancle;

        //The UI  of Taliking
        [SerializeField]
        private UISprite m_VoiceFlag;
        [SerializeField]
        private GameObject m_BtnVoiceRecord;
        [SerializeField]
        private GameObject m_BtnSend;
        [SerializeField]
        private GameObject m_BtnMotion;
        [SerializeField]
        private GameObject m_BtnRecent;
        [SerializeField]
        private GameObject m_BtnShowVoice;
        [SerializeField]
        private GameObject m_BtnShowText;
        [SerializeField]
        private GameObject m_RecordAutoEnd;
        [SerializeField]
        private UILabel m_EndRecordLabel;
        [SerializeField]
        private GameObject m_BtnCleanBtn;

        [SerializeField]
        private Direction m_Direction = Direction.Down;
        private VoiceState m_VoiceState = VoiceState.NONE;

        [SerializeField]
        private PlayMakerFSM m_ChannelFsm;

        /// <summary>
        /// Touch position at press time; drag offsets are measured from it.
        /// </summary>
        private Vector2 m_PressPos = Vector2.zero;
        /// <summary>
        /// realtimeSinceStartup when native recording began, set in CreatRecord and read by
        /// CanRecord.
        /// </summary>
        private float m_PressTime = 0;
        /// <summary>
        /// Minimum seconds of actual recording needed for an upload; shorter recordings are
        /// cancelled with a toast.
        /// </summary>
        private float m_LimitNeedTime = 1;
        /// <summary>
        /// Seconds a press must be held in CreateVoice before native recording starts.
        /// </summary>
        private float m_WaitStartRecordTime = 1;
        /// <summary>
        /// Set by OnRecordAutoEnd and reset on each press; while true, stop and cancel skip the
        /// native call.
        /// </summary>
        private bool m_bHasAutoEnd = false;
        /// <summary>
        /// Seconds accumulated by Update since the press; compared with m_WaitStartRecordTime both
        /// in Update and on release.
        /// </summary>
        private float m_HasStartTime = 0;
        /// <summary>
        /// Touch id owning the current press, or -1 when none; on mobile, releases and drags from
        /// other touches are ignored.
        /// </summary>
        private int m_CurTouchId = -1;

        private void Start()
        {
            UIEventListener.Get(m_BtnVoiceRecord).onPress += OnPressVoiceRecord;
            UIEventListener.Get(m_BtnVoiceRecord).onDrag += OnDragVoiceRecord;

            m_EndRecordLabel.text = SystemTips.GetTipsContent("Chat_RecordTip");
            // Puts labels and sprites in the idle look before any press.
            SwitchVoiceState(VoiceState.NONE);
        }

        public void Init(ChatChannel channel)
        {
            // Voice is hidden for the World, Global and Current channels and offered for every
            // other channel.
            if(channel == ChatChannel.World || channel == ChatChannel.Global||channel == ChatChannel.Current)
            {
                SetVoiceUI(false);
            }
            else
            {
                SetVoiceUI(true);
            }
        }

        private void SetVoiceUI(bool bShow)
        {
            m_CurTouchId = -1;
            // The button shows only when voice is enabled system-wide and the channel allows it;
            // resetting m_CurTouchId drops ownership of any touch in progress.
            bool bCheck = StaticData.SysMgr.m_bEnableVoice;
            bCheck &= bShow;
            m_BtnShowVoice.gameObject.SetActive(bCheck);
        }

        /// <summary>
        /// Channel-switch handlers: both horn channels and the current channel hide voice, the
        /// dance channel shows it.
        /// </summary>
        void OnSendBigHornChannel()
        {
            SetVoiceUI(false);
        }

        void OnSendSmallHornChannel()
        {
            SetVoiceUI(false);
        }

        void OnSendCurrentChannel()
        {
            SetVoiceUI(false);
        }

        void OnSendDanceChannel()
        {
            SetVoiceUI(true);
        }

        private void Update()
        {
            // Only the CreateVoice phase is timed; once the wait is reached recording starts and
            // the state moves to UploadVoice, so this block runs once per press. Example: with the
            // default 1 second wait at 60 fps, about 60 frames pass before CreatRecord is called.
            if (m_VoiceState == VoiceState.CreateVoice)
            {
                m_HasStartTime += Time.deltaTime;
                if (m_HasStartTime >= m_WaitStartRecordTime)
                {
                    OnChangeVoiceState(VoiceState.CreateVoice);
                    SwitchVoiceState(VoiceState.CreateVoice);

                    m_VoiceState = VoiceState.UploadVoice;
                }
            }
        }

        /// <summary>
        /// A recording already running, with upload or cancel pending, is cancelled natively rather
        /// than sent; a press still in CreateVoice returns to idle with no native call.
        /// </summary>
        public void OnHideUI()
        {
            if (m_VoiceState == VoiceState.UploadVoice || m_VoiceState == VoiceState.CancelVoice)
            {
                m_VoiceState = VoiceState.CancelVoice;
                OnChangeVoiceState(m_VoiceState);
            }
            
            SwitchVoiceState(VoiceState.NONE);
            m_VoiceState = VoiceState.NONE;
        }

        //开始和结束录音
        void OnPressVoiceRecord(GameObject go, bool isPress)
        {
            RuntimePlatform platform = Application.platform;
            if (isPress) //press
            {
                // On mobile a press that begins while another finger is down is ignored, so a
                // second touch cannot start a recording.
                if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                {
                    if (Input.touchCount > 1)
                    {
                        return;
                    }
                }

                // Each press resets the timers and the auto-end flag; the state becomes
                // CreateVoice and Update takes over from here.
                m_CurTouchId = UICamera.currentTouchID;
                m_bHasAutoEnd = false;
                m_VoiceState = VoiceState.CreateVoice;
                m_HasStartTime = 0;
                m_PressPos = UICamera.lastTouchPosition;

                if (ChatUI_Ctrl.Singletion != null)
                {
                    //开始录音时，停止播放语音
                    ChatUI_Ctrl.Singletion.StopVoice();
                }

                // The channel FSM is disabled for the whole press and re-enabled on release.
                SetChannelState(false);
            }
            else
            {
                if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                {
                    // Only the release of the touch that started the press counts; -1 means no
                    // press is owned.
                    if(m_CurTouchId == -1 || m_CurTouchId != UICamera.currentTouchID)
                    {
                        return;
                    }
                }
                m_CurTouchId = -1;
                // A release before the wait time means native recording never started, so no
                // native call is made. Example: with both limits at 1 second, a 1.5 second hold
                // starts recording after 1 second, records only 0.5 seconds, fails CanRecord and
                // is cancelled with the too-short toast; uploading needs a hold of at least 2
                // seconds.
                if (m_HasStartTime >= m_WaitStartRecordTime)
                {
                    if (m_VoiceState == VoiceState.UploadVoice && !CanRecord())
                    {
                        m_VoiceState = VoiceState.CancelVoice;
                        ShowToast();
                    }

                    // The state here is UploadVoice or CancelVoice, giving a native stop or a
                    // native cancel.
                    OnChangeVoiceState(m_VoiceState);
                }

                SwitchVoiceState(VoiceState.NONE);
                m_VoiceState = VoiceState.NONE;

                SetChannelState(true);
            }
        }

        void OnDragVoiceRecord(GameObject go, Vector2 delta)
        {
            // Drags with no press in progress are ignored; during CreateVoice neither branch below
            // matches, so dragging before recording starts has no effect.
            if (m_VoiceState == VoiceState.NONE)
            {
                return;
            }

            RuntimePlatform platform = Application.platform;
            if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
            {
                if(m_CurTouchId != UICamera.currentTouchID)
                {
                    return;
                }
            }

            Vector2 touchPos = UICamera.lastTouchPosition;
            if (m_VoiceState == VoiceState.UploadVoice)
            {
                // With Direction.Down (-1) the offset is positive when the touch y falls below the
                // press y. Example: press at y 300 and drag to y 250 gives -1 × -50 = 50, which
                // exceeds the default 40 and switches to CancelVoice.
                float fOffSet = (int)m_Direction * (touchPos.y - m_PressPos.y);
                if (fOffSet > m_CancelLength)
                {
                    m_VoiceState = VoiceState.CancelVoice;
                    SwitchVoiceState(m_VoiceState);
                }
            }
            else if (m_VoiceState == VoiceState.CancelVoice)
            {
                float fOffSet = (int)m_Direction * (touchPos.y - m_PressPos.y);
                // Moving back within the threshold restores UploadVoice; an offset of exactly
                // m_CancelLength changes neither state.
                if (fOffSet < m_CancelLength)
                {
                    m_VoiceState = VoiceState.UploadVoice;
                    SwitchVoiceState(m_VoiceState);
                }
            }
        }

        /// <summary>
        /// Toggles between voice mode, showing the record and show-text buttons, and text mode,
        /// showing the send, motion, recent, show-voice and clean buttons; the cancel hint and
        /// auto-end panel are hidden either way.
        /// </summary>
        public void SetVoiceRecord(bool isShow)
        {
            m_BtnVoiceRecord.SetActive(isShow);

            m_BtnSend.SetActive(!isShow);
            m_BtnMotion.SetActive(!isShow);
            m_BtnRecent.SetActive(!isShow);
            m_BtnShowVoice.SetActive(!isShow);
            m_BtnShowText.SetActive(isShow);
            m_BtnCleanBtn.SetActive(!isShow);

            m_VoiceRecordCancle.SetActive(false);
            m_RecordAutoEnd.SetActive(false);
        }

        /// <summary>
        /// Pauses music, stamps the recording start time used by CanRecord, then calls startTa on
        /// the Java object.
        /// </summary>
        void CreatRecord()
        {
            if (ChatUI_Ctrl.Singletion != null)
            {
                ChatUI_Ctrl.Singletion.PauseMusic();
            }

            m_PressTime = Time.realtimeSinceStartup;
            using (AndroidJavaObject ajo = new AndroidJavaObject("ddianlegotyea.Ddianlegotyea"))
            {
                ajo.Call("startTa");
            }
        }

        void UploadRecord()
        {
            // After OnRecordAutoEnd, stopTo is skipped for this recording.
            if (m_bHasAutoEnd)
            {
                return;
            }

            using (AndroidJavaObject ajo = new AndroidJavaObject("ddianlegotyea.Ddianlegotyea"))
            {
                ajo.Call("stopTo");
            }
        }

        void CancleRecord()
        {
            // Music resumes before the auto-end check, so it resumes even when the native cancel
            // call is skipped.
            if (ChatUI_Ctrl.Singletion != null)
            {
                ChatUI_Ctrl.Singletion.ResumeMusic();
            }

            if (m_bHasAutoEnd)
            {
                return;
            }

            using (AndroidJavaObject ajo = new AndroidJavaObject("ddianlegotyea.Ddianlegotyea"))
            {
                ajo.Call("quxiaoLuYin");
            }
        }

        void ShowToast()
        {
            string strTip = SystemTips.GetTipsContent("Chat_TooShortVoice");
            GlobalFunc.ShowToast(strTip);
        }

        bool CanRecord()
        {
            // Measures time since CreatRecord rather than since the press, so the wait before
            // recording does not count toward the minimum.
            if (Time.realtimeSinceStartup - m_PressTime >= m_LimitNeedTime)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        void OnChangeVoiceState(VoiceState state)
        {
            // Maps a state to its native action; NONE does nothing.
            switch (state)
            {
                case VoiceState.CreateVoice:
                    {
                        CreatRecord();
                        break;
                    }
                case VoiceState.CancelVoice:
                    {
                        CancleRecord();
                        break;
                    }
                case VoiceState.UploadVoice:
                    {
                        UploadRecord();
                        break;
                    }
            }
        }

        void SwitchVoiceState(VoiceState state)
        {
            // Changes only visuals, never the state field or native recording; the auto-end panel
            // is hidden for every state.
            m_RecordAutoEnd.SetActive(false);
            if (state == VoiceState.NONE)
            {
                m_RecordLabel.text = SystemTips.GetTipsContent("Chat_RecordTip");
                m_VoiceFlag.spriteName = "yuyin_lv";
                m_CancleLabel.text = SystemTips.GetTipsContent("Chat_CancleRecord");
                m_VoiceRecordCancle.SetActive(false);
            }
            else if (state == VoiceState.CreateVoice || state == VoiceState.UploadVoice)
            {
                m_RecordLabel.text = SystemTips.GetTipsContent("Chat_Recording");
                m_CancleLabel.text = SystemTips.GetTipsContent("Chat_CancleRecord");
                m_VoiceFlag.spriteName = "yuyin_hong";
                m_VoiceRecordCancle.SetActive(true);
            }
            else if (state == VoiceState.CancelVoice)
            {
                // CancelVoice changes only the cancel label, leaving the recording label and
                // sprite as set for recording.
                m_CancleLabel.text = SystemTips.GetTipsContent("Chat_ReleaseCancelRecord");
            }
        }

        public void OnRecordAutoEnd(string maxRecordTime)
        {
            // Marks the recording as ended so later stop and cancel calls skip the native call,
            // and swaps the cancel hint for the auto-end panel.
            m_bHasAutoEnd = true;

            m_RecordAutoEnd.SetActive(true);
            m_VoiceRecordCancle.SetActive(false);

            long time = 60000;
            // TryParse sets time to 0 on failure, so the fallback is assigned again. The value is
            // read as milliseconds: "60000" gives 60, and integer division makes "59999" give 59.
            if (!long.TryParse(maxRecordTime, out time))
            {
                time = 60000;
            }
            time /= 1000;
            int lefttime = (int)time;
            string strTip = SystemTips.GetTipsContent("Chat_LongVoice", new string[] { "", lefttime.ToString() });
            GlobalFunc.ShowToast(strTip);
        }

        public bool IsRecording()
        {
            // True for any state but NONE, including a press still waiting in CreateVoice.
            if(m_VoiceState == VoiceState.NONE)
            {
                return false;
            }

            return true;
        }

        private void SetChannelState(bool state)
        {
            if(m_ChannelFsm != null)
            {
                m_ChannelFsm.enabled = state;
            }
        }
    }
