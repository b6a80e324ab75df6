/*
 * Static extra-experience open flag; ClearExtraExpCache resets it to false.
 */
using UnityEngine;

public class ExtraExpData
{
    public static bool m_ExtraExpOpen = false;

    public static void ClearExtraExpCache()
    {
        m_ExtraExpOpen = false;
    }
}
