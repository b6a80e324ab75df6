/*
 * Plays reward animations through two PlayMaker state machines and calls the stored callback from
 * OnFinishAnimation. PlayLanternAnimation hides the block sprite and sends the lantern event.
 * PlayBoxAnimation first fills the reward icons, then enables the block sprite, writes the box id
 * into the FSM variable "giftboxtype" and sends the open event. Only the latest callback passed in
 * is kept.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class RewardUI_AnimationControl : MonoBehaviour
{
    [SerializeField]
    private UISprite m_BlockSprite;
    [SerializeField]
    private PlayMakerFSM m_LanternGodFsm;
    [SerializeField]
    private PlayMakerFSM m_OpenBoxFsm;
    [SerializeField]
    private GlobUI_GoodsItem[] m_RewardIcons;

    public delegate void OnFinished();

    public OnFinished onFinished;

    public void PlayLanternAnimation(OnFinished finish)
    {
        onFinished = finish;
        
        m_BlockSprite.enabled = false;
        m_LanternGodFsm.SendEvent("ShowLanternGod");
    }

    public IEnumerator PlayBoxAnimation(List<RewardItemElem> rewardList, int boxId, OnFinished finish)
    {
        IEnumerator itor = InitRewardIcons(rewardList);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The callback is stored only after the icons finish loading, so a finish event before
        // then would still call the previous callback.
        onFinished = finish;

        m_BlockSprite.enabled = true;

        HutongGames.PlayMaker.FsmInt boxType = m_OpenBoxFsm.FsmVariables.GetFsmInt("giftboxtype");
        boxType.Value = boxId;
        m_OpenBoxFsm.SendEvent("gift_box_test");
    }

    private IEnumerator InitRewardIcons(List<RewardItemElem> rewardList)
    {
        IEnumerator itor = null;
        foreach (GlobUI_GoodsItem item in m_RewardIcons)
        {
            item.gameObject.SetActive(false);
        }

        // Shows at most as many rewards as there are icons. For example, five rewards and three
        // icons show the first three, and extra icons stay hidden.
        for (int i = 0; i < rewardList.Count && i < m_RewardIcons.Length; ++i)
        {
            m_RewardIcons[i].gameObject.SetActive(true);
            itor = m_RewardIcons[i].InitGlobItem(rewardList[i].m_nItemID);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    void OnFinishAnimation()
    {
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
