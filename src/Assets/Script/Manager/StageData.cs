/// <summary>
/// One stage's index with its cleared and reward-claimed flags.
/// </summary>
public class StageData
{
    public int _idx;
    public bool _clear;
    public bool _rewarded;
}
