/*
 * Drives the swing's animation and particle effect from push events. Awake loops a default clip on
 * layer 1 and collects the related item indices and buttons. OnPushSwing plays a one-shot push
 * clip on layer 3, starting at an elapsed offset, and records the music name. Update polls until
 * that clip stops, then restores the buttons, stops the effect and clears the current clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneEvent_PushSwing : MonoBehaviour {
    private Animation m_SwingAni;
    private List<int> m_RelatedItemIndex = new List<int>();//---游乐设施项索引
    private List<UIButtonMessage> m_SwingBtn = new List<UIButtonMessage>();//---游乐设施项按钮
    /// <summary>
    /// Set by a successful ChangeAnimation and cleared when Update sees m_CurClipName stop.
    /// </summary>
    private bool m_IsRunning = false;// 游乐设施项是否在运动中
    private string m_DefClipName = string.Empty;
    private string m_CurClipName = string.Empty;
    private ParticleSystem m_SwingEffect;
    private AudioSource m_SwingAudio;
    private MusicLoader m_MusicLoader;
    private bool m_IsMusic = false;// 游乐设施项是否在播放背景音乐
    private string m_MusicName = string.Empty; // 播放的背景音乐(一旦开始播放则不能中途改变)

    /// <summary>
    /// Runs only when the swing has an Animation. It stores the music name and clears m_IsMusic on
    /// every such event, even when ChangeAnimation skipped the clip.
    /// </summary>
    public void OnPushSwing(AmusementEventParam_PushSwing param) {
        if (m_SwingAni != null) {
            ChangeAnimation(param.m_PowerLev, param.m_Duration);
            // 播放音乐
            m_MusicName = param.m_MusicName;
            m_IsMusic = false;
        }
    }

	void Awake () {
        // Scene event item 3 holds the swing. Without it nothing is set up, and OnPushSwing does
        // nothing.
        SceneEventItem sceneEventItem = CSceneBehaviour.Current.GetSceneEventItemByID(3);
        if (sceneEventItem != null) {
            m_DefClipName = "QIUQIAN01";
            m_SwingAni = sceneEventItem.gameObject.GetComponent<Animation>();
            if (m_SwingAni != null && m_SwingAni.GetClip(m_DefClipName) != null) {
                // The default clip loops on layer 1, so it shows whenever no higher-layer push
                // clip is playing.
                m_SwingAni[m_DefClipName].wrapMode = WrapMode.Loop;
                m_SwingAni[m_DefClipName].layer = 1;
                m_SwingAni[m_DefClipName].weight = 1.0f;
                m_SwingAni.CrossFade(m_DefClipName);
            }
            m_SwingAudio = sceneEventItem.gameObject.AddComponent<AudioSource>();
            m_SwingAudio.hideFlags = HideFlags.HideAndDontSave;
            m_SwingAudio.volume = 1.0f;
            m_SwingAudio.pitch = 1.0f;
            ParticleSystem[] effectArr = sceneEventItem.gameObject.GetComponentsInChildren<ParticleSystem>();
            foreach(ParticleSystem item in effectArr) {
                if(item.transform.name.Contains("qiuqian")) {
                    m_SwingEffect = item;
                    break;
                }
            }
            // Scans every scene item: device 5 items become related indices, and device 6 items
            // give their button, if they have one.
            Dictionary<int, SceneItem> itemList = CSceneBehaviour.Current.GetSceneItemMap();
            foreach(KeyValuePair<int, SceneItem> item in itemList) {
                if(item.Value.DeviceID == 5) {
                    m_RelatedItemIndex.Add(item.Key);
                }else if (item.Value.DeviceID == 6) {
                    UIButtonMessage btnMsg = item.Value.gameObject.GetComponent<UIButtonMessage>();
                    if(btnMsg != null) {
                        m_SwingBtn.Add(btnMsg);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks each frame whether the push clip has ended. When it has, the button targets go back
    /// to OnClickItem, the effect stops and the clip name is cleared, leaving the default loop to
    /// play alone.
    /// </summary>
    void Update() {
        if (m_IsRunning) {
            if (m_SwingAni.GetClip(m_CurClipName) != null && !m_SwingAni.IsPlaying(m_CurClipName)) {
                foreach(UIButtonMessage item in m_SwingBtn) {
                    item.functionName = "OnClickItem";
                }
                if(m_SwingEffect != null) {
                    m_SwingEffect.Stop();// 停止播放效果
                }
                m_SwingAni.Stop(m_CurClipName);
                m_IsRunning = false;
                m_CurClipName = string.Empty;
            }
        }
    }

    private bool NeedPlayMusic() {
        bool needPlay = false;
        foreach (int index in m_RelatedItemIndex) {
            if (index == AmusementData.m_MeItemIndex) {//道具相关(玩家处于活动状态下玩家已加入游戏或玩家处于邀请状态下玩家已加入游戏)
                needPlay = true;
                break;
            }
        }
        return needPlay;
    }

    /// <summary>
    /// Only power level 1 maps to a push clip; any other level leaves clip2play empty and nothing
    /// plays. The duration is an elapsed offset: with a 4 s clip and a duration of 1.5, playback
    /// starts at 1.5 s. A duration at or past the clip length is ignored.
    /// </summary>
    private void ChangeAnimation(byte powerLev, float duration) {
		string clip2play = string.Empty;
        if (powerLev == 1) {
            clip2play = "QIUQIAN02";
        }
        if ( !string.IsNullOrEmpty(clip2play) && (m_SwingAni.GetClip(clip2play) != null) && (duration < m_SwingAni[clip2play].length) ) {//是否为无效时间间隔
            if(m_SwingEffect != null) {
                m_SwingEffect.Play();// 播放效果
            }
            // Rewinds before the offset is applied, so a repeated push starts again from the
            // rewound state.
            m_SwingAni.Rewind(clip2play);
            m_SwingAni[clip2play].time = duration;
            m_SwingAni[clip2play].wrapMode = WrapMode.Once;
            // Layer 3 is above the default clip's layer 1, so in Unity's layer blending the push
            // clip takes full weight while it plays.
            m_SwingAni[clip2play].layer = 3;
            m_SwingAni[clip2play].weight = 1.0f;

            m_SwingAni.Play(clip2play);

            m_IsRunning = true;
            m_CurClipName = clip2play;
        }
    }

    /// <summary>
    /// Loads the named track one enumerator step per frame, waits until the clip is ready, then
    /// plays it on the swing's AudioSource. An empty name does nothing.
    /// </summary>
    private IEnumerator PlayMusic(string music) {
        if (!string.IsNullOrEmpty(music)) {
            m_MusicLoader = new MusicLoader(music);
            IEnumerator loadItor = m_MusicLoader.LoadMusic(false);
            while (loadItor.MoveNext()) {
                yield return null;
            }
            if (m_MusicLoader != null) {
                while (!m_MusicLoader.audioClip.isReadyToPlay) {
                    yield return null;
                }
                m_SwingAudio.clip = m_MusicLoader.audioClip;
                m_SwingAudio.Play();
            }else {
                ReleaseMusic();
            }
        }
    }

    /// <summary>
    /// Stops the audio, releases the loader and destroys the clip, leaving the AudioSource with no
    /// clip so another track can be assigned.
    /// </summary>
    private void ReleaseMusic() {
        if (m_SwingAudio != null) {
            m_SwingAudio.Stop();
            if (m_MusicLoader != null) {
                m_MusicLoader.Realease();
                m_MusicLoader = null;
            }
            if (m_SwingAudio.clip != null) {
                GameObject.Destroy(m_SwingAudio.clip);
                m_SwingAudio.clip = null;
            }
        }
    }

    void OnDestroy() {
        ReleaseMusic();
        m_MusicName = string.Empty;
    }

}
