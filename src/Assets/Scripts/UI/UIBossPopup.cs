/*
 * Registers itself as the boss popup and starts a champion run for the tapped button's stage. It
 * loads Normal-difficulty champion wave data before switching scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBossPopup : MonoBehaviour
{
    public Button[] _champBtns;

    void Awake()
    {
        GameSceneClass._gUIBossPopup = this;

        for (int i = 0; i < _champBtns.Length; i++)
        {
            // Copied on each iteration so each listener keeps its own 1-based stage number instead
            // of the shared loop variable.
            int idx = i + 1;
            _champBtns[i].onClick.AddListener(() => OnClickChamp(idx));
        }
    }

    public void OnClickChamp(int stageIdx)
    {
        UserData._selectChampData = DBLoader.GetChampWaveData(stageIdx, eDifficulty.Normal);
        UserStageData._selectStage = null;
        Global._bDuringChampMode = true;
        gameObject.SetActive(false);
        MGScene.instance.changeSceneToGame();
        GameSceneClass._gMGGame._gStageManager.startChampWave();
    }
}
