/*
 * Keeps a wave header and countdown slider in step with the game's wave manager. On enable the
 * label shows "WAVE n" when no stage is selected, or the selected stage's localized name
 * otherwise, and is left unchanged in champ mode. Each frame refreshes only the wave number and
 * sets the slider to remaining over maximum wave time.
 */
using System.Text;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class UIShowWaveTimer : MonoBehaviour
{
    public Slider _wavSlider;
    public Text _waveNumText;

    int _prevWavInt;
    int _curWavInt;

    StringBuilder _mySb;

    void Awake()
    {
        _mySb = new StringBuilder();
    }

    void OnEnable()
    {
        if (UserStageData._selectStage == null && !Global._bDuringChampMode)
        {
            // The shown number subtracts IFPlusIdx from the wave index; for example, idx 12 with
            // IFPlusIdx 2 shows WAVE 10.
            _waveNumText.text = string.Format("WAVE {0}", UserData._myWaveData.idx - DBLoader.extraValDts[0].IFPlusIdx);
        }
        else if (!Global._bDuringChampMode)
        {
            GDEStageData dt = DBLoader.GetStageData(UserStageData._selectStage._idx);
            _waveNumText.text = Util.GetSystemLanguage() == "KOR" ? dt.StageIndexKOR : dt.StageIndexENG;
        }
        
        _waveNumText.transform.localPosition = new Vector2(0, 2.8f);
    }

    void Update()
    {
        // Until a game instance exists, neither the label nor the slider is touched.
        if (GameSceneClass._gMGGame == null)
        {
            return;
        }

        if (UserStageData._selectStage == null && !Global._bDuringChampMode)
        {
            _waveNumText.text = string.Format("WAVE {0}", UserData._myWaveData.idx - DBLoader.extraValDts[0].IFPlusIdx);
        }

        _curWavInt = Mathf.FloorToInt(GameSceneClass._gMGGame._gWaveManager.remainWaveTime);

        if (_prevWavInt != _curWavInt)
        {
            _prevWavInt = _curWavInt;
        }

        // For example, 15 seconds left of 60 gives 0.25.
        _wavSlider.value = GameSceneClass._gMGGame._gWaveManager.remainWaveTime /
                           GameSceneClass._gMGGame._gWaveManager.remainWaveMaxTime;
    }
}
