/// <summary>
/// An int passed by reference between a match and its score handlers.
/// </summary>
public class WrappedInt
{
    public int Value;
}
