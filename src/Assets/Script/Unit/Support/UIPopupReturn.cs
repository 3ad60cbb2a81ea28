/*
 * Return popup that shows the current _ifIdx stage index and a stone reward derived from it. The
 * return button grants that reward, resets the index to 1, and closes both _gUIInfinityPopup and
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

using UnityEngine.SceneManagement;

public class UIPopupReturn : UIPopup
{
    StringBuilder _mySb;

    public Text _waveText;
    public Text _returnRewardText;
    public Text _txtDesc;
    public Button _returnBtn;

    public override void Awake()
    {
        base.Awake();

        _mySb = new StringBuilder();

        _returnBtn.onClick.RemoveAllListeners();
        _returnBtn.onClick.AddListener(() => btnReturn());
    }

    public override void OnEnable()
    {
        base.OnEnable();

        _waveText.text = UserStageData._ifIdx.ToString();

        _txtDesc.text = "1";

        // Reward = index × IfStoneReward × (1 + 0.1 × upgrade count). For example, index 20,
        // reward 5 and 3 upgrades give 20 × 5 × 1.3 = 130.
        _returnRewardText.text = (UserStageData._ifIdx * DBLoader.etcStageDts[0].IfStoneReward * (1 + (UserTownData.GetReturnStonePlusUpgradeCnt() * 0.1f))).ToString();
    }

    void btnReturn()
    {
        // Uses the same formula as the displayed value, computed before the index is reset below.
        GameSceneClass._gUiCurrency.UpdateEnhanceStone(UserStageData._ifIdx * DBLoader.etcStageDts[0].IfStoneReward * (1 + (UserTownData.GetReturnStonePlusUpgradeCnt() * 0.1f)));

        UserStageData._ifIdx = 1;

        GameSceneClass._gUIInfinityPopup.OnClose();

        OnClose();
    }
}
