using UnityEngine;

/// <summary>
/// A slide note. It is not pooled: OnMatchPrepare gives each slide its own object, which the
/// animation takes once when the slide's time comes.
/// </summary>
public class COsuOperatorSlide : COsuOperator
{
    public GameObject gameObject;

    public COsuOperatorSlide() : base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SLIDE) { }

    public void PrepareGameObject(GameObject go)
    {
        gameObject = go;
    }
}
