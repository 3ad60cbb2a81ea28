/*
 * Lobby row for one minion kind. CheckLock refreshes the lock overlay and the level and price
 * text. The level-up button buys one level, or batches of 10 or 100 through the callbacks given to
 * GameSceneClass._gLevelUpBtn. Each purchase takes gold through _gUiCurrency, raises the level one
 * step at a time through MGStage, saves all user data, and has the lobby re-check its rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbyMinionCell : MonoBehaviour
{
    public ePrefabs _minionKind;
    public GameObject _goLock;
    public Button _btnLevelUp;
    public Text _txtLevel;
    public Text _txtPrice;

    void Start()
    {
        // The button is renamed after the kind, for example BTN_MinionHumanSword, and that name is
        // passed on to the level-up popup.
        _btnLevelUp.name = "BTN_" + _minionKind;
        _btnLevelUp.onClick.AddListener(OnClickLevelUp);
    }

    //병영에서 해금된 유닛인지
    public void CheckLock()
    {
        // MinionHumanBow is never locked; every other kind stays locked until its barrack has at
        // least one upgrade.
        _goLock.SetActive(_minionKind != ePrefabs.MinionHumanBow && !UserTownData.GetBarrackUnitCheck(_minionKind));

        int lv = UserData.GetMinionLevel(_minionKind);
        _txtLevel.text = lv.ToString();
        _txtPrice.text = Util.GetThousandCommaText(GetPrice());
        _txtPrice.color = UserData._myRealGold >= GetPrice() ? Color.white : Color.red;
        // At the hero level cap, MAX in red replaces the price and overrides the gold-based color
        // set above.
        if (lv >= Util.GetStageLimitIdx(true))
        {
            _txtPrice.text = "MAX";
            _txtPrice.color = Color.red;
        }
    }

    int GetPrice()
    {
        // The table row is offset from MinionHumanBow, so MinionHumanBow reads upgradeDts[1]. The
        // cost grows linearly: with CostFirst 100 and CostIncrease 20, level 3 costs 140.
        GameDataEditor.GDEUpgradeData dt = DBLoader.upgradeDts[_minionKind - ePrefabs.MinionHumanBow + 1];
        return dt.CostFirst + dt.CostIncrease * (UserData.GetMinionLevel(_minionKind) - 1);
    }

    public void OnClickLevelUp()
    {
        int price = GetPrice();
        // The click does nothing when the kind is locked, capped or short of gold, so no gold is
        // taken in those cases.
        if (_goLock.activeSelf || UserData.GetMinionLevel(_minionKind) >= Util.GetStageLimitIdx(true) || UserData._myRealGold < price)
            return;

        GameSceneClass._gUiCurrency.UpdateGold(-price);
        LevelUp(1);
        MGSound.instance.playEff("effect_etc_coin", 1, false);
        // The batch popup is offered only while the minion is still below the cap after this
        // level.
        if (UserData.GetMinionLevel(_minionKind) < Util.GetStageLimitIdx(true))
            GameSceneClass._gLevelUpBtn.OnShow(_btnLevelUp.transform.position, _minionKind, OnCallbackLv10, OnCallbackLv100, null, _btnLevelUp.name);
        else
            GameSceneClass._gLevelUpBtn.OnClose();
    }

    void LevelUp(int plusLv)
    {
        MGStage stage = GameSceneClass._gMGGame._gStageManager;
        //한 레벨씩 올려야 레벨마다 새 유닛이 대열에 합류함
        for (int i = 0; i < plusLv; i++)
        {
            UserData.GetMinionData(_minionKind).lv++;
            if (_minionKind == ePrefabs.MinionHumanBow)
                stage.createOneBowMan(UserData._BowManData.lv);
            stage.LevelUpMinion(_minionKind);
        }
        // Saving and the lobby refresh happen once, after the whole batch.
        UserData.SaveAllData();
        GameSceneClass._gLobbyUiRoot.CheckMinon();
    }

    void OnCallbackLv10()
    {
        // The popup supplies both the batch price and the level count. It stays open after a full
        // batch of 10 and closes when _upCnt10 is anything else.
        GameSceneClass._gUiCurrency.UpdateGold(-GameSceneClass._gLevelUpBtn._priceLv10);
        LevelUp(GameSceneClass._gLevelUpBtn._upCnt10);
        if (GameSceneClass._gLevelUpBtn._upCnt10 != 10)
            GameSceneClass._gLevelUpBtn.OnClose();
    }

    void OnCallbackLv100()
    {
        // The 100 batch always closes the popup afterwards.
        GameSceneClass._gUiCurrency.UpdateGold(-GameSceneClass._gLevelUpBtn._priceLv100);
        LevelUp(GameSceneClass._gLevelUpBtn._upCnt100);
        GameSceneClass._gLevelUpBtn.OnClose();
    }
}
