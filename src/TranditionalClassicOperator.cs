using System.Collections.Generic;

/// <summary>
/// The operator of the classic traditional match, on the classic animation and sound. It takes the
/// presses of a round's balls in the order they were added, a double ball's two in a row; a ball
/// pressed out of turn ends the round as a Miss. A ball's first press accomplishes the line that
/// leads to it. Finish ends every element with the round's rank.
/// </summary>
public class TranditionalClassicOperator : TranditionalOperator
{
    private List<TranditionalElement> m_Elements = new List<TranditionalElement>();
    private List<TranditionalElement> m_Steps = new List<TranditionalElement>();

    /// <summary>
    /// Every press of the round has been taken.
    /// </summary>
    public bool IsEntered
    {
        get { return OpStep == m_Steps.Count; }
    }

    protected virtual CTranditionalAnimation Animation
    {
        get { return Ani; }
    }

    protected virtual void PlayHit()
    {
        Sound.OnBallHit();
    }

    /// <summary>
    /// The element takes nPress presses, after those of the elements added before it.
    /// </summary>
    public void AddElement(TranditionalElement e, int nPress)
    {
        m_Elements.Add(e);
        for (int i = 0; i < nPress; i++)
        {
            m_Steps.Add(e);
        }
    }

    public override void Prepare()
    {
        OpStep = 0;
        foreach (TranditionalElement e in m_Elements)
        {
            e.Begin();
        }
    }

    public override void Enable()
    {
        foreach (TranditionalElement e in m_Elements)
        {
            e.Enable();
        }
    }

    public override void Finish(BeatResultRank rank)
    {
        foreach (TranditionalElement e in m_Elements)
        {
            e.End(rank);
        }
        m_Elements.Clear();
        m_Steps.Clear();
    }

    public override void OnElementPress(TranditionalElement e, bool bPress)
    {
        if (!bPress)
        {
            return;
        }
        if (IsEntered || m_Steps[OpStep] != e)
        {
            Animation.OnWrongNote();
            return;
        }
        if (m_Steps.IndexOf(e) == OpStep)
        {
            foreach (TranditionalElement line in m_Elements)
            {
                if (line.Type == TranditionalElement.ElemType.Line && line.ElementIndex == e.ElementIndex)
                {
                    ((TranditionalLine)line).Accomplish();
                }
            }
        }
        OpStep++;
        PlayHit();
    }
}
