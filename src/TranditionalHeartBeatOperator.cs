/// <summary>
/// The operator of the heart-beat match's traditional rounds: the classic one, on the heart-beat
/// animation and sound.
/// </summary>
public class TranditionalHeartBeatOperator : TranditionalClassicOperator
{
    protected override CTranditionalAnimation Animation
    {
        get { return Ani_HB; }
    }

    protected override void PlayHit()
    {
        Sound_HB.OnBallHit();
    }
}
