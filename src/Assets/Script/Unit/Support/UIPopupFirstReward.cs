/*
 * Shows and grants the one-time first reward. OnEnable fills three texts from the first three
 * entries of the first reward row. The close button adds those same amounts to gold, wood and
 * jewel, and marks the reward as taken in UserData and player prefs. It then hides the popup and
 * moves the lobby on to the bowman level-up tutorial notice. Start sends the top bar behind its
 * siblings, and OnDisable brings it back in front.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class UIPopupFirstReward : MonoBehaviour
{
    StringBuilder _mySb;

    public Button _closeBtn;
    public Text _goldRewardText;
    public Text _woodRewardText;
    /// <summary>
    /// This text shows FirstRewards[2], the same amount btnClose passes to UpdateJewel.
    /// </summary>
    public Text _OreRewardText;

    void Awake()
    {
        _mySb = new StringBuilder();

        _closeBtn.onClick.RemoveAllListeners();
        _closeBtn.onClick.AddListener(() => btnClose());
    }

    void OnEnable()
    {
        _goldRewardText.text = DBLoader.rewardDts[0].FirstRewards[0].ToString();
        _woodRewardText.text = DBLoader.rewardDts[0].FirstRewards[1].ToString();
        _OreRewardText.text = DBLoader.rewardDts[0].FirstRewards[2].ToString();
    }

    void OnDisable()
    {
        GameSceneClass._gTopBarUiRoot.transform.SetAsLastSibling();
    }

    void Start()
    {
        GameSceneClass._gTopBarUiRoot.transform.SetAsFirstSibling();
    }

    public void btnClose()
    {
        GameSceneClass._gUiCurrency.UpdateGold(DBLoader.rewardDts[0].FirstRewards[0]);
        GameSceneClass._gUiCurrency.UpdateWood(DBLoader.rewardDts[0].FirstRewards[1]);
        GameSceneClass._gUiCurrency.UpdateJewel(DBLoader.rewardDts[0].FirstRewards[2]);

        MGSound._instance.playEff("fx_click_02");

        // The flag is kept in memory and also saved in player prefs under the key "_FirstReward".
        UserData._FirstReward = 1;
        PlayerPrefEx.setInt("_FirstReward", UserData._FirstReward);

        gameObject.SetActive(false);

        GameSceneClass._gLobbyUiRoot._notifyPopupObj.setTutorialData(eTutorialKind.BowmanLvup);
        GameSceneClass._gLobbyUiRoot.refreshUpgradePrice();
    }
}
