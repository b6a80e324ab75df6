/*
 * Stages the novice tutorial scene. Awake caches the sibling NoviceTeachSceneBehaviour and
 * CSceneBehaviour, and Start fixes the camera and empties the scene. PlayerEnterScene fills the
 * stand objects one at a time: the teacher in slot 0, a dance partner in each later slot, then the
 * main player. For each, it replaces the stand with a created NovicePlayer and then destroys that
 * temporary player. It then hides the main player's stand, writes the player's sex and localized
 * subtitles into PlayMaker FSMs, and starts the welcome. MainPlayerTryOnCloth applies reward
 * clothes and then fires "finish_cloth" on the control FSM.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoviceTeachScene : MonoBehaviour 
{
    private NoviceTeachSceneBehaviour m_TeachSceneBehaviour;
    private int[] m_DancerStagePos;
    private CSceneBehaviour m_SceneBehaviour;
    private int index_npcStand;
    private PlayMakerFSM[] m_DanceEffects;

    #region initialize
    void Awake()
    {
        m_TeachSceneBehaviour  = gameObject.GetComponent<NoviceTeachSceneBehaviour>();
        m_SceneBehaviour = gameObject.GetComponent<CSceneBehaviour>();
    }

    void Start()
    {
        // These calls rely on Awake having found a CSceneBehaviour on the same object.
        m_SceneBehaviour.CameraFixed(true);

        m_SceneBehaviour.EmptyScene(PlayerSetting.EmptyScene);
    }

    public IEnumerator PlayerEnterScene()
    {
        IEnumerator itor = null;
        #region Exhibition
        // 展示舞蹈老师
        NovicePlayer teacherPlayer = NoviceTeachData.CreateTeacher();
        m_TeachSceneBehaviour.StandNpcPlayer[0].gameObject.SetActive(true);
        itor = NoviceTeachData.ReplacePlayer(teacherPlayer, m_TeachSceneBehaviour.StandNpcPlayer[0].gameObject, PhysicsType.NPCGuide);
        while (itor.MoveNext()) yield return null;
        itor = NoviceTeachData.DestroyPlayer(teacherPlayer);
        while (itor.MoveNext()) yield return null;

        // The loop starts at 1 because slot 0 already holds the teacher.
        for (int i = 1; i < m_TeachSceneBehaviour.StandNpcPlayer.Length; ++i)
        {
            m_TeachSceneBehaviour.StandNpcPlayer[i].gameObject.SetActive(true);
            NovicePlayer parterPlayer = NoviceTeachData.CreateDancePartner();
            itor = NoviceTeachData.ReplacePlayer(parterPlayer, m_TeachSceneBehaviour.StandNpcPlayer[i].gameObject, PhysicsType.NPCDancePartner);
            while (itor.MoveNext()) yield return null;
            itor = NoviceTeachData.DestroyPlayer(parterPlayer);
            while (itor.MoveNext()) yield return null;
        }
        #endregion
         
        // 展示玩家
        m_TeachSceneBehaviour.StandMainPlayer.gameObject.SetActive(true);
        NovicePlayer mainPlayer = null;
        mainPlayer = NoviceTeachData.CreateMainPlayer();
        itor = NoviceTeachData.ReplacePlayer(mainPlayer, m_TeachSceneBehaviour.StandMainPlayer.gameObject, PhysicsType.Player);
        while (itor.MoveNext()) yield return null;
        itor = NoviceTeachData.DestroyPlayer(mainPlayer);
        while (itor.MoveNext()) yield return null;

        // The main player is kept out of view during the tutorial, and OnDestroy sets it back to
        // visible.
        if (NewPlayer.MainPlayer != null)
            NewPlayer.MainPlayer.IsToShow = false;
        // The stand object is hidden again once its replacement has been done.
        m_TeachSceneBehaviour.StandMainPlayer.gameObject.SetActive(false);

        // fsm heat up
        SetSex(m_TeachSceneBehaviour.NoviceTeachCtrlFsm);
        SetNoviceTeachTitles(m_TeachSceneBehaviour.NameFSM);

        // start dance
        m_TeachSceneBehaviour.StartWelcome();
    }

    void MainPlayerTryOnCloth(List<ushort> ids)
    {
        StartCoroutine(TryOnCloth(ids));
    }

    IEnumerator TryOnCloth(List<ushort> ids)
    {
        IEnumerator itor = NoviceTeachData.TryCloth(ids);
        while (itor.MoveNext()) yield return null;

        // The FSM event fires only after every cloth id has been applied.
        m_TeachSceneBehaviour.NoviceTeachCtrlFsm.SendEvent("finish_cloth");
    }

    void OnDestroy()
    {
        if (NewPlayer.MainPlayer != null)
            NewPlayer.MainPlayer.IsToShow = true;
    }
    #endregion

    #region FSM Set
    private void SetSex(PlayMakerFSM fsm)
    {
        // A missing FSM is skipped; otherwise the role's sex goes into the FSM bool "isBoy".
        if (fsm != null)
            fsm.FsmVariables.GetFsmBool("isBoy").Value = NewPlayer.MainPlayer.RoleAttr.IsBoy;
    }

    private void SetNoviceTeachTitles(PlayMakerFSM fsm)
    {
        if (fsm != null)
        {

            // The font is applied to the tutorial UI before the eight FSM text variables are
            // filled with localized tips.
            GlobalFunc.SetFont(m_TeachSceneBehaviour.UIObject.gameObject);
            fsm.FsmVariables.GetFsmString("txt1").Value = SystemTips.GetTipsContent("NoviceTeach_Subtitle_1");
            fsm.FsmVariables.GetFsmString("txt2").Value = SystemTips.GetTipsContent("NoviceTeach_Subtitle_2");
            fsm.FsmVariables.GetFsmString("boy-q1").Value = SystemTips.GetTipsContent("NoviceTeach_StyleBoy_1");
            fsm.FsmVariables.GetFsmString("boy-q2").Value = SystemTips.GetTipsContent("NoviceTeach_StyleBoy_2");
            fsm.FsmVariables.GetFsmString("boy-q3").Value = SystemTips.GetTipsContent("NoviceTeach_StyleBoy_3");
            fsm.FsmVariables.GetFsmString("girl-q1").Value = SystemTips.GetTipsContent("NoviceTeach_StyleGirl_1");
            fsm.FsmVariables.GetFsmString("girl-q2").Value = SystemTips.GetTipsContent("NoviceTeach_StyleGirl_2");
            fsm.FsmVariables.GetFsmString("girl-q3").Value = SystemTips.GetTipsContent("NoviceTeach_StyleGirl_3");
        }
    }
    #endregion
}
