/*
 * Animates the highlight around the draw wheel's slots and reports back when it stops.
 * StartLuckDraw arms a mode and stores the callback, and Update drives that mode each frame
 * according to m_DrawType. A single draw moves a float position through m_DrawIndex, the slots it
 * can land on, for several laps and slows near the target. A ten-draw flashes alternate slots for
 * six seconds. Either mode calls onFinished with onFinishedParam once and sets m_DrawType back to
 * None.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LuckDrawUI_Spring : MonoBehaviour
{
	public delegate void OnFinished(object param);

	[SerializeField]
	LuckDrawUI_Item[] m_ItemGroup;//实际对应10个奖品item

	public OnFinished onFinished;
	public object onFinishedParam;

	bool m_StartSpring = false;
	/// <summary>
	/// Steps per second for a single draw; it restarts at 10 and drops by 1 for each new slot
	/// reached near the end, but not below 1.
	/// </summary>
	float m_Strength = 10.0f;
	/// <summary>
	/// Maps a step position, taken modulo its count, to a slot index in m_ItemGroup.
	/// </summary>
	List<int> m_DrawIndex = new List<int>();

	bool m_Free;
	/// <summary>
	/// The float step position; its integer part is the current step and it grows without wrapping
	/// until it reaches m_Target.
	/// </summary>
	float m_After = 0.0f;
    int m_Target = 0;//目标位置
    int m_RowCount = 0;//转几圈
    LuckDrawType m_DrawType;

    int mTenthShowValue = 0;
    float mTenthDrawInterval = 0;
    float mTenthDrawDeltaTime = 0;
    float mTenthDrawAngle = 0;
    float mTenthDrawTimeInterval = 0;

	/// <summary>
	/// Clears every slot's highlight, then highlights slot 0.
	/// </summary>
	void InitState()
	{
        for (int i = 0; i < m_ItemGroup.Length; i++)
            m_ItemGroup[i].LuckDrawCheckBox.gameObject.SendMessage("TweenCheckSprite", 0.0f);
        m_ItemGroup[0].LuckDrawCheckBox.gameObject.SendMessage("TweenCheckSprite", 1.0f);
    }

	/// <summary>
	/// Fills the first min(m_ItemGroup.Length, list count) slots in order. The first iteration that
	/// finds no free chance checks slot 0. With a free chance, the first slot whose charge type is
	/// 0 is checked instead.
	/// </summary>
	public IEnumerator SetLuckDrawItem()
	{
        bool init = true;
		for (int i = 0; i < m_ItemGroup.Length && i < LuckDrawData.m_LuckDrawItemList.Count; ++i)
        {
            IEnumerator itor = m_ItemGroup[i].SetLuckDrawItem(LuckDrawData.m_LuckDrawItemList[i]);

			while (itor.MoveNext())
			{
				yield return null;
			}

            if (init)
            {
                if (LuckDrawData.m_FreeChance > 0)
                {
                    if (m_ItemGroup[i].ChargeType == 0)
                    {
                        init = false;
                        m_ItemGroup[i].LuckDrawCheckBox.CheckedInstantly = true;
                    }
                }
                else
                {
                    init = false;
                    m_ItemGroup[0].LuckDrawCheckBox.CheckedInstantly = true;
                }
            }
        }
	}

	/// <summary>
	/// start is used directly as the initial step position. The target slot's position within
	/// m_DrawIndex becomes Index, which stays 0 if target is not in the list.
	/// </summary>
	public void StartLuckDraw(int start, int target, bool isFree, OnFinished finish, object finishParam)
	{
		m_StartSpring = true;
		m_Strength = 10.0f;
		m_Free = isFree;
		m_DrawType = LuckDrawType.Once;
		m_DrawIndex.Clear();
        int Index = 0;//目标索引
		if (m_Free)
		{
			for (int i = 0; i < m_ItemGroup.Length; i++)
			{
				if (m_ItemGroup[i].ChargeType == 0)
				{
					m_DrawIndex.Add(i);
					if (i == target)
                    {
                        Index = m_DrawIndex.Count - 1;
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < m_ItemGroup.Length; i++)
			{
				m_DrawIndex.Add(i);
				if (i == target)
				{
					Index = i;
				}
			}
		}
		// Worked example: for a paid draw with 10 slots and target 4, the count is 35/10 = 3 laps,
		// so m_Target is 4 + 30 = 34. For a free draw over 3 slots with target in third place, the
		// count is 35/3 = 11 laps, so m_Target is 2 + 33 = 35.
		m_RowCount = (35 / m_DrawIndex.Count);//要跑几圈
		m_Target = Index + (m_DrawIndex.Count * m_RowCount);
		m_After = (float)start;
		onFinished = finish;
		onFinishedParam = finishParam;
	}

	/// <summary>
	/// Ten-draw mode uses only the callback. The single-draw fields, including m_Strength and
	/// m_DrawIndex, are left as they are.
	/// </summary>
	public void StartLuckDraw(OnFinished finish, object finishParam, LuckDrawType drawType)
	{
		m_StartSpring = true;
		onFinished = finish;
		onFinishedParam = finishParam;
        m_DrawType = drawType;
    }
    
	public void UnLockItem()
	{
		for (int i = 0; i < m_ItemGroup.Length; i++)
		{
			m_ItemGroup[i].SetLock(false);
		}
	}
    void Update()
    {
        if (m_DrawType == LuckDrawType.Tenth)
        {
            if (m_StartSpring)
            {
                mTenthDrawDeltaTime   += Time.deltaTime;
                mTenthDrawTimeInterval += Time.deltaTime;
                // The angle rises linearly from 0 to 180 degrees over the six seconds.
                mTenthDrawAngle  = Mathf.Lerp(0, 180, mTenthDrawDeltaTime / 6);
                if (mTenthDrawTimeInterval >= mTenthDrawInterval)
                {
                    for (int i = 0; i < m_ItemGroup.Length; i++)
                    {
                        if (i % 2 == mTenthShowValue)
                            m_ItemGroup[i].LuckDrawCheckBox.gameObject.SendMessage("TweenCheckSprite", 0.0f);
                        else
                            m_ItemGroup[i].LuckDrawCheckBox.gameObject.SendMessage("TweenCheckSprite", 1.0f);
                    }
                    mTenthShowValue = (mTenthShowValue == 0) ? 1 : 0;

                    // The constant converts degrees to radians. The flash interval is 0.6 s at the
                    // start, falls to 0.1 s at 3 s when the sine is 1, and returns to 0.6 s at 6
                    // s. The first flip happens on the first frame, because the interval starts at
                    // 0.
                    mTenthDrawInterval = 0.6f - 0.5f * Mathf.Sin(0.017453292f * mTenthDrawAngle);
                    mTenthDrawTimeInterval = 0;
                }
                if (onFinished != null && mTenthDrawDeltaTime > 6)
                {
                    onFinished(onFinishedParam);
                    // InitState runs after the callback, so the wheel shows slot 0 highlighted
                    // again once the rewards are handed over.
                    InitState();
                    m_StartSpring = false;
                    m_DrawType = LuckDrawType.None;
                    mTenthShowValue = 0;
                    mTenthDrawInterval = 0;
                    mTenthDrawDeltaTime = 0;
                    mTenthDrawAngle = 0;
                }
            }
        }
        else if (m_DrawType == LuckDrawType.Once)
        {
            if (m_StartSpring)
            {
                int realAfter = (int)m_After;
                if (realAfter != m_Target)
                {
                    bool b_Finish = false;
                    bool b_Slow = false;
                    float deltaTime = Time.deltaTime;
                    // Worked example: at strength 10 and 60 frames per second, the position
                    // advances by about 0.17 each frame, so a new slot is reached roughly every
                    // sixth frame.
                    m_After += deltaTime * m_Strength;
                    realAfter = (int)m_After;
                    //如果到达目标值，转圈结束
                    if (realAfter >= m_Target)
                    {
                        realAfter = m_Target;
                        m_After = m_Target;
                        m_StartSpring = false;
                        m_DrawType = LuckDrawType.None;
                        b_Finish = true;
                    }
                    //接近目标值时开始减速
                    if (realAfter > (m_Target - 12) && m_Strength > 1.0f)
                    {
                        b_Slow = true;
                    }

                    if (realAfter >= m_DrawIndex.Count)
                    {
                        realAfter = realAfter % m_DrawIndex.Count;
                    }
                    int index = m_DrawIndex[realAfter];
                    // Strength drops only when the position reaches a slot that is not checked
                    // yet. This happens at most once per step rather than once per frame.
                    if (!m_ItemGroup[index].LuckDrawCheckBox.isChecked)
                    {
                        m_ItemGroup[index].LuckDrawCheckBox.CheckedInstantly = true;
                        if (b_Slow)
                        {
                            m_Strength--;
                        }
                    }
                    //如果完成，则执行回调函数
                    if (b_Finish && onFinished != null)
                    {
                        onFinished(onFinishedParam);
                    }
                }
            }
        }
    }
}
