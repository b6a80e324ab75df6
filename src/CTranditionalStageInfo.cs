using System;
using System.Collections.Generic;
using UnityEngine;

public class CTranditionShowTime
{
    /// <summary>
    /// Both values are round numbers counted from 1.
    /// </summary>
    public int BeginTime;
    public int EndTime;
}

public class TranditionalRoundInfo
{
    /// <summary>
    /// Each entry is one beat made of one or more sub-notes.
    /// </summary>
    public List<TranditionalSubNote[]> BallList = new List<TranditionalSubNote[]>();
}

public class TranditionalSubNote
{
    public bool Double;
    public int[] Position = new int[2];
}
