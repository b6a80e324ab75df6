/// <summary>
/// Click note view: a press on a note that has not ended computes its rank and ends it.
/// </summary>
public class COsuClickMono : COsuOpBaseMono
{
	public override void ReInitOsuOp(bool bCrazy, float foffset)
	{
		base.ReInitOsuOp(bCrazy, foffset);
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed && !IsEnd)
		{
			BeatResultRank rank = CalutRank();
			OnEnd(rank);
		}
	}

	public override void OnEnd(BeatResultRank nRank)
	{
		base.OnEnd(nRank);
	}
}
