/*
 * Holds one chart operator's type, chart position, start time and index, and places a game object
 * for it. InitGameObject maps the 512 by 384 chart position into COsuMatch.sAvaiableRect, with y
 * growing downward from the top edge. It sets z to -18 plus 0.1 per index, so a higher index gets
 * a higher z.
 */
using UnityEngine;

public class COsuOperator {

    EOSU_OPERATOR_TYPE m_OpType;
    Vector2 m_Position;
    float m_BeginTime;

    int m_nIndex;

    public COsuOperator(EOSU_OPERATOR_TYPE type) {
        m_OpType = type;
    }

    public EOSU_OPERATOR_TYPE OpType {
        get { return m_OpType; }
    }

    public Vector2 Position {
        get { return m_Position; }
        set { m_Position = value; }
    }

    public float BeginTime {
        get { return m_BeginTime; }
        set { m_BeginTime = value; }
    }

    public int Index {
        get { return m_nIndex; }
        set { m_nIndex = value; }
    }

    public virtual void InitGameObject(GameObject go) {
        Vector3 vPosition = new Vector3(0, 0, -18f + m_nIndex * 0.1f);
        vPosition.x = Position.x / COsuMatch.sXMax * COsuMatch.sAvaiableRect.width + COsuMatch.sAvaiableRect.x;
        vPosition.y = COsuMatch.sAvaiableRect.y - Position.y / COsuMatch.sYMax * COsuMatch.sAvaiableRect.height;
        go.transform.position = vPosition;
        go.transform.localScale = Vector3.one;
    }
}
