/// <summary>
/// Client tuning read once from config/SystemSetting.ini; a missing file or key gives the default
/// written at each getter.
/// </summary>
public class SystemSetting
{
    private static XQIni s_SystemData = null;

    private static XQIni SystemData
    {
        get
        {
            if (s_SystemData == null)
            {
                s_SystemData = new XQIni();
                s_SystemData.LoadIni(GlobalValue.s_ConfDir + "SystemSetting.ini", false, true);
            }
            return s_SystemData;
        }
    }

    public static bool IsShowFrame()
    {
        return SystemData.GetInt("Debug", "ShowFrame", 0) != 0;
    }

    public static bool IsLogFile()
    {
        return SystemData.GetInt("Debug", "LogFile", 0) != 0;
    }

    /// <summary>
    /// Empty rhythm rounds in a row after which the match UI hides and the timeline re-adjusts.
    /// </summary>
    public static int AdjustRound
    {
        get { return SystemData.GetInt("Rhythm", "AdjustRound", 2); }
    }

    /// <summary>
    /// The osu ring starts at this multiple of its final scale.
    /// </summary>
    public static float Model3MaxRingSize()
    {
        return SystemData.GetFloat("Osu", "MaxRingSize", 3.0f);
    }

    /// <summary>
    /// Seconds added to the osu ring time before a hit counts as perfect.
    /// </summary>
    public static float Model3PerfectOffset()
    {
        return SystemData.GetFloat("Osu", "PerfectOffset", 0.0f);
    }

    /// <summary>
    /// The cloth effect level of a display choice ("highDisplay", "middleDisplay", "lowDisplay"),
    /// or -1 when that choice is not offered.
    /// </summary>
    public static int GetClothEffectLevel(string strKey)
    {
        return SystemData.GetInt("ClothEffect", strKey, -1);
    }

    /// <summary>
    /// The mall goods type shown first in the buy-coat guide step; 0 for none.
    /// </summary>
    public static int GetProcGuideGood(bool bIsBoy)
    {
        return SystemData.GetInt("ProcGuide", bIsBoy ? "BoyGood" : "GirlGood", 0);
    }
}
