using System.Collections.Generic;

/// <summary>
/// The local osu tallies: each judged note gives its rank's mark; Miss and Bad break the combo.
/// The round tallies start again at StartNewRound.
/// </summary>
public class COsuResult
{
    /// <summary>
    /// Mark of each rank, indexed by BeatResultRank (None, Miss, Bad, Good, Cool, Perfect).
    /// </summary>
    private static int[] s_RankMark = { 0, 0, 50, 100, 200, 300 };

    public WrappedInt LatestBeatMark = new WrappedInt();
    public WrappedInt ComboCount = new WrappedInt();
    public WrappedInt LatestRoundMark = new WrappedInt();
    public WrappedInt LatestRoundComboCount = new WrappedInt();
    public WrappedInt LatestRoundOperatorCount = new WrappedInt();
    public WrappedInt AllComboCombo = new WrappedInt();
    public List<WrappedInt> LatestRoundRank = new List<WrappedInt>();

    public void InitOsuResult()
    {
        LatestBeatMark.Value = 0;
        ComboCount.Value = 0;
        AllComboCombo.Value = 0;
        StartNewRound();
    }

    public void StartNewRound()
    {
        LatestRoundMark.Value = 0;
        LatestRoundComboCount.Value = 0;
        LatestRoundOperatorCount.Value = 0;
        LatestRoundRank.Clear();
    }

    public void AddRank(BeatResultRank eRank)
    {
        LatestBeatMark.Value = s_RankMark[(int)eRank];
        LatestRoundMark.Value += LatestBeatMark.Value;
        LatestRoundOperatorCount.Value++;
        LatestRoundRank.Add(new WrappedInt() { Value = (int)eRank });
        if (eRank == BeatResultRank.Miss || eRank == BeatResultRank.Bad)
        {
            ComboCount.Value = 0;
        }
        else
        {
            ComboCount.Value++;
            LatestRoundComboCount.Value++;
        }
    }
}
