/*
 * Popup that shows the current infinity wave and starts an infinity run, clearing stage and
 * champion selection first.
 */
using UnityEngine.UI;

public class UIInfinityPopup : UIPopup
{
    public Text _txtWave;
    public Button _btnStart;

    public override void Awake()
    {
        base.Awake();
        GameSceneClass._gUIInfinityPopup = this;
        _btnStart.onClick.AddListener(OnClickStart);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        _txtWave.text = "WAVE " + UserStageData._ifIdx;
    }

    public void Init()
    {
        gameObject.SetActive(true);
    }

    public void OnClickStart()
    {
        UserStageData._selectStage = null;
        Global._bDuringChampMode = false;
        // The run's wave index is _ifIdx offset by IFPlusIdx; e.g. _ifIdx 3 with an offset of 100
        // gives 103.
        UserData._myWaveData.idx = UserStageData._ifIdx + DBLoader.extraValDts[0].IFPlusIdx;
        OnClose();
        MGScene.instance.changeSceneToGame();
        GameSceneClass._gMGGame._gStageManager.startWave();
    }
}
