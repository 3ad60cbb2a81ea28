/*
 * Sizes each auto wave from the wave table and the player's current wave number.
 * SetNextWaveGroupNum must run before InitAutoWaveData, because the latter reads the row and the
 * group count that the former sets.
 */
using GameDataEditor;

public class MGWaveManager
{
    public int monMaxNumInWave;
    public float remainWaveTime;
    public float remainWaveMaxTime;
    public GDEAutoWaveData _autoWaveDt;

    //현재 웨이브 번호의 몬스터 그룹 수 (최대 MonGroupMax)
    public void SetNextWaveGroupNum()
    {
        // Keeps the last row in table order whose Wave is at or below the player's wave, falling
        // back to row 0. For example, rows at 1, 5 and 10 with wave 7 pick the row for 5.
        _autoWaveDt = DBLoader.autoWaveDts[0];
        for (int i = 0; i < DBLoader.autoWaveDts.Count; i++)
        {
            if (DBLoader.autoWaveDts[i].Wave <= UserData._myWaveData.idx)
            {
                _autoWaveDt = DBLoader.autoWaveDts[i];
            }
        }

        int max = DBLoader.extraValDts[0].MonGroupMax;
        UserData._myWaveData.groupMaxCount = _autoWaveDt.GroupCount < max ? _autoWaveDt.GroupCount : max;
    }

    //웨이브 몬스터 수와 시간 (스폰 간격 x 몬스터 수)
    public void InitAutoWaveData()
    {
        // For example, 3 groups of 4 monsters give 12 monsters and a timer of 12 times the wave
        // delay.
        monMaxNumInWave = UserData._myWaveData.groupMaxCount * _autoWaveDt.MonCount;
        remainWaveMaxTime = monMaxNumInWave * Environments._WAVE_DELAY_TIME;
        remainWaveTime = remainWaveMaxTime;
        UserData._myWaveData.monLevel = GameSceneClass._gMGGame._gStageManager._monAverageLevel;
        MGGameStatistics._instance._killMonsterCnt = 0;
    }
}
