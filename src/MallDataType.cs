/// <summary>
/// Good type byte of the mall goods message; types 5 and up are not mall data.
/// </summary>
public enum MallDataType
{
    Goods = 0,
}
