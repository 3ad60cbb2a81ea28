/*
 * Static battle state: accumulated WP per team, both starting at zero, and the castle's HP.
 */
using System.Collections.Generic;

public static class GamePlayData
{
    public static Dictionary<eTeam, float> _wpDic = new Dictionary<eTeam, float> { { eTeam.Team1, 0f }, { eTeam.Team2, 0f } };
    public static float _castleMaxHp;
    public static float _castleCurHp;
}
