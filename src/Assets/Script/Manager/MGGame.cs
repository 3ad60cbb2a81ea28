/*
 * Game root component. On Awake it registers itself, builds the team, hero, wave and boss-wave
 * managers, adds the background and champion AI components, and only then creates the stage. Each
 * frame it forwards Update to the stage.
 */
using UnityEngine;

public class MGGame : MonoBehaviour
{
    public MGTeamManager _gTeamManager;
    public MGHeroManager _gHeroManager;
    public MGWaveManager _gWaveManager;
    public MGBossWaveManager _gBossWaveManager;
    public MGStage _gStageManager;

    private void Awake()
    {
        GameSceneClass._gMGGame = this;

        _gTeamManager = new MGTeamManager();
        _gHeroManager = new MGHeroManager();
        _gWaveManager = new MGWaveManager();
        _gBossWaveManager = new MGBossWaveManager();
        gameObject.AddComponent<MGBg>();
        gameObject.AddComponent<MGChampAi>();

        //서브 매니저 생성 후 스테이지 생성
        _gStageManager = new MGStage();
    }

    private void Update()
    {
        _gStageManager.Update();
    }
}
