using System.Collections.Generic;

/// <summary>
/// One event of a match timeline: at m_Time (seconds of song time) the match sends
/// m_functionName to its objects with this element, whose parameters are read back by index in
/// the order they were pushed.
/// </summary>
public class TimeLineElement
{
    public string m_functionName = string.Empty;
    public float m_Time;

    private List<object> m_Params = new List<object>();

    public void pushParam(object param)
    {
        m_Params.Add(param);
    }

    public object GetParamByIndex(int index)
    {
        return m_Params[index];
    }
}
