/*
 * Runs the merry-go-round animation and its own music track, and locks the ride's buttons while it
 * turns. OnMerryGoRound starts the clip at an elapsed offset and marks the ride running. Update
 * then polls every frame and unlocks the buttons and restores background music when the clip
 * stops. While the ride runs, its music follows whether the local player's item index belongs to
 * this ride; the PlayMusic coroutine starts it and ReleaseMusic tears it down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneEvent_MerryGoRound : MonoBehaviour {
    private Animation m_CarrouselAni;
    private AudioSource m_CarrouselAudio;
    private MusicLoader m_MusicLoader;

    private UIButtonMessage[] m_CarrouselBtn;
    /// <summary>
    /// ItemIndex of every SceneItem under the ride. It is used both to lock the invite buttons and
    /// to test whether the local player is on board.
    /// </summary>
    private List<int> m_RelatedItemIndex = new List<int>();// 游乐设施项索引
    private bool m_IsRunning; // 游乐设施项是否在运动中
    private bool m_IsMusic;   // 游乐设施项是否在播放背景音乐
    private string m_MusicName = string.Empty; // 播放的背景音乐(一旦开始播放则不能中途改变)

    public void OnMerryGoRound(AmusementEventParam_MerryGoRound param) {
        // m_Duration is treated as time already elapsed in the clip. Example: with a 30 s clip and
        // a duration of 12, playback starts at 12 s and runs the last 18 s. A duration of 30 or
        // more is ignored.
        if (m_CarrouselAni != null && param.m_Duration < m_CarrouselAni[m_CarrouselAni.clip.name].length) {//是否为无效时间间隔
            if (AmusementUI_Control.amusementcontrol != null) {
                AmusementUI_Control.amusementcontrol.ChangeDeviceInviteBtn(m_RelatedItemIndex, true);// 屏蔽邀请按钮
            }
            if(m_CarrouselBtn != null) {
                foreach(UIButtonMessage item in m_CarrouselBtn) {
                    // Redirects the buttons' message target so clicks reach the forbidden handler
                    // until Update sets OnClickItem back.
                    item.functionName = "OnForbiddenCarrousel";// 屏蔽点击骑动物行为
                }
            }
            m_IsRunning = true;
            m_CarrouselAni[m_CarrouselAni.clip.name].time = param.m_Duration;
            m_CarrouselAni.Play();// 播放动画
            // 播放音乐
            m_MusicName = param.m_MusicName;
            if (m_CarrouselAudio != null && NeedPlayMusic() && !string.IsNullOrEmpty(m_MusicName)) {
                m_IsMusic = true;
                MediaPlayerControl.StopMusic();// 暂停背景音乐
                StartCoroutine(PlayMusic(m_MusicName));
            } else {
                m_IsMusic = false;
            }
        }
    }

	void Awake () {
        // Looks up scene event item 1. If it is absent, every field stays null and OnMerryGoRound
        // does nothing, because m_CarrouselAni is null.
        SceneEventItem sceneEventItem = CSceneBehaviour.Current.GetSceneEventItemByID(1);
        if (sceneEventItem != null) {
            m_CarrouselAni = sceneEventItem.gameObject.GetComponent<Animation>();
            if(m_CarrouselAni != null){
                m_CarrouselAni.Stop();// 禁止播放动画
            }
            // The AudioSource is added at runtime and flagged HideAndDontSave, so it is neither
            // shown in the hierarchy nor saved with the scene.
            m_CarrouselAudio = sceneEventItem.gameObject.AddComponent<AudioSource>();
            m_CarrouselAudio.hideFlags = HideFlags.HideAndDontSave;
            m_CarrouselAudio.volume = 1.0f;
            m_CarrouselAudio.pitch = 1.0f;
            m_CarrouselBtn = sceneEventItem.gameObject.GetComponentsInChildren<UIButtonMessage>();
            SceneItem[] itemArr = sceneEventItem.gameObject.GetComponentsInChildren<SceneItem>();
            foreach(SceneItem item in itemArr) {
                m_RelatedItemIndex.Add(item.ItemIndex);
            }
        }
      }

    /// <summary>
    /// Three cases while running. If the clip has finished, buttons and background music are
    /// restored. If music is playing but the local player has left the ride, it stops. If no music
    /// is playing and the player has joined with a track named, it starts.
    /// </summary>
    void Update() {
        if (m_IsRunning) {
            if (!m_CarrouselAni.isPlaying) {//动画播放结束
                if (AmusementUI_Control.amusementcontrol != null) {
                    AmusementUI_Control.amusementcontrol.ChangeDeviceInviteBtn(m_RelatedItemIndex, false);// 恢复邀请按钮
                }
                foreach(UIButtonMessage item in m_CarrouselBtn) {
                    item.functionName = "OnClickItem";// 恢复点击骑动物行为
                }
                m_IsRunning = false;
                if (m_IsMusic) {
                    m_IsMusic = false;
                    MediaPlayerControl.StartMusic();// 恢复背景音乐播放
                    ReleaseMusic();
                }
            } else if (m_IsMusic) {
                if (!NeedPlayMusic()) {
                    m_IsMusic = false;
                    MediaPlayerControl.StartMusic();// 恢复背景音乐播放
                    ReleaseMusic();
                }
            } else if (m_CarrouselAudio != null && NeedPlayMusic() && !string.IsNullOrEmpty(m_MusicName)) {
                m_IsMusic = true;
                MediaPlayerControl.StopMusic();// 暂停背景音乐
                StartCoroutine(PlayMusic(m_MusicName));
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
    /// Steps the loader's enumerator once per frame, then waits until the clip is ready.
    /// ReleaseMusic nulls m_MusicLoader, so a release during the wait ends the coroutine instead of
    /// assigning a freed clip.
    /// </summary>
    private IEnumerator PlayMusic(string music) {
        m_MusicLoader = new MusicLoader(music);
        IEnumerator loadItor = m_MusicLoader.LoadMusic(false);
        while (loadItor.MoveNext()) {
            yield return null;
        }
        if(m_MusicLoader != null) {
            while (!m_MusicLoader.audioClip.isReadyToPlay) {// 等待音频资源预读取结束
                yield return null;
                if (m_MusicLoader == null) {
                    yield break;
                }
            }
            m_CarrouselAudio.clip = m_MusicLoader.audioClip;
            m_CarrouselAudio.Play();
        }else {
            ReleaseMusic();
        }
    }

    /// <summary>
    /// Stops playback, releases the loader, destroys the clip and clears m_MusicName. Update then
    /// does not restart music until a new event supplies a name.
    /// </summary>
    private void ReleaseMusic() {
        if (m_CarrouselAudio != null) {
            m_CarrouselAudio.Stop();
            if(m_MusicLoader != null) {
                m_MusicLoader.Realease();
                m_MusicLoader = null;
            }
            if (m_CarrouselAudio.clip != null) {
                GameObject.Destroy(m_CarrouselAudio.clip);
                m_CarrouselAudio.clip = null;
            }
        }
        m_MusicName = string.Empty;
    }

    void OnDestroy() {
        ReleaseMusic();
    }

}
