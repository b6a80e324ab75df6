/*
 * Holds layout constants for chat rendering and measures space-filled strings with the shared UI
 * font. The width properties compute their value from GlobalValue.s_UIFont on first use and then
 * cache it, so later font changes are not picked up.
 */
using UnityEngine;

public class ChatParam
{
    public const int BigScreenWidth = 650;
    public const int SmallScreenWidth = 320;
    public const int FontScale = 24;
    public const int FontScaleSmall = 18;
    public const int MaxLine = 20;

    public const char MotionSymbol = '#';
    public static Vector2 SmallHornScale = new Vector2(15, 17);
    public const float SmallStartPosY = 0;
    public const float SmallSpacing = 3;

    public static Vector3 BigHornScale = new Vector3(26, 22);
    public const float HornStartPosY = 0;
    public const float HornSpacing = 8;

    public const float BigStartPosY = 0;
    public const float BigSpacing = 3;

    public const char VIPSymbol = '&';
    /// <summary>
    /// Offset added to the VIP level when ChatData embeds the level between two VIPSymbol
    /// characters.
    /// </summary>
    public const ushort VIPLevel_MASK = 12345;
    public const float VIPICon_Height = 28;
    public const float VIPICon_Width = 68;
    public const string FillOneChar = " ";

    public const char VoiceSymbol = '@';
    public const float VoiceIcon_Width = 45;
    public const float VoiceIcon_Height = 26;
    public const string VoiceSecondSymbol = "''";
    public const float VoiceSpriteScaleFactor = 2;//为矫正声音控件的大小而做的缩放影响因子

    private static bool mMotionStrInit = false;
    private static string mMotionStr = string.Empty;
    public static string MotionStr
    {
        get
        {
            if (mMotionStrInit)
            {
                return mMotionStr;
            }

            // Without a font, two spaces are returned and nothing is cached, so the string is
            // built on a later call once the font exists.
            if (GlobalValue.s_UIFont == null)
            {
                return FillOneChar + FillOneChar;
            }

            float width = 0.0f;
            float oneWidth = GlobalValue.s_UIFont.CalculatePrintedSize(FillOneChar, true, UIFont.SymbolStyle.Uncolored).x;
            // Appends spaces until their summed printed width reaches 1.0, always adding at least
            // one; for example, a space width of 0.25 gives four spaces.
            do
            {
                width += oneWidth;
                mMotionStr += FillOneChar;
            } while (width < 1.0f);

            mMotionStrInit = true;

            return mMotionStr;
        }
    }

    private static float mMotionStrWidth = 0;
    public static float MotionStrWidth
    {
        get
        {
            // Zero doubles as the not-yet-measured marker. This getter reads s_UIFont without a
            // null check, so the font must be loaded first.
            if (mMotionStrWidth == 0)
            {
                mMotionStrWidth = GlobalValue.s_UIFont.CalculatePrintedSize(MotionStr, true, UIFont.SymbolStyle.Uncolored).x;
            }
            return mMotionStrWidth;
        }
    }

    private static bool m_bCalcOneChar = false;
    /// <summary>
    /// 0.25 is the fallback until the font exists, and the measurement is retried on every call
    /// until then.
    /// </summary>
    private static float m_fWidthOneChar = 0.25f;
    public static float OneCharWidth
    {
        get
        {
            if (m_bCalcOneChar)
            {
                return m_fWidthOneChar;
            }

            if (GlobalValue.s_UIFont != null)
            {
                m_fWidthOneChar = GlobalValue.s_UIFont.CalculatePrintedSize(FillOneChar, true, UIFont.SymbolStyle.Uncolored).x;
                m_bCalcOneChar = true;
            }

            return m_fWidthOneChar;
        }
    }

    public static void CalcNeedFillString(float fWidth, ref string strNeedFill, ref float fFillWidth)
    {
        strNeedFill = string.Empty;
        fFillWidth = 0;
        // The pixel width is scaled down by FontScale, and spaces are added until the fill width
        // reaches that value. For example, 48 pixels gives 2.0, which needs eight spaces at 0.25
        // each.
        float cind = fWidth / FontScale;
        while (fFillWidth < cind)
        {
            strNeedFill = strNeedFill + FillOneChar;
            fFillWidth = fFillWidth + OneCharWidth;
        }
    }
}
