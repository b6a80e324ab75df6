using System;
using System.Globalization;
using System.Text;

/// <summary>
/// The stage of a match as the server sends it: UTF-8 text, one item a line, a key followed by
/// its values split by blanks. The common items are RoundTime (seconds a round lasts), Offset
/// (song time of the first round), DanceTime (song time the dancers start), MatchTime (song time
/// the match ends) and KSpeed (note speed factor); each mode reads its own items.
/// </summary>
public abstract class CMatchStageInfo
{
    public float mOffset;
    public float mDanceTime;
    public float mMatchTime;
    public float mKSpeed = 1f;

    private float m_fRoundTime;

    public float RoundTime
    {
        get { return m_fRoundTime; }
    }

    public void Load(byte[] stageData)
    {
        string[] lines = Encoding.UTF8.GetString(stageData).Split('\n');
        foreach (string line in lines)
        {
            string[] values = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length > 0)
            {
                ReadItem(values);
            }
        }
    }

    protected virtual void ReadItem(string[] values)
    {
        switch (values[0])
        {
            case "RoundTime":
                m_fRoundTime = ToFloat(values[1]);
                break;
            case "Offset":
                mOffset = ToFloat(values[1]);
                break;
            case "DanceTime":
                mDanceTime = ToFloat(values[1]);
                break;
            case "MatchTime":
                mMatchTime = ToFloat(values[1]);
                break;
            case "KSpeed":
                mKSpeed = ToFloat(values[1]);
                break;
        }
    }

    protected static float ToFloat(string value)
    {
        return float.Parse(value, CultureInfo.InvariantCulture);
    }

    protected static int ToInt(string value)
    {
        return int.Parse(value, CultureInfo.InvariantCulture);
    }
}
