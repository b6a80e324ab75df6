using System;
using UnityEngine;

/// <summary>
/// A group of stand points of a scene, set on the scene's CSceneBehaviour.
/// </summary>
[Serializable]
public class StandPlayerPosition
{
    public Transform[] m_PlayerPosition = new Transform[0];
}
