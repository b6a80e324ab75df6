/*
 * Player style for the guide dancer. Once the body exists, it loads a looping start-dance clip
 * plus one-shot hello and miss clips chosen by gender, slows them by 80 over the default BPM, and
 * attaches the default stage effect. Effect state machines collected from children receive play or
 * stop events as the beat bonus level changes. OnShowDance queues a dance sequence whose last
 * queued clip fires a finish callback, and BeRemoved destroys the added clips and detaches the
 * stage effect.
 */
using UnityEngine;
using System.Collections.Generic;

// 引导角色风格
public class PlayerGuideStyle : PlayerStyle
{
    /// <summary>
    /// Last bonus level seen; used to decide whether a stop event must be sent.
    /// </summary>
    ContinuousBeatBonus m_CurrentEffectLv;
    List<PlayMakerFSM> m_DanceEffectPlayMakerFsm = new List<PlayMakerFSM>();
    List<AniState> m_AniStateList = new List<AniState>();

    /// <summary>
    /// Playback speed factor for guide clips; stays 0 until OnBodyCreated sets it.
    /// </summary>
    float m_fAniScale = 0f;


    public override PlayerStyleType StyleType { get { return PlayerStyleType.Guide; } }

    public override PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }

    public static int DefaultBpm
    {
        get { return 120; }
    }

    string Hello
    {
        get { return "Hello"; }
    }

    string Miss
    {
        get { return "Miss"; }
    }

    string DanceStart
    {
        get { return "Start"; }
    }

    public override void OnAwake()
    {
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    void CollectDancePlayMaker()
    {
        PlayMakerFSM[] AllPlayMakers = gameObject.GetComponentsInChildren<PlayMakerFSM>();
        foreach (PlayMakerFSM playMaker in AllPlayMakers)
        {
            // Only state machines whose name contains this marker receive the bonus play and stop
            // events.
            if (playMaker.FsmName.Contains("_JieDuanTeXiao"))
            {
                m_DanceEffectPlayMakerFsm.Add(playMaker);
            }
        }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

        // 80 / 120 gives about 0.667, so guide clips run at two thirds of their normal speed.
        m_fAniScale = 80f / DefaultBpm;
        if (AnimationLoader.GuideAniExist)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StartDance), DanceStart);

            OwnerAni[DanceStart].wrapMode = WrapMode.Loop;
            OwnerAni[DanceStart].speed = m_fAniScale;
            OwnerAni[DanceStart].layer = 2;
            // Weight 0 keeps the start clip silent until CrossFade fades it in.
            OwnerAni[DanceStart].weight = 0;

            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloBoy), Hello);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.MissBoy), Miss);
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloGirl), Hello);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.MissGirl), Miss);
            }

            OwnerAni[Hello].wrapMode = WrapMode.Once;
            // Layer 3 sits above the start-dance layer, so a one-shot greeting or miss overrides
            // it while it plays.
            OwnerAni[Hello].layer = 3;
            OwnerAni[Hello].weight = 1;

            OwnerAni[Miss].wrapMode = WrapMode.Once;
            OwnerAni[Miss].layer = 3;
            OwnerAni[Miss].weight = 1;

            OwnerAni.CrossFade(DanceStart);
            if (!OwnerPlayer.IsMainRole)
            {
                // Only non-main roles greet, and the greeting waits until the start-dance
                // crossfade is queued.
                OwnerAni.CrossFadeQueued(Hello);
            }
        }

        // 挂接默认的教舞台特效
        OwnerPlayer.AttachDefaultEffectForStage();
        CollectDancePlayMaker();
    }

    void OnBonusEffect(ContinuousBeatBonus beatBonus)
    {
        if (beatBonus >= ContinuousBeatBonus.Lv1)
        {
            foreach (PlayMakerFSM playMaker in m_DanceEffectPlayMakerFsm)
            {
                // For example, Lv1 sends PlayEffect_Lv1 to every collected state machine.
                playMaker.SendEvent("PlayEffect_" + beatBonus.ToString());
            }
        }
        else
        {
            // StopEffect goes out only when the level drops from an active one, so repeated low
            // levels send nothing.
            if (m_CurrentEffectLv != ContinuousBeatBonus.None)
            {
                foreach (PlayMakerFSM playMaker in m_DanceEffectPlayMakerFsm)
                {
                    playMaker.SendEvent("StopEffect");
                }
            }
        }

        m_CurrentEffectLv = beatBonus;
    }
    
    void OnPlayerMiss()
    {
        OwnerAni.CrossFade(Miss);
    }

    void OnShowDance(GameObject go)
    {
        CAniEventNoticer aniNotice = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
        // The noticer is added on demand so the finish event below has a receiver on the body.
        if (null == aniNotice)
        {
            aniNotice = OwnerPlayer.RoleBody.AddComponent<CAniEventNoticer>();
        }
 
        if (null != AnimationLoader.DanceAniSequence)
        {
            // The loop ends at Count-2, so index Count-2 is the last clip queued and carries the
            // finish event.
            for (int i = 0; i < AnimationLoader.DanceAniSequence.Count-1; i++)
            {
                string AniName = AnimationLoader.DanceAniSequence[i];

                // Names without a state entry are skipped and never queued or recorded.
                if (!AnimationLoader.s_AniStates.ContainsKey(AniName))
                {
                    continue;
                }
                AniState aniState = AnimationLoader.s_AniStates[AniName];
                // A state speed of 1.5 becomes 1.5 × 0.667 ≈ 1.0.
                float fSpeed = aniState.Speed * m_fAniScale;
                string strMotion = aniState.Motion;
                AnimationClip clip = AnimationLoader.GetAnimationClip(strMotion);
                OwnerAni.AddClip(clip, AniName);

                if (i == (AnimationLoader.DanceAniSequence.Count - 2))
                {
                    if (aniNotice.Bind(OwnerAni, go))
                    {
                        AnimationEvent animEvent = new AnimationEvent();
                        // The event fires 0.1 s before the clip ends, so the finish callback runs
                        // while the last clip is still playing.
                        animEvent.time = clip.length - 0.1f;

                        if (OwnerPlayer.IsMainRole)
                        {
                            animEvent.functionName = "PlayerFinishShowDance";
                        }
                        else
                        {
                            animEvent.functionName = "NpcFinishShowDance";
                        }


                        // The event is registered under the motion name, not the sequence name the
                        // clip was added with.
                        aniNotice.AddAniEvent(strMotion, animEvent);
                    }
                }
                OwnerAni[AniName].speed = fSpeed;
                OwnerAni[AniName].wrapMode = WrapMode.Once;
                OwnerAni[AniName].weight = 1;
                // Layer 4 puts the dance above the greeting and start layers.
                OwnerAni[AniName].layer = 4;
                OwnerAni.CrossFadeQueued(AniName);

                // Recorded so BeRemoved can destroy these clips later.
                m_AniStateList.Add(aniState);
            }
        }
    }

    public override void BeRemoved()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, DanceStart);
            DestroyClip(OwnerAni, Hello);
            DestroyClip(OwnerAni, Miss);
            foreach (AniState aniState in m_AniStateList)
            {
                string AniName = aniState.Name;
                DestroyClip(OwnerAni, AniName);
            }

            // The stage effect is detached only when an animation component exists, matching the
            // clip cleanup above.
            OwnerPlayer.DettachDefaultEffectForStage();
        }
    }

}
