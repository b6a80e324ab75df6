/*
 * Valid ball types are the enum values 1 to 8, which matches Count.
 */
using UnityEngine;

public class CRhythmBallType
{
    static public uint Count
    {
        get { return 8; }
    }

    static public bool IsValid(RhythmBallType nBallType)
    {
        return ((int)nBallType > 0 && (int)nBallType < 9);
    }
}
