/*
 * Slide operator with a direction. Setup places the object like any operator, then rotates only
 * its arrow child to 90 minus 45 degrees per direction step.
 */
using UnityEngine;


public class COsuOperatorShortSlide : COsuOperator {
    OUS_DIRECTION m_Dir;
    public COsuOperatorShortSlide() : base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE) { }

    public OUS_DIRECTION Direction {
        get { return m_Dir; }
        set { m_Dir = value; }
    }

    public override void InitGameObject(GameObject go) {
        base.InitGameObject(go);
        COsuShortSliderMono otsm =go.GetComponent<COsuShortSliderMono>();
        Quaternion qua = otsm.ArrownObj.transform.rotation;
        Vector3 vEular = Vector3.one;
        vEular.z = 90 - (int)Direction * 45;
        qua.eulerAngles = vEular;
        otsm.ArrownObj.transform.rotation = qua;
    }
}
