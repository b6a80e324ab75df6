/*
 * Tap operator that adds only its type to the base operator.
 */
using UnityEngine;


public class COsuOperatorClick : COsuOperator {

    public COsuOperatorClick(): base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK){}

}
