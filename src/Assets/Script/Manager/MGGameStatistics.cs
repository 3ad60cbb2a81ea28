/// <summary>
/// Kill counter read by checkKillMonster. Wave setup resets it through the static instance.
/// </summary>
public class MGGameStatistics
{
    public static MGGameStatistics _instance;

    public int _killMonsterCnt;

    public int checkKillMonster()
    {
        return _killMonsterCnt;
    }
}
