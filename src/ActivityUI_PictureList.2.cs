/*
 * Drives a horizontally paged carousel of hot-activity pictures filled from
 * AllActivityData.m_HotActList. Update turns one page every five seconds while more than one
 * picture exists and no press, pause or move is active. A swipe longer than m_MinDragAmount steps
 * one page without wrapping, and a short tap sends OnClickPicture to the control. Moves run
 * through a SpringPanel whose finish callback, FinishMove, clears m_IsMoving and tells the control
 * which cell is shown. InitPictureList fills the list that paging and taps read.
 */
using UnityEngine;
using System.Collections.Generic;
public class ActivityUI_PictureList : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private ActivityControl m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_PicGrid;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    [SerializeField]
    private float m_MinDragAmount = 50;

    public int m_index = 0;
    private float m_ChangeTime = 0.0f;

    private List<HotActivityInfo> m_HotActivityList = new List<HotActivityInfo>();

    /// <summary>
    /// Direction of the swipe in progress; None means the release will not step a page.
    /// </summary>
    enum MoveDir
    {
        None = 0,
        Next,
        Previous,
    }
    private bool m_StopMove = false;
    private bool m_IsDrag = false;
    private bool m_IsPress = false;
    /// <summary>
    /// Sum of drag delta lengths, compared with m_MinDragAmount on release.
    /// </summary>
    private float m_DragDuration = 0.0f;
    private float m_PressDuration = 0.0f;
    private SpringPanel m_sp;
    private MoveDir m_MoveDir = MoveDir.None;
    private bool m_IsMoving = false;
    #endregion //Variable

    #region Function
    void Start()
    {
        m_PicGrid.InitOffset(m_Shifting);
        m_PicGrid.AttachData(m_Control);
        m_PicGrid.AttachData(this);
    }

    void Update()
    {
        if (m_IsPress)
        {
            m_PressDuration += Time.deltaTime;
        }
        else
        {
            if (m_HotActivityList.Count > 1 && !m_StopMove && !m_IsMoving)
            {
                m_ChangeTime += Time.deltaTime;
                // A page turns once the accumulated time truncates to 5 seconds, and the timer
                // then restarts. After the last picture the index wraps to 0, and MovePicture
                // handles that by rebuilding the grid.
                if (m_ChangeTime != 0 && (int)(m_ChangeTime) == 5)
                {
                    m_ChangeTime = 0;
                    if (m_index < m_HotActivityList.Count - 1)
                    {
                        m_index++;
                    }
                    else
                    {
                        m_index = 0;
                    }
                    MovePicture(m_index);
                }
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        // The first delta of a drag fixes the direction: rightward means Previous and leftward
        // means Next. Dragging the same way a spring move is already going cancels the pending
        // step, so the release adds no second page; otherwise a running spring is paused until
        // release.
        if (!m_IsDrag)
        {
            if (delta.x > 0)
            {
                if (m_IsMoving && m_MoveDir == MoveDir.Previous)
                {
                    m_MoveDir = MoveDir.None;
                    m_DragDuration = 0.0f;
                }
                else
                {
                    m_MoveDir = MoveDir.Previous;
                    if (m_sp != null)
                    {
                        m_sp.enabled = false;
                    }
                }
            }
            else if (delta.x < 0)
            {
                if (m_IsMoving && m_MoveDir == MoveDir.Next)
                {
                    m_MoveDir = MoveDir.None;
                    m_DragDuration = 0.0f;
                }
                else
                {
                    m_MoveDir = MoveDir.Next;
                    if (m_sp != null)
                    {
                        m_sp.enabled = false;
                    }
                }
            }
            else
            {
                m_MoveDir = MoveDir.None;
                m_DragDuration = 0.0f;
            }
        }
        m_IsDrag = true;
        m_DragDuration += delta.magnitude;
        StopMovePic();
    }

    void OnPress(bool pressed)
    {
        m_IsPress = pressed;

        if (!pressed)
        {
            // A release counts as a tap when no drag happened and the press lasted under one
            // second. With no valid picture at m_index, the control gets OnActivateGift instead.
            if (!m_IsDrag && m_PressDuration < 1.0f)
            {
                if (m_HotActivityList.Count > 0 && m_index >= 0 && m_index < m_HotActivityList.Count)
                {
                    m_Control.SendMessage("OnClickPicture", m_HotActivityList[m_index].m_ActivityType, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_Control.SendMessage("OnActivateGift", SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (m_DragDuration > m_MinDragAmount)
            {
                if (m_MoveDir != MoveDir.None)
                {
                    int preIndex = m_index;
                    // Swipes clamp at both ends: Next on the last page or Previous on the first
                    // leaves m_index unchanged, so no move starts.
                    if (m_MoveDir == MoveDir.Next && m_index < m_HotActivityList.Count - 1)
                    {
                        m_index++;
                    }
                    else if (m_MoveDir == MoveDir.Previous && m_index > 0)
                    {
                        m_index--;
                    }

                    if (m_index != preIndex)
                    {
                        MovePicture(m_index);
                    }
                }
            }
            // Resumes a spring that OnDrag paused, so an interrupted move still reaches its target
            // and calls FinishMove.
            if (m_IsMoving && m_sp != null && !m_sp.enabled)
            {
                m_sp.enabled = true;
            }
            m_IsDrag = false;
            m_DragDuration = 0.0f;
            m_PressDuration = 0.0f;
            StartMovePic();
        }
    }

    void FinishMove()
    {
        m_IsMoving = false;
        m_MoveDir = MoveDir.None;
        // The cell the panel stands at is handed on, so the control's index and dots follow it.
        GameObject shown = m_PicGrid.transform.GetChild(Mathf.RoundToInt(-m_DragPanel.transform.localPosition.x / m_PicGrid.CellWidth)).gameObject;
        m_Control.SendMessage("OnActPicMove", shown, SendMessageOptions.DontRequireReceiver);
    }

    public void MovePicture(int index)
    {
        m_IsMoving = true;
        // Going to page 0 other than by a backwards swipe rebuilds the grid and resets the panel,
        // with no spring and no FinishMove; the first cell is handed on at once.
        if (index == 0 && (m_MoveDir != MoveDir.Previous))
        {
            InitPictureList();
            m_Control.SendMessage("OnActPicMove", m_PicGrid.transform.GetChild(0).gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // Panel x is the negative page offset, so with CellWidth 400 and index 2 the panel
            // springs to -800 at strength 10.
            Vector3 vPanelPos = new Vector3(-(m_PicGrid.CellWidth * index), 0, 0);
            m_sp = SpringPanel.Begin(m_DragPanel.gameObject, vPanelPos, 10.0f);
            m_sp.onFinished = FinishMove;
        }
    }

    public void InitPictureList()
    {
        m_PicGrid.ClearData();
        m_PicGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        m_HotActivityList = AllActivityData.m_HotActList;
        foreach (HotActivityInfo info in m_HotActivityList)
        {
            m_PicGrid.AddData(info);
        }
        m_PicGrid.RefreshGrid();
        m_index = 0;
        m_IsMoving = false;
    }
    public void StartMovePic()
    {
        m_StopMove = false;
    }

    public void StopMovePic()
    {
        m_StopMove = true;
        m_ChangeTime = 0.0f;
    }

    /// <summary>
    /// Selects the first picture whose activity type matches and restarts the auto-advance timer.
    /// The panel does not move, and with no match m_index stays as it was.
    /// </summary>
    public void SetIndexByType(byte type)
    {
        for (int i = 0; i < m_HotActivityList.Count; ++i )
        {
            if (type == m_HotActivityList[i].m_ActivityType)
            {
                m_index = i;
                m_ChangeTime = 0.0f;
                break;
            }
        }
    }
    #endregion //Function
}
