/// <summary>
/// Exposes the UI game layer's number as an int constant.
/// </summary>
public class LayerDefine
{
    public const int LAYER_UI = (int)GameLayer.UI;
}
