/*
 * Hold operator that adds a direction, a step count and a step interval. Setup places the object,
 * rotates it to the direction and configures its press component.
 */
using UnityEngine;


public class COsuOperatorPressOn : COsuOperator {
    OUS_DIRECTION m_Dir;
    int m_Time;
    float m_fIntervalTime; //in seconds
    public COsuOperatorPressOn() : base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_PRESSON) { }

    public OUS_DIRECTION Direction {
        get { return m_Dir; }
        set { m_Dir = value; }
    }

    public int time {
        get { return m_Time; }
        set { m_Time = value; }
    }
    public float IntervalTime {
        get { return m_fIntervalTime; }
        set { m_fIntervalTime = value; }
    }

    public override void InitGameObject(GameObject go) {
        base.InitGameObject(go);
        Quaternion qua = go.transform.rotation;
        Vector3 vEular = Vector3.one;
        // Each direction step turns 45 degrees from 90: value 0 gives 90 and value 2 gives 0.
        vEular.z = 90 - (int)Direction * 45;
        qua.eulerAngles = vEular;
        go.transform.rotation = qua;

        COsuPressOnMono oppon=go.GetComponent<COsuPressOnMono>();
        // Example: 4 steps of 0.25 seconds give a press time of 1.01 seconds and a length of four
        // times MinLength.
        oppon.PressTime = time * IntervalTime+ 0.01f;
        oppon.RankInterval = IntervalTime;
        oppon.Length = COsuPressOnMono.MinLength * time;
    }
}
