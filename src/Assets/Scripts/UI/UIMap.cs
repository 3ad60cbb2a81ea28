/*
 * Maps stage buttons to 1-based stage numbers and starts a stage run.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMap : MonoBehaviour
{
    public Button[] _stageBtns;

    void Awake()
    {
        GameSceneClass._gUIMap = this;

        for (int i = 0; i < _stageBtns.Length; i++)
        {
            int idx = i + 1;
            _stageBtns[i].onClick.AddListener(() => OnClickStage(idx));
        }
    }

    //스테이지 도전: 웨이브 = 스테이지 번호, 몬스터 레벨 = 스테이지 번호
    public void OnClickStage(int stageIdx)
    {
        // Only stages up to one past the best cleared stage are playable; a best of 3 allows stage
        // 4.
        if (stageIdx > UserStageData._bestStageIdx + 1)
        {
            return;
        }

        UserStageData._selectStage = UserStageData._stageDataList[stageIdx - 1];
        Global._bDuringChampMode = false;
        MGScene.instance.changeSceneToGame();

        int max = DBLoader.extraValDts[0].MonGroupMax;
        // The third argument is capped at MonGroupMax; e.g. stage 12 with a cap of 10 passes 10.
        GameSceneClass._gMGGame._gStageManager.startWave(stageIdx, stageIdx, stageIdx < max ? stageIdx : max);
    }
}
