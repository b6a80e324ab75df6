/*
 * Provides the scene root that other scenes reach through the static Current, which Awake sets and
 * OnDestroy clears only for the same instance. Awake fills every reference left empty in the
 * inspector with blank objects placed under the root, so callers always find a camera, stand
 * points and FSMs. It also indexes the scene items and event items found under the root by their
 * numbers. The camera calls only pass settings to that camera, and EmptyScene toggles the
 * decoration. Subclasses override Awake and call the base first, so these fallbacks exist before
 * they add their own.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The controller on the root of the loaded scene: its camera, stand points, effects and devices.
/// The feature scenes (WorldScene, RoomScene, StageScene...) are added beside it and reach it
/// through Current.
/// </summary>
public class CSceneBehaviour : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awakened scene; it stays null until an instance wakes and returns to
    /// null when that instance is destroyed.
    /// </summary>
    private static CSceneBehaviour s_Current = null;

    [SerializeField] private CSceneCamera m_CameraControl = null;
    [SerializeField] private StandPlayerPosition[] m_StandPlayerPosition = null;
    [SerializeField] private PlayMakerFSM m_WorldSceneFSM = null;
    [SerializeField] private PlayMakerFSM[] m_DanceEffect = null;
    // The scene decoration, hidden in the empty-scene setting.
    [SerializeField] private GameObject m_SceneObjects = null;

    /// <summary>
    /// Filled once in Awake and never rebuilt, so items added later are not found; on a duplicate
    /// ItemIndex or EventID the last component found wins, because the indexer overwrites.
    /// </summary>
    private Dictionary<int, SceneItem> m_SceneItemMap = new Dictionary<int, SceneItem>();
    private Dictionary<int, SceneEventItem> m_SceneEventItemMap = new Dictionary<int, SceneEventItem>();

    // How many stand point groups and points a scene without its own has.
    private const int c_StandGroupCount = 2;
    private const int c_StandPointCount = 12;

    public static CSceneBehaviour Current
    {
        get { return s_Current; }
    }

    public CSceneCamera CameraControl
    {
        get { return m_CameraControl; }
    }

    public StandPlayerPosition[] StandPlayerPosition
    {
        get { return m_StandPlayerPosition; }
    }

    public PlayMakerFSM WorldSceneFSM
    {
        get { return m_WorldSceneFSM; }
    }

    public PlayMakerFSM[] DanceEffect
    {
        get { return m_DanceEffect; }
    }

    protected virtual void Awake()
    {
        // Assigned before the fallbacks, so Current already points here while they are built.
        s_Current = this;

        if (m_CameraControl == null)
        {
            // Created at the world origin, because setting transform.parent keeps the world
            // position.
            GameObject cameraObj = new GameObject("SceneCamera");
            cameraObj.transform.parent = transform;
            m_CameraControl = cameraObj.AddComponent<CSceneCamera>();
        }

        // The fallback builds 2 groups of 12 empty points, 24 transforms in all, named
        // StandGroup0/StandPoint0 through StandGroup1/StandPoint11; an empty array is treated like
        // a missing one.
        if (m_StandPlayerPosition == null || m_StandPlayerPosition.Length == 0)
        {
            m_StandPlayerPosition = new StandPlayerPosition[c_StandGroupCount];
            for (int i = 0; i < c_StandGroupCount; ++i)
            {
                GameObject groupObj = new GameObject("StandGroup" + i);
                groupObj.transform.parent = transform;
                m_StandPlayerPosition[i] = new StandPlayerPosition();
                m_StandPlayerPosition[i].m_PlayerPosition = new Transform[c_StandPointCount];
                for (int j = 0; j < c_StandPointCount; ++j)
                {
                    GameObject pointObj = new GameObject("StandPoint" + j);
                    pointObj.transform.parent = groupObj.transform;
                    m_StandPlayerPosition[i].m_PlayerPosition[j] = pointObj.transform;
                }
            }
        }

        if (m_WorldSceneFSM == null)
        {
            m_WorldSceneFSM = BlankPoint("WorldSceneFSM").gameObject.AddComponent<PlayMakerFSM>();
        }

        // An empty effect array is replaced by a single blank FSM, so DanceEffect always has at
        // least one entry.
        if (m_DanceEffect == null || m_DanceEffect.Length == 0)
        {
            m_DanceEffect = new PlayMakerFSM[] { BlankPoint("DanceEffect").gameObject.AddComponent<PlayMakerFSM>() };
        }

        // Without includeInactive, GetComponentsInChildren returns components on the root and on
        // active children only.
        foreach (SceneItem item in GetComponentsInChildren<SceneItem>())
        {
            m_SceneItemMap[item.ItemIndex] = item;
        }
        foreach (SceneEventItem eventItem in GetComponentsInChildren<SceneEventItem>())
        {
            m_SceneEventItemMap[eventItem.EventID] = eventItem;
        }
    }

    protected virtual void OnDestroy()
    {
        // A newer scene may already have replaced Current; only the instance still registered
        // clears it.
        if (s_Current == this)
        {
            s_Current = null;
        }
    }

    /// <summary>
    /// Blank stand points for a scene that brings none of its own.
    /// </summary>
    protected Transform[] BlankPoints(string pointName, int nCount)
    {
        // For example, BlankPoints("Point", 3) returns transforms named Point0, Point1 and Point2,
        // all parented to the root.
        Transform[] points = new Transform[nCount];
        for (int i = 0; i < nCount; ++i)
        {
            GameObject pointObj = new GameObject(pointName + i);
            pointObj.transform.parent = transform;
            points[i] = pointObj.transform;
        }
        return points;
    }

    protected Transform BlankPoint(string pointName)
    {
        GameObject pointObj = new GameObject(pointName);
        pointObj.transform.parent = transform;
        return pointObj.transform;
    }

    public SceneItem GetSceneObjByIndex(int nIndex)
    {
        // Returns null when no item has that index.
        SceneItem item = null;
        m_SceneItemMap.TryGetValue(nIndex, out item);
        return item;
    }

    public Dictionary<int, SceneItem> GetSceneItemMap()
    {
        // Returns the live map itself, so changes a caller makes also affect GetSceneObjByIndex.
        return m_SceneItemMap;
    }

    public SceneEventItem GetSceneEventItemByID(int nEventID)
    {
        SceneEventItem item = null;
        // Returns null when no event item has that ID.
        m_SceneEventItemMap.TryGetValue(nEventID, out item);
        return item;
    }

    /// <summary>
    /// A fixed camera stays put instead of following the dance.
    /// </summary>
    public void CameraFixed(bool bFixed)
    {
        // The camera is never null here once Awake has run, because Awake creates one if none was
        // assigned.
        m_CameraControl.Fixed = bFixed;
    }

    public void CameraInFocus(Transform target)
    {
        m_CameraControl.FocusTarget = target;
    }

    public void CameraNoFocus()
    {
        m_CameraControl.FocusTarget = null;
    }

    /// <summary>
    /// The empty scene hides the decoration and leaves the dancers.
    /// </summary>
    public void EmptyScene(bool bEmpty)
    {
        // The decoration has no fallback, so when none is assigned this call does nothing.
        if (m_SceneObjects != null)
        {
            m_SceneObjects.SetActive(!bEmpty);
        }
    }
}
