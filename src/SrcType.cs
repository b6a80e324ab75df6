/// <summary>
/// Where a buff comes from: the source byte of a buff.
/// </summary>
public enum SrcType
{
    _BST_Item = 1,
    _BST_VIP = 2,
    _BST_TimeLimit = 3,
}
