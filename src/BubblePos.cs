/// <summary>
/// Corner of the anchor a tips bubble points out from: top or bottom, left or right.
/// </summary>
public enum BubblePos
{
    TL,
    TR,
    BL,
    BR,
}
