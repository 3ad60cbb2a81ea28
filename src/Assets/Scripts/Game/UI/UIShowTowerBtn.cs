/*
 * Drives one tower's entry in the lobby tower list. The GameObject's name is parsed as the tower's
 * ePrefabs key into UserData._myTowerData, and the labels, star icons, equip/remove buttons and
 * level-up and enhance buttons are rebuilt from that record. InitTowerData wires the buttons and
 * the Spine preview, then calls updateTowerData, which every action method calls again after
 * changing the record. A level-up deducts gold, raises _myLv, recomputes the next cost, pushes the
 * new level to a deployed tower, saves the dictionary and refreshes the board. Enhancing spends
 * enhance stones at a price scaled by a town building, and the multi-level popup calls back into
 * this instance through three callbacks.
 */
using System;
using System.Text;
using DG.Tweening;
using GameDataEditor;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Event = Spine.Event;

public class UIShowTowerBtn : MonoBehaviour
{
    private StringBuilder _mySb;
    private ePrefabs eTowerName;
    public GameObject starGradeObj;
    public Text attackPowerText;

    public Text levelText;
    public Text enhanceLvText;
    public Text _txtNeedStone;
    public Text obtainTowerNum;
    public Text _txtTowerName;

    /// <summary>
    /// Cached copy of the record's _enhanceLv, set in updateTowerData and read by the enhance price
    /// and cap checks.
    /// </summary>
    private double towerEnhanceLv = 0;

    public Button _btnEnhance;

    public GameObject levelupOnBtnObj;
    public GameObject equipBtnObj;
    public GameObject removeBtnObj;

    public Text levelupOnCostText;

    private MyCharacterData _myTowerDt;

    private int myLv;
    /// <summary>
    /// Gold price of the next single level; loaded from the record in refreshPriceColorText and
    /// recomputed after each level-up.
    /// </summary>
    private int levelupCost;

    /// <summary>
    /// Counts single-level clicks; reset to zero when the level-up popup reports that it has ended.
    /// </summary>
    private int _btnCnt;

    private int reinforce1Lv;
    private int reinforce1NeedNum;
    private int reinforce2Lv;
    private int reinforce2NeedNum;

    private UITowerDetailPopup detailPopupObj;

    public Sprite _sprGrayBtn;
    public Sprite _sprGreenBtn;

    public Text _txtStoneLock;
    public GameObject _goStoneLock;

    void Awake()
    {
        _mySb = new StringBuilder();
        _myTowerDt = new MyCharacterData();

        detailPopupObj = GameSceneClass._gLobbyUiRoot.towerDetailPopupObj.GetComponent<UITowerDetailPopup>();

        _btnEnhance.onClick.AddListener(() =>
        {
            OnClickEnhanceUp();
        });

        // The stone lock overlay stays up until entry 49 of the stage list is cleared. Its label
        // names the stage fetched by the count of loaded stage rows, in Korean when the system
        // language is "KOR" and in English otherwise.
        _goStoneLock.SetActive(!UserStageData._stageDataList[49]._clear);
        GDEStageData dt = DBLoader.GetStageData(DBLoader.stageDts.Count);
        _txtStoneLock.text = string.Format(Global.getText("UI_Stage_09"),
            Util.GetSystemLanguage() == "KOR" ? dt.StageIndexKOR : dt.StageIndexENG);
    }

    public void InitTowerData(ePrefabs eSpineName)
    {
        if (levelupOnBtnObj != null)
        {
            // Listeners are cleared before adding, so calling InitTowerData again does not stack
            // duplicate handlers.
            levelupOnBtnObj.GetComponent<Button>().onClick.RemoveAllListeners();
            levelupOnBtnObj.GetComponent<Button>().onClick.AddListener(delegate { btnLevelUp(); });

            levelupOnCostText = levelupOnBtnObj.transform.Find("moneyText").GetComponent<Text>();
        }

        if (equipBtnObj != null)
        {
            equipBtnObj.SetActive(false);
            equipBtnObj.GetComponent<Button>().onClick.RemoveAllListeners();
            equipBtnObj.GetComponent<Button>().onClick.AddListener(delegate { btnClickEquip(); });
        }

        if (removeBtnObj != null)
        {
            removeBtnObj.SetActive(false);
            removeBtnObj.GetComponent<Button>().onClick.RemoveAllListeners();
            removeBtnObj.GetComponent<Button>().onClick.AddListener(delegate { btnClickRemove(); });
        }

        // The GameObject name must exactly match an ePrefabs member, or Enum.Parse throws; the
        // Spine asset below comes from the separate eSpineName argument.
        eTowerName = (ePrefabs) Enum.Parse(typeof(ePrefabs), gameObject.name);
        _txtTowerName.text = Global.getText(string.Format("UI_Tower_Name_{0}", UserData._myTowerData[eTowerName]._myKind));

        // All star icons are hidden first, then the first _starGrade children are shown, so
        // _starGrade must not exceed the child count; for example, grade 2 with three children
        // shows the first two.
        for (var i = 0; i < starGradeObj.transform.childCount; i++)
        {
            starGradeObj.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (var i = 0; i < UserData._myTowerData[eTowerName]._starGrade; i++)
        {
            starGradeObj.transform.GetChild(i).gameObject.SetActive(true);
        }

        updateTowerData();

        var towerSkeleton = gameObject.transform.Find("Frame/IMG_Icon/Tower").GetComponent<SkeletonGraphic>();
        towerSkeleton.startingAnimation = "Idle";
        towerSkeleton.startingLoop = true;
        towerSkeleton.skeletonDataAsset = Global._SSdDic[eSpineName.ToString()];

        // Initialize(true) rebuilds the skeleton from the new asset, and toggling the object off
        // and on afterwards runs its disable and enable callbacks with that data in place.
        towerSkeleton.Initialize(true);
        towerSkeleton.gameObject.SetActive(false);
        towerSkeleton.gameObject.SetActive(true);

        // This name is passed to the level-up popup in ShowLevelUpBtn.
        levelupOnBtnObj.name = string.Format("BTN_{0}", eTowerName.ToString());
    }

    /// <summary>
    /// Reloads the character data and every label from the current record, and can be called after
    /// any change to that record.
    /// </summary>
    public void updateTowerData()
    {
        eTowerName = (ePrefabs) Enum.Parse(typeof(ePrefabs), gameObject.name);
        _myTowerDt.getCharDB(eTowerName.ToString());

        myLv = UserData._myTowerData[eTowerName]._myLv;
        // initData receives both level and enhance level, so getAttackDamage below reflects both.
        _myTowerDt.initData(myLv, UserData._myTowerData[eTowerName]._enhanceLv, 0, 0);
        towerEnhanceLv = UserData._myTowerData[eTowerName]._enhanceLv;

        // Must run before the cost text is set, because it loads levelupCost from the record's
        // _upgradeCost.
        refreshPriceColorText();

        // A _myDeckNum above zero means the tower sits in a deck slot, so Remove is offered; zero
        // or less offers Equip.
        if (UserData._myTowerData[eTowerName]._myDeckNum > 0)
        {
            equipBtnObj.SetActive(false);
            removeBtnObj.SetActive(true);
        }
        else
        {
            removeBtnObj.SetActive(false);
            equipBtnObj.SetActive(true);
        }

        reinforce1Lv = UserData._myTowerData[eTowerName]._reinforce1Lv;
        // The needed count is CostFirst of upgradeDts entry 8 plus the current reinforce level;
        // for example, CostFirst 3 at reinforce level 2 gives 5.
        reinforce1NeedNum = DBLoader.upgradeDts[8].CostFirst + reinforce1Lv;

        reinforce2Lv = UserData._myTowerData[eTowerName]._reinforce2Lv;
        reinforce2NeedNum = DBLoader.upgradeDts[8].CostFirst + reinforce2Lv;

        enhanceLvText.text = towerEnhanceLv.ToString();
        attackPowerText.text = Util.GetNumberByKMBT(_myTowerDt.getAttackDamage());
        levelText.text = UserData._myTowerData[eTowerName]._myLv.ToString();

        levelupOnCostText.text = Util.GetNumberByKMBT(levelupCost);
        // At or above the level cap this overrides the sprite and color just set by
        // refreshPriceColorText, so it must stay after that call.
        if (UserData._myTowerData[eTowerName]._myLv >= Util.GetStageLimitIdx(true))
        {
            levelupOnCostText.text = "MAX";
            levelupOnCostText.color = Color.red;
            levelupOnBtnObj.GetComponent<Button>().image.sprite = MGRes.instance._grayBtn;
        }

        SetEnhanceUI();
    }

    public void refreshPriceColorText()
    {
        levelupCost = UserData._myTowerData[eTowerName]._upgradeCost;

        // Zero or negative gold always shows gray and red, even when the cost is zero.
        if (UserData._myRealGold <= 0 || UserData._myRealGold < levelupCost)
        {
            levelupOnBtnObj.GetComponent<Button>().image.sprite = MGRes.instance._grayBtn;
            levelupOnCostText.color = Color.red;
        }
        else
        {
            levelupOnBtnObj.GetComponent<Button>().image.sprite = MGRes.instance._greenBtn;
            levelupOnCostText.color = Color.white;
        }
    }

    void btnLevelUp()
    {
        // The click sound at the end plays whether or not the level-up went through.
        if (UserData._myRealGold >= levelupCost)
        {
            // A tower at the cap stops here before any gold is spent.
            if (UserData._myTowerData[eTowerName]._myLv >= Util.GetStageLimitIdx(true))
                return;

            _btnCnt++;

            MGSound.instance.playEff("effect_etc_coin");

            GameSceneClass._gUiCurrency.UpdateGold(-levelupCost);

            UserData._myTowerData[eTowerName]._myLv++;
            // Below the cap, the multi-level popup is shown at this button; reaching the cap
            // closes it instead.
            if (UserData._myTowerData[eTowerName]._myLv < Util.GetStageLimitIdx(true))
                ShowLevelUpBtn();
            if (UserData._myTowerData[eTowerName]._myLv >= Util.GetStageLimitIdx(true))
                GameSceneClass._gLevelUpBtn.OnClose();

            // The detail popup is refreshed only while it is open, and it reads the tower from
            // UICursorData._pickTowerName, so that field is set first.
            if (detailPopupObj != null && detailPopupObj.gameObject.activeSelf)
            {
                UICursorData._pickTowerName = eTowerName;
                detailPopupObj.refreshTowerPopupData();
            }

            // _myDeckNum is one-based, with zero meaning not deployed, so a deckNum of -1 skips
            // the stage; otherwise the tower equipped in that slot is rebuilt at the new level.
            var deckNum = UserData._myTowerData[eTowerName]._myDeckNum - 1;
            var changeLv = UserData._myTowerData[eTowerName]._myLv;
            if (deckNum > -1)
            {
                GameSceneClass._gMGGame._gStageManager._equipTowerEn[deckNum].initChar(changeLv);
            }
            
            // The next cost is linear in the new level: CostFirst + CostIncrease × (level − 1).
            // For example, CostFirst 100 and CostIncrease 20 at new level 5 give 100 + 20 × 4 =
            // 180.
            levelupCost = DBLoader.upgradeDts[6].CostFirst +
                          DBLoader.upgradeDts[6].CostIncrease * (changeLv - 1);

            UserData._myTowerData[eTowerName]._upgradeCost = levelupCost;

            // The whole tower dictionary is saved after each change.
            PlayerPrefEx.setDic("_myTowerData", UserData._myTowerData);

            GameSceneClass._gLobbyUiRoot.RefreshBoardTextColor();
            updateTowerData();
        }

        MGSound._instance.playEff("fx_click_02");

    }
    
    /// <summary>
    /// Adds plusLv levels without checking gold or the level cap, because the popup callbacks pay
    /// before calling it. It then follows the same refresh, cost and save steps as btnLevelUp.
    /// </summary>
    public void LevelUp(int plusLv)
    {
        UserData._myTowerData[eTowerName]._myLv = UserData._myTowerData[eTowerName]._myLv + plusLv;

        if (detailPopupObj != null && detailPopupObj.gameObject.activeSelf)
        {
            UICursorData._pickTowerName = eTowerName;
            detailPopupObj.refreshTowerPopupData();
        }

        var deckNum = UserData._myTowerData[eTowerName]._myDeckNum - 1;
        var changeLv = UserData._myTowerData[eTowerName]._myLv;
        if (deckNum > -1)
        {
            GameSceneClass._gMGGame._gStageManager._equipTowerEn[deckNum].initChar(changeLv);
        }
        
        levelupCost = DBLoader.upgradeDts[6].CostFirst +
                      DBLoader.upgradeDts[6].CostIncrease * (changeLv - 1);

        UserData._myTowerData[eTowerName]._upgradeCost = levelupCost;

        PlayerPrefEx.setDic("_myTowerData", UserData._myTowerData);

        GameSceneClass._gLobbyUiRoot.RefreshBoardTextColor();
        updateTowerData();
    }

    public void ShowLevelUpBtn()
    {
        // Hands the popup the callbacks it invokes for its two bulk options and when it ends.
        GameSceneClass._gLevelUpBtn.OnShow(levelupOnBtnObj.transform.position, eTowerName,
            OnCallbackLv10, OnCallbackLv100, OnCallBackEnd, levelupOnBtnObj.name);
    }

    private void OnCallBackEnd()
    {
        _btnCnt = 0;
    }

    private void OnCallbackLv10()
    {
        GameSceneClass._gUiCurrency.UpdateGold(-GameSceneClass._gLevelUpBtn._priceLv10);
        LevelUp(GameSceneClass._gLevelUpBtn._upCnt10);
        // The popup stays open only when the bulk option granted exactly 10 levels; any other
        // count closes it.
        if (GameSceneClass._gLevelUpBtn._upCnt10 != 10)
            GameSceneClass._gLevelUpBtn.OnClose();
    }

    private void OnCallbackLv100()
    {
        GameSceneClass._gUiCurrency.UpdateGold(-GameSceneClass._gLevelUpBtn._priceLv100);
        LevelUp(GameSceneClass._gLevelUpBtn._upCnt100);
        GameSceneClass._gLevelUpBtn.OnClose();
    }

    public void btnClickEquip()
    {
        // Sets the picked tower and hides both popups. It moves the top bar to first sibling,
        // which Unity UI draws behind its later siblings, then hands over to the lobby's
        // shadow-window handler.
        UICursorData._pickTowerName = (ePrefabs) Enum.Parse(typeof(ePrefabs), gameObject.name);

        GameSceneClass._gLobbyUiRoot.towerDetailPopupObj.SetActive(false);
        GameSceneClass._gLobbyUiRoot.subPopupObj.SetActive(false);

        GameSceneClass._gTopBarUiRoot.transform.SetAsFirstSibling();

        GameSceneClass._gLobbyUiRoot.btnClickBackShadowWindow();

        MGSound._instance.playEff("fx_click_02");
    }

    void btnClickRemove()
    {
        UICursorData._pickTowerName = (ePrefabs) Enum.Parse(typeof(ePrefabs), gameObject.name);
        // Index -1 goes along with the picked name to the lobby's removeTower. The updateTowerData
        // call afterwards swaps Remove back to Equip once the deck number is cleared.
        UICursorData._pickTowerIdx = -1;

        GameSceneClass._gLobbyUiRoot.removeTower();
        updateTowerData();

        MGSound._instance.playEff("fx_click_02");
    }

    public void OnClickEnhanceUp()
    {
        // The enhance cap comes from GetStageLimitIdx(false), while the level cap uses
        // GetStageLimitIdx(true).
        if (towerEnhanceLv >= Util.GetStageLimitIdx(false))
            return;

        // Star grades 2 and 3 use their own stone columns; any other grade uses NeedStoneCnt.
        double needStone = DBLoader.GetNeedStoneData((int) towerEnhanceLv).NeedStoneCnt;

        if (UserData._myTowerData[eTowerName]._starGrade == 2) //2스타
            needStone = DBLoader.GetNeedStoneData((int) towerEnhanceLv).NeedStoneCnt2;
        else if (UserData._myTowerData[eTowerName]._starGrade == 3) //3스타
            needStone = DBLoader.GetNeedStoneData((int) towerEnhanceLv).NeedStoneCnt3;

        // The price is scaled by the bldg_lab_05 upgrade count times its UpgradeVal and rounded
        // up. For example, 7 stones with 2 upgrades at 0.25 gives ceil(7 × 1.5) = ceil(10.5) = 11.
        // SetEnhanceUI repeats this formula, so both must change together.
        var upgradeValue = UserTownData.GetUpgradeCnt("bldg_lab_05") * DBLoader.GetBldgData("bldg_lab_05").UpgradeVal;
        var enhanceStonePrice = Math.Ceiling(needStone * (1 + upgradeValue));

        // With too few stones, nothing changes and no sound plays.
        if (UserData._myRealEnhanceStone >= enhanceStonePrice)
        {
            UICursorData._pickTowerName = eTowerName;
            GameSceneClass._gUiCurrency.UpdateEnhanceStone(-enhanceStonePrice);
            UserData._myTowerData[eTowerName]._enhanceLv++;

            // updateTowerData rereads _enhanceLv into towerEnhanceLv, so the button then shows the
            // next level's price.
            updateTowerData();
            detailPopupObj.refreshTowerPopupData(null, false);
            GameSceneClass._gLobbyUiRoot.RefreshBoardTextColor();

            MGSound._instance.playEff("gt_sfx_main_levelup");
        }
    }

    /// <summary>
    /// Shows the stone price for the next enhance level, using the same formula as
    /// OnClickEnhanceUp. It then picks the sprite and color: MAX at the cap, the enhance sprite
    /// when affordable, and gray with red text otherwise.
    /// </summary>
    public void SetEnhanceUI()
    {
        double needStone = DBLoader.GetNeedStoneData((int) towerEnhanceLv).NeedStoneCnt;

        if (UserData._myTowerData[eTowerName]._starGrade == 2) //2스타
            needStone = DBLoader.GetNeedStoneData((int) towerEnhanceLv).NeedStoneCnt2;
        else if (UserData._myTowerData[eTowerName]._starGrade == 3) //3스타
            needStone = DBLoader.GetNeedStoneData((int) towerEnhanceLv).NeedStoneCnt3;

        var upgradeValue = UserTownData.GetUpgradeCnt("bldg_lab_05") * DBLoader.GetBldgData("bldg_lab_05").UpgradeVal;
        var enhanceStonePrice = Math.Ceiling(needStone * (1 + upgradeValue));

        _txtNeedStone.text = Util.GetNumberByKMBT(enhanceStonePrice);

        // At the cap, MAX replaces the price text set just above.
        if (towerEnhanceLv >= Util.GetStageLimitIdx(false))
        {
            _btnEnhance.GetComponent<Image>().sprite = _sprGrayBtn;
            _txtNeedStone.color = Color.red;
            _txtNeedStone.text = "MAX";
        }
        else if (UserData._myRealEnhanceStone >= enhanceStonePrice)
        {
            _btnEnhance.GetComponent<Image>().sprite = MGRes.instance._enhanceBtn;
            _txtNeedStone.color = Color.white;
        }
        else
        {
            _btnEnhance.GetComponent<Image>().sprite = _sprGrayBtn;
            _txtNeedStone.color = Color.red;
        }
    }
}
