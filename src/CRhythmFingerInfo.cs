/*
 * Tracks one touching finger and its click effects. The constructor asks the RhythmAnimation for
 * one effect object for each RhythmClickEffect value, starting at Circle, below ClickEffectCount.
 * OnPress records the finger id, match time and screen position and shows Begin. OnDrag moves the
 * position and shows Trail. OnUpdate shows Circle once the press has lasted CircleAnimTime.
 * OnRelease and ClearData reset the state and hide every effect. Positions are converted to UI
 * space before an effect is placed.
 */
using UnityEngine;

public class CRhythmFingerInfo
{
    private const int ClickEffectCount = 3;
    private const float CircleAnimTime = 0.5f;

    /// <summary>
    /// -1 means no finger; IsTouching relies on this.
    /// </summary>
    public int m_nTouchID = -1;
    public float m_fPressTime;
    public Vector3 m_posTouch;
    private RhythmAnimation m_Animation;
    private GameObject[] m_arrClickEffect = new GameObject[ClickEffectCount];

    public CRhythmFingerInfo(RhythmAnimation ani)
    {
        m_Animation = ani;
        InitData();
    }
    /*是否在触碰*/
    public bool IsTouching()
    {
        return m_nTouchID >= 0;
    }

    private void InitData()
    {
        // Each enum value, cast to int, is used as the array index, so the loop fills indices from
        // Circle's value up to 2.
        for (RhythmClickEffect effect = RhythmClickEffect.Circle; (int)effect < ClickEffectCount; effect++)
        {
            m_arrClickEffect[(int)effect] = m_Animation.CreateClickEffect(effect);
        }
    }

    public void ClearData()
    {
        m_nTouchID = -1;
        m_fPressTime = 0;
        m_posTouch = Vector3.zero;

        //隐藏点击特效动画
        HideClickEffectAll();
    }

    public void OnUpdate()
    {
        if (IsTouching())
        {
            float fPressInterval = (m_Animation.Match.CurrentTime - m_fPressTime);
            // This is checked on every update, so once a press has lasted 0.5 s, Circle is
            // repositioned and reactivated on every call while the finger is held.
            if (fPressInterval >= CircleAnimTime)
            {
                PlayClickEffect(RhythmClickEffect.Circle, m_posTouch);
            }
        }
    }

    public void OnPress(int nTouchIndex)
    {
        // nTouchIndex is an index into the current Input touches, not a finger id.
        Touch touch = Input.GetTouch(nTouchIndex);

        m_nTouchID = touch.fingerId;
        m_fPressTime = m_Animation.Match.CurrentTime;
        m_posTouch.x = touch.position.x;
        m_posTouch.y = touch.position.y;
        m_posTouch.z = 0;

        //影藏光圈特效
        HideClickEffect(RhythmClickEffect.Begin);
        //!显示开始动画
        PlayClickEffect(RhythmClickEffect.Begin, m_posTouch);
    }

    public void OnRelease(int nTouchIndex)
    {
        ClearData();
    }

    public void OnDrag(int nTouchIndex)
    {
        Touch touch = Input.GetTouch(nTouchIndex);

        // Dragging does not reset m_fPressTime, so after 0.5 s of holding, OnUpdate shows Circle
        // again at the new position.
        HideClickEffect(RhythmClickEffect.Circle);

        m_posTouch.x = touch.position.x;
        m_posTouch.y = touch.position.y;
        m_posTouch.z = 0;

        PlayClickEffect(RhythmClickEffect.Trail, m_posTouch);
    }

    private void PlayClickEffect(RhythmClickEffect effect, Vector3 pos)
    {
        // Values outside the array range are logged and not indexed.
        if (effect >= RhythmClickEffect.Circle && (int)effect < ClickEffectCount)
        {
            pos = m_Animation.ConvertOperatorToUI(pos);
            m_arrClickEffect[(int)effect].transform.position = pos;
            m_arrClickEffect[(int)effect].SetActive(true);
        }
        else
        {
            Debug.LogError("PlayClickEffect error: Invalid type of click effect. " + effect.ToString());
        }
    }

    private void HideClickEffect(RhythmClickEffect effect)
    {
        if (effect >= RhythmClickEffect.Circle && (int)effect < ClickEffectCount)
        {
            m_arrClickEffect[(int)effect].SetActive(false);
        }
        else
        {
            Debug.LogError("PlayClickEffect error: Invalid type of click effect. " + effect.ToString());
        }
    }

    private void HideClickEffectAll()
    {
        for (RhythmClickEffect effect = RhythmClickEffect.Circle; (int)effect < ClickEffectCount; effect++)
        {
            HideClickEffect(effect);
        }
    }

}
