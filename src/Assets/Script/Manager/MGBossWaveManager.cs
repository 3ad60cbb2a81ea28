/*
 * Sets up the wave manager for champion mode. There is one monster per wave, the timer starts full
 * at the table's spawn delay, and the kill count is reset.
 */
using GameDataEditor;

public class MGBossWaveManager
{
    public GDEChampWaveData _champWaveDt;

    //챔프 모드: 선택한 챔프 웨이브, 챔피언 1명
    public void setDefaultChampWaveData()
    {
        // UserData._selectChampData must already be chosen before this is called.
        _champWaveDt = UserData._selectChampData;

        MGWaveManager wm = GameSceneClass._gMGGame._gWaveManager;
        wm.monMaxNumInWave = 1;
        wm.remainWaveMaxTime = DBLoader.extraValDts[0].WaveSpawnDelay;
        wm.remainWaveTime = wm.remainWaveMaxTime;
        MGGameStatistics._instance._killMonsterCnt = 0;
    }
}
