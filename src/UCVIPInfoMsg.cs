/// <summary>
/// A UC VIP level and the state of its reward (UCVIPRewardStatus).
/// </summary>
public class UCVIPInfoMsg
{
    public int mLevel;
    public byte mStatus;

    public void doDecode(NetReadBuffer DataIn)
    {
        mLevel = DataIn.GetInt();
        mStatus = DataIn.GetByte();
    }
}
