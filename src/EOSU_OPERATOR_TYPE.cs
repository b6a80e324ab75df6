/// <summary>
/// The first three are pooled by value in COsuAnimation; slides are named 3.
/// </summary>
public enum EOSU_OPERATOR_TYPE
{
    EOSU_OPERATOR_TYPE_CLICK = 0,
    EOSU_OPERATOR_TYPE_SHORTSLIDE = 1,
    EOSU_OPERATOR_TYPE_PRESSON = 2,
    EOSU_OPERATOR_TYPE_SLIDE = 3,
    EOSU_OPERATOR_TYPE_ROUNDTAG = 4,
}
