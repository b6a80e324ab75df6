using System.Collections.Generic;

/// <summary>
/// The note slots of one rhythm round, in order; m_bAllEmpty holds while no slot is a ball.
/// </summary>
public class CRhythmRoundInfo
{
    public List<RhythmBallType> BallList = new List<RhythmBallType>();
    public bool m_bAllEmpty = true;
}
