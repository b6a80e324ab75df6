/*
 * Holds one round's list of ball types and a flag that starts out true.
 */
using System.Collections.Generic;

public class TaiguRoundInfo
{
    public List<TaiguBallType> BallList = new List<TaiguBallType>();
    
    public bool m_bAllEmpty = true;
}
