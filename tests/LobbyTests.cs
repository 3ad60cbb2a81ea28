/*
 * Drives the lobby screen end to end through GameHost and asserts on the shared static game state.
 * Each test starts the game, clicks lobby buttons, toggles and popups through the roots exposed by
 * GameSceneClass, then checks UserData, UserStageData, values saved through PlayerPrefEx and the
 * visible UI text. Progress is reached by writing the static user data directly and calling
 * GameHost.Reload before asserting on the lobby. The helpers wrap the repeated steps: clicking a
 * button by its eLobbyButtons index, setting gold to an exact total, unlocking the tower tab and
 * building a tower, and counting active units of one kind.
 */
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static GameSceneClass;
using B = UIRootLobby.eLobbyButtons;

public class LobbyTests
{
    /// <summary>
    /// Read from the static root on each access, so a root replaced by GameHost.Reload is picked
    /// up.
    /// </summary>
    static UIRootLobby L { get { return _gLobbyUiRoot; } }

    /// <summary>
    /// Indexes _myButtons by the enum value, so the eLobbyButtons order must line up with the
    /// array.
    /// </summary>
    static void Click(B b)
    {
        GameHost.Click(L._myButtons[(int)b]);
    }

    static UICurrency Cur { get { return _gUiCurrency; } }

    static MGStage Stage { get { return _gMGGame._gStageManager; } }

    /// <summary>
    /// Used for children found with Transform.Find and for popup objects that carry their Button as
    /// a component.
    /// </summary>
    static void Click(GameObject go)
    {
        GameHost.Click(go.GetComponent<Button>());
    }

    /// <summary>
    /// Passes the difference to UpdateGold to reach an exact total, e.g. holding 1000, Gold(99)
    /// passes -901.
    /// </summary>
    static void Gold(double g)
    {
        Cur.UpdateGold(g - UserData._myRealGold);
    }

    // enhancing opens once the last stage is cleared
    static void StartWithLastStageCleared()
    {
        GameHost.Start();
        // The flag is written on the loaded data and reaches the lobby through the Reload that
        // follows.
        UserStageData._stageDataList[49]._clear = true;
        GameHost.Reload();
    }

    static UIShowTowerBtn BuildTower()
    {
        // The tower tab stays non-interactable for a new player; clearing the stage entry at index
        // 2 and reloading unlocks it.
        if (!L.tglTower.interactable)
        {
            UserStageData._stageDataList[2]._clear = true;
            GameHost.Reload();
        }
        // Tap flips the toggle, so it is tapped only when it is off; tapping an already-on tab
        // would not be needed.
        if (!L.tglTower.isOn)
            GameHost.Tap(L.tglTower);
        Click(B.TowerBuild);
        GameHost.Click(_gUIBuildTower._btnBuild);
        Transform grid = L._gridTowerObj.transform;
        // The tests treat the last child of the tower grid as the card that was just built.
        return grid.GetChild(grid.childCount - 1).GetComponent<UIShowTowerBtn>();
    }

    [Fact]
    public void LobbyOpensForANewPlayerWithFirstRewardAndMapTutorial()
    {
        GameHost.Start();
        Assert.Equal(6, L._gridHeroObj.transform.childCount);
        Assert.Equal(0, L._gridTowerObj.transform.childCount);
        Assert.Equal("1", L._gateLevelText.text);
        Assert.Equal("100", L._upgradeGateText.text);
        Assert.False(L.tglTower.interactable);
        Assert.Contains("Stage 22", L._txtIflock.text);
        Assert.Contains("Stage 50", L._txtChamplock.text);
        Assert.Equal(1000, UserData._myRealGold);
        Assert.Equal(1, PlayerPrefEx.getInt("_FirstReward"));
        Assert.True(_gUIMapTutorial._goPages[(int)eMapTutorial.First].activeSelf);

        // On a reload the tutorial moves on to the BowMan page while gold stays 1000, so the first
        // reward is not paid a second time.
        GameHost.Reload();
        Assert.Equal(1000, UserData._myRealGold);
        Assert.True(_gUIMapTutorial._goPages[(int)eMapTutorial.BowMan].activeSelf);
    }

    [Fact]
    public void ClearedStagesOpenTabsAndGiveTheirHeroOnce()
    {
        GameHost.Start();
        // Clearing the entries at index 2 and 9 unlocks the tower tab and grants Warrior; the
        // second reload checks the popup does not return and the deck stays at two heroes.
        UserStageData._stageDataList[2]._clear = true;
        UserStageData._stageDataList[9]._clear = true;
        GameHost.Reload();
        Assert.False(L._tabLockTowerObj.activeSelf);
        Assert.True(L._heroGetPopupObj.gameObject.activeSelf);
        Assert.Equal("Warrior", L._heroGetPopupObj._heroNameText.text);
        Assert.Contains(ePrefabs.Warrior, UserData._myHeroDeckList);
        Assert.True(L.heroFaceImgObjs[1].gameObject.activeSelf);

        GameHost.Reload();
        Assert.False(L._heroGetPopupObj.gameObject.activeSelf);
        Assert.Equal(2, UserData._myHeroDeckList.Count);
    }

    [Fact]
    public void GateUpgradePaysGoldRaisesLevelHpAndOpensSlots()
    {
        GameHost.Start();
        // One gate upgrade costs 100, 1000 - 100 = 900; the next price is 150 and the HP text is
        // the base entity's HP formatted with GetNumberByKMBT.
        Click(B.UpgradeGate);
        Assert.Equal(900, UserData._myRealGold);
        Assert.Equal("2", L._gateLevelText.text);
        Assert.Equal("150", L._upgradeGateText.text);
        Assert.Equal(Util.GetNumberByKMBT(((CONCharacter)Stage._baseEn[0])._myCurHP), L._gateHpText.text);
        Assert.True(L._myButtons[(int)B.PickTop1].gameObject.activeSelf);
    }

    [Fact]
    public void GateAndLockedMinionRefusedShortOfGoldAndGateStopsAtTheCap()
    {
        GameHost.Start();
        // 99 gold is one short of the 100 price, so neither the level nor the gold changes.
        Gold(99);
        Click(B.UpgradeGate);
        Assert.Equal(1, UserData._GateLevel);
        Assert.Equal(99, UserData._myRealGold);

        Gold(1000000);
        // The third minion cell stays at level 1 even with a million gold.
        GameHost.Click(L._minionCellList[2]._btnLevelUp);
        Assert.Equal(1, UserData._BombManData.lv);
        // Twelve clicks run past the cap: the level stops at 10, the price reads MAX and the last
        // slot button appears.
        for (int i = 0; i < 12; i++)
            Click(B.UpgradeGate);
        Assert.Equal(10, UserData._GateLevel);
        Assert.Equal("MAX", L._upgradeGateText.text);
        Assert.True(L._myButtons[(int)B.PickBottom3].gameObject.activeSelf);
    }

    [Fact]
    public void GateEnhancePaysStonesWithTheLabFactorAndStopsAtTheCap()
    {
        GameHost.Start();
        // With no stones the enhance click changes nothing.
        Click(B.GateEnhance);
        Assert.Equal(0, UserData._myGateData.enhanceLv);

        // With the lab upgrade count set to 10 and 100 stones, one enhance leaves 91, a cost of 9.
        UserTownData.SetUpgradeCnt("bldg_lab_05", 10);
        Cur.UpdateEnhanceStone(100);
        Click(B.GateEnhance);
        Assert.Equal(91, UserData._myRealEnhanceStone);
        Assert.Equal("1", L._baseEnhanceLvText.text);

        // Forcing the enhance level to the stage limit and refreshing prices makes the price read
        // MAX, and a further click spends nothing.
        UserData._myGateData.enhanceLv = Util.GetStageLimitIdx(false);
        L.refreshUpgradePrice();
        Click(B.GateEnhance);
        Assert.Equal("MAX", L._baseEnhanceNeedNumText.text);
        Assert.Equal(91, UserData._myRealEnhanceStone);
    }

    [Fact]
    public void LevelUpPopupPricesNearTheCapBuysAndCloses()
    {
        GameHost.Start();
        UILevelUp up = _gLevelUpBtn;
        // At gate level 2 the popup offers the 8 levels left before the cap of 10 for 2,600, shown
        // red because 900 gold is short.
        Click(B.UpgradeGate);
        GameHost.RunFrames(2);
        Assert.True(up.gameObject.activeSelf);
        Assert.Equal("8 UPGRADE", up._txtTitle10.text);
        Assert.Equal("2,600", up._txtLv10.text);
        Assert.Equal(Color.red, up._txtLv10.color);

        // After SettingTextColor the price turns white; buying leaves 3000 - 2600 = 400 and the
        // popup hides itself within ten frames.
        Gold(3000);
        up.SettingTextColor();
        Assert.Equal(Color.white, up._txtLv10.color);
        Click(up.transform.Find("10LvButton").gameObject);
        Assert.Equal(10, UserData._GateLevel);
        Assert.Equal(400, UserData._myRealGold);
        GameHost.RunFrames(10);
        Assert.False(up.gameObject.activeSelf);
    }

    [Fact]
    public void LevelUpPopupForMinionsHeroesAndTowers()
    {
        GameHost.Start();
        // Two bowman levels reached by one click; the 100-level button is clamped to the 58 levels
        // left, 2 + 58 = 60, after which the cell shows MAX.
        UserStageData._bestStageIdx = 5;
        Gold(1000000);
        UILevelUp up = _gLevelUpBtn;
        UILobbyMinionCell bow = L._minionCellList[0];
        GameHost.Click(bow._btnLevelUp);
        GameHost.RunFrames(2);
        Assert.Equal(2, UserData._BowManData.lv);
        Assert.Equal("10 UPGRADE", up._txtTitle10.text);
        Assert.Equal("1,600", up._txtLv10.text);
        Assert.Equal("58 UPGRADE", up._txtTitle100.text);
        Click(up.transform.Find("100LvButton").gameObject);
        Assert.Equal(60, UserData._BowManData.lv);
        Assert.Equal("MAX", bow._txtPrice.text);

        UIShowHeroBtn paladin = L._heroBtnList[0];
        GameHost.Tap(L.tglHero);
        // The card click adds one level and the 10-level button ten more, 1 + 1 + 10 = 12.
        Click(paladin.levelupOnBtnObj);
        Click(up.transform.Find("10LvButton").gameObject);
        Assert.Equal(12, UserData._myHeroData[ePrefabs.Paladin]._myLv);

        UIShowTowerBtn tower = BuildTower();
        Click(tower.levelupOnBtnObj);
        GameHost.RunFrames(2);
        Assert.Equal("10 UPGRADE", up._txtTitle10.text);
        // Selecting another object closes the tower popup; tapping the card again reopens it, so
        // no pending close is left to hide it.
        EventSystem.current.SetSelectedGameObject(L.gameObject);
        GameHost.RunFrames(10);
        Assert.False(up.gameObject.activeSelf);
        Click(tower.levelupOnBtnObj);
        GameHost.RunFrames(10);
        Assert.True(up.gameObject.activeSelf); // one close per tap away, none left over
    }

    static int OnField(ePrefabs kind)
    {
        int n = 0;
        // Null slots and inactive entities are skipped, so only units visible on the field are
        // counted.
        foreach (CONEntity e in _gMGGame._gTeamManager._entityList)
            n += e != null && e.gameObject.activeSelf && e._myKind == kind ? 1 : 0;
        return n;
    }

    [Fact]
    public void MinionLevelUpsPlaceTheirNewUnitsAsAReloadWould()
    {
        GameHost.Start();
        // The barrack count is set and reloaded before any level-up so the reload at the end
        // starts from the same town data.
        UserTownData.SetUpgradeCnt("bldg_barrack_01", 1);
        GameHost.Reload();
        UserStageData._bestStageIdx = 5;
        Gold(1000000);
        GameHost.Click(L._minionCellList[0]._btnLevelUp);
        GameHost.Click(L._minionCellList[0]._btnLevelUp);
        GameHost.Click(L._minionCellList[1]._btnLevelUp);
        GameHost.RunFrames(2);
        // Footman: one click to 2, then ten more to 12; bowman gets two clicks.
        Click(_gLevelUpBtn.transform.Find("10LvButton").gameObject);
        Assert.Equal(12, UserData._FootManData.lv);
        int bows = OnField(ePrefabs.MinionHumanBow);
        int foots = OnField(ePrefabs.MinionHumanSword);
        Vector3 bow3 = Stage._bowmanEn[2]._myTransform.position;
        Vector3 foot5 = Stage._footManEn[4]._myTransform.position;

        // Counts and positions are taken before the reload and compared after it; the bowman is
        // compared on x and y, the footman on the whole vector.
        GameHost.Reload();
        Assert.Equal(3, bows);
        Assert.Equal(5, foots);
        Assert.Equal(bows, OnField(ePrefabs.MinionHumanBow));
        Assert.Equal(foots, OnField(ePrefabs.MinionHumanSword));
        Assert.Equal(bow3.x, Stage._bowmanEn[2]._myTransform.position.x);
        Assert.Equal(bow3.y, Stage._bowmanEn[2]._myTransform.position.y);
        Assert.Equal(foot5, Stage._footManEn[4]._myTransform.position);
    }

    [Fact]
    public void HeroCardLevelsEnhancesEquipsAndRemoves()
    {
        StartWithLastStageCleared();
        GameHost.Tap(L.tglHero);
        UIShowHeroBtn paladin = L._heroBtnList[0];
        // Paladin is already in the deck, so its equip button is hidden.
        Assert.False(paladin.equipBtnObj.activeSelf);
        Click(paladin.levelupOnBtnObj);
        Assert.Equal("2", paladin.levelText.text);
        // The first hero level costs 120, 1000 - 120 = 880, and the enhance spends all 10 stones.
        Assert.Equal(880, UserData._myRealGold);
        Cur.UpdateEnhanceStone(10);
        GameHost.Click(paladin._btnEnhanceUp);
        Assert.Equal("1", paladin.enhanceLvText.text);
        Assert.Equal(0, UserData._myRealEnhanceStone);
        // Reading the saved dictionary shows the enhance level was written to storage, not just to
        // memory.
        Assert.Equal(1, PlayerPrefEx.getDic<ePrefabs, HeroData>("_myHeroData")[ePrefabs.Paladin]._enhanceLv);

        // Clearing the entry at index 4 puts Hunter in deck slot 1; removing it clears its face
        // icon and the stage's equip slot, and equipping fills both again.
        UserStageData._stageDataList[4]._clear = true;
        GameHost.Reload();
        GameHost.Tap(L.tglHero);
        UIShowHeroBtn hunter = L._heroBtnList[1];
        Click(hunter.removeBtnObj);
        Assert.Equal(new[] { ePrefabs.Paladin }, UserData._myHeroDeckList.ToArray());
        Assert.False(L.heroFaceImgObjs[1].gameObject.activeSelf);
        Assert.Null(Stage._equipHeroEn[1]);
        Assert.True(hunter.equipBtnObj.activeSelf);

        Click(hunter.equipBtnObj);
        Assert.True(hunter.removeBtnObj.activeSelf);
        Assert.True(L.heroFaceImgObjs[1].gameObject.activeSelf);
        Assert.Equal(ePrefabs.Hunter, Stage._equipHeroEn[1]._myKind);
    }

    [Fact]
    public void HeroCardRefusesShortGoldOrStonesOpensGuildWhenTownIsOpenAndDeckHoldsFive()
    {
        StartWithLastStageCleared();
        GameHost.Tap(L.tglHero);
        UIShowHeroBtn paladin = L._heroBtnList[0];
        // 50 gold is below the 120 level price and no stones are held, so both clicks leave
        // Paladin unchanged.
        Gold(50);
        Click(paladin.levelupOnBtnObj);
        GameHost.Click(paladin._btnEnhanceUp);
        Assert.Equal(1, UserData._myHeroData[ePrefabs.Paladin]._myLv);
        Assert.Equal(0, UserData._myHeroData[ePrefabs.Paladin]._enhanceLv);

        // Tapping a locked hero does not open the town until the entry at index 14 is cleared and
        // _TownOpen is set to 2; then it opens the guild popup.
        GameHost.Click(L._heroBtnList[1].lockHeroBtn);
        Assert.False(_gTownUiRoot._goTownLayout.activeSelf);
        UserStageData._stageDataList[14]._clear = true;
        UserData._TownOpen = 2;
        GameHost.Reload();
        GameHost.Tap(L.tglHero);
        GameHost.Click(L._heroBtnList[1].lockHeroBtn);
        UIRootTown town = _gTownUiRoot;
        Assert.True(town._goTownLayout.activeSelf);
        Assert.True(town._basePopup[1].gameObject.activeSelf);
        Assert.Equal("bldg_guild", town._basePopup[1]._bldg.GetBldgData().IndexName);

        Click(_gTownSubUi.gameObject);
        // Card names are parsed as ePrefabs to mark every hero owned; switching tabs away and back
        // refreshes the cards.
        foreach (UIShowHeroBtn h in L._heroBtnList)
            UserData._myHeroData[(ePrefabs)System.Enum.Parse(typeof(ePrefabs), h.name)]._bOwned = true;
        GameHost.Tap(L.tglBase);
        GameHost.Tap(L.tglHero);
        // Five more equips after Paladin stop at five heroes, leaving FrostMage out.
        for (int i = 1; i < 6; i++)
            Click(L._heroBtnList[i].equipBtnObj);
        Assert.Equal(5, UserData._myHeroDeckList.Count);
        Assert.DoesNotContain(ePrefabs.FrostMage, UserData._myHeroDeckList);
    }

    [Fact]
    public void ALockedHerosCardCantBeEquipped()
    {
        GameHost.Start();
        GameHost.Tap(L.tglHero);
        UIShowHeroBtn warrior = L._heroBtnList.Find(h => h.name == "Warrior");
        Assert.True(warrior.equipBtnObj.activeInHierarchy);
        // The test expects GameHost.Click to throw InvalidOperationException on this button and
        // the deck to stay without Warrior.
        Assert.Throws<System.InvalidOperationException>(() => Click(warrior.equipBtnObj));
        Assert.DoesNotContain(ePrefabs.Warrior, UserData._myHeroDeckList);
    }

    [Fact]
    public void TowerCardLevelsEnhancesByStarEquipsIntoASlotAndRemoves()
    {
        StartWithLastStageCleared();
        Click(B.UpgradeGate);
        Cur.UpdateWood(1000);
        Cur.UpdateJewel(1000);
        UIShowTowerBtn t1 = BuildTower();
        UIShowTowerBtn t2 = BuildTower();
        // Two builds take 100 of the 1000 wood, and the second card asks 20 stones.
        Assert.Equal(900, UserData._myWood);
        Assert.Equal("20", t2._txtNeedStone.text);

        Gold(1000);
        Click(t1.levelupOnBtnObj);
        Assert.Equal("2", t1.levelText.text);
        // Tower level-up costs 150, 1000 - 150 = 850.
        Assert.Equal(850, UserData._myRealGold);
        Cur.UpdateEnhanceStone(25);
        // Of the 25 stones, Tower_2 takes 20; the 5 left are not enough for Tower_1, which stays
        // at 0.
        GameHost.Click(t2._btnEnhance);
        GameHost.Click(t1._btnEnhance);
        Assert.Equal(1, UserData._myTowerData[ePrefabs.Tower_2]._enhanceLv);
        Assert.Equal(0, UserData._myTowerData[ePrefabs.Tower_1]._enhanceLv);
        Assert.Equal(5, UserData._myRealEnhanceStone);

        // Equip enters placement mode with the shadow shown, and PickTop1 places Tower_1 in slot 0
        // at a fixed world position.
        Click(t1.equipBtnObj);
        Assert.True(L._towerEquipShadowObj.activeSelf);
        Click(B.PickTop1);
        CONEntity en = Stage._equipTowerEn[0];
        Assert.Equal(ePrefabs.Tower_1, en._myKind);
        Assert.Equal(new Vector3(-2.26f, 7.35f, 11f), en._myTransform.position);
        Assert.True(t1.removeBtnObj.activeSelf);

        // Removing writes None into the deck slot and deactivates the placed entity.
        Click(t1.removeBtnObj);
        Assert.Equal(ePrefabs.None, UserData._myTowerDeckList[0]);
        Assert.False(en.gameObject.activeSelf);
        Assert.True(t1.equipBtnObj.activeSelf);

        // Switching tabs away and back refreshes the cost text, which turns red with no gold.
        Gold(0);
        GameHost.Tap(L.tglBase);
        GameHost.Tap(L.tglTower);
        Assert.Equal(Color.red, t1.levelupOnCostText.color);
    }

    [Fact]
    public void TabsMoveTheFrameAndLobbyButtonsOpenTheirPopups()
    {
        GameHost.Start();
        // Closing the popup screen slides the frame to x 490; the hero tab slides it to -5 over
        // five frames.
        Click(L.popupCloseScreenObj);
        GameHost.RunFrames(5);
        Assert.Equal(490f, L.mainFrameObj.transform.localPosition.x);
        GameHost.Tap(L.tglHero);
        GameHost.RunFrames(5);
        Assert.Equal(-5f, L.mainFrameObj.transform.localPosition.x);

        UserStageData._stageDataList[2]._clear = true;
        // The wave index is set to the return wave so the Return button can open its popup.
        UserData._myWaveData.idx = DBLoader.extraValDts[0].ReturnWave;
        GameHost.Reload();
        GameHost.Tap(L.tglTower);
        // Each sort click advances the mode 1, 2, then back to 0.
        for (int i = 1; i <= 3; i++)
        {
            Click(B.TowerSort);
            Assert.Equal(i % 3, L.towerConViewObj._sortMode);
        }
        Click(B.TowerBuild);
        Assert.True(_gUIBuildTower.gameObject.activeSelf);
        Click(B.Battle);
        Assert.True(_gUIMap.gameObject.activeSelf);
        Click(B.Return);
        Assert.True(L._returnPopupObj.activeSelf);

        // With _FirstReturn set the infinity badge shows; opening each popup hides its badge and
        // sets _champNewIcon to 1.
        UserData._FirstReturn = 1;
        GameHost.Reload();
        Assert.True(L._btnIfNew.activeSelf);
        Click(L._btnIf);
        Assert.True(_gUIInfinityPopup.gameObject.activeSelf);
        Assert.False(L._btnIfNew.activeSelf);
        Click(L._btnBoss);
        Assert.True(_gUIBossPopup.gameObject.activeSelf);
        Assert.False(L._btnChampNew.activeSelf);
        Assert.Equal(1, UserStageData._champNewIcon);
    }

    [Fact]
    public void TimedRewardGivesWoodAndOreAndTownPushIsSentOnce()
    {
        GameHost.Start();
        // Prize 0 gives 200 wood and 200 jewel and schedules its push LocalPushRewardTime seconds
        // ahead.
        NiobiumStudios.TimedRewards.instance.ClaimPrize(0);
        Assert.Equal(200, UserData._myWood);
        Assert.Equal(200, UserData._myJewel);
        Assert.Equal(Environments.LocalPushRewardTime, NotificationManager.sent[0].delay.TotalSeconds);

        int now = Util.GetUnixTime();
        // Building slots 1 to 3 end in 5000, 100 and 3000 seconds and slot 0 in 4000.
        int[] ends = { now + 5000, now + 100, now + 3000 };
        for (int i = 0; i < 3; i++)
        {
            Bldg b = new Bldg();
            b.CopyData(DBLoader.bldgDts[i + 1]);
            b._bldgNo = i + 1;
            b._endTime = ends[i];
            UserData._myBldgData[i + 1] = b;
        }
        UserData._myBldgData[0]._endTime = now + 4000;
        // Two checks add just two more pushes, near 3000 and 4000 seconds, so a repeated check
        // sends no duplicates.
        L.TownLocalPushCheck();
        L.TownLocalPushCheck();
        Assert.Equal(3, NotificationManager.sent.Count);
        Assert.InRange(NotificationManager.sent[1].delay.TotalSeconds, 2990, 3000);
        Assert.InRange(NotificationManager.sent[2].delay.TotalSeconds, 3990, 4000);
    }

    [Fact]
    public void TestBuildToolsSetValuesAndDeleteTheSave()
    {
        GameHost.Start();
        // A TEST build type shows the test panel after reload; each button writes the input count
        // 3 into its saved value.
        DBLoader.gameVersionDts[0].BuildType = "TEST";
        GameHost.Reload();
        Assert.True(L._waveTestObj.activeSelf);
        Transform t = L._waveTestObj.transform;
        L._testCntInput.text = "3";
        foreach (string b in new[] { "GoldButton", "ResButton", "StoneButton", "KeyButton", "StaminaButton" })
            Click(t.Find(b).gameObject);
        Assert.Equal(3, PlayerPrefEx.getClass("_myRealGold", 0.0));
        Assert.Equal(3, PlayerPrefEx.getInt("_myWood"));
        Assert.Equal(3, PlayerPrefEx.getClass("_myRealEnhanceStone", 0.0));
        Assert.Equal(3, UserItemData._keyCnt);
        Assert.Equal(3, UserStageData._staminaCnt);

        // Delete removes the saved hero data key.
        Click(t.Find("DeleteSaveButton").gameObject);
        Assert.False(PlayerPrefs.HasKey("_myHeroData"));
    }

    [Fact]
    public void FirstRewardPopupGrantsAndNotifiesAndHeroGetPopupCloses()
    {
        GameHost.Start();
        UIPopupFirstReward fr = L._firstRewardPopupObj.GetComponent<UIPopupFirstReward>();
        // Closing the first reward adds 1000 gold and 200 wood and opens the notify popup on the
        // bowman level-up icon.
        fr.gameObject.SetActive(true);
        GameHost.Click(fr._closeBtn);
        Assert.Equal(2000, UserData._myRealGold);
        Assert.Equal(200, UserData._myWood);
        Assert.False(fr.gameObject.activeSelf);

        UIPopupNotify n = L._notifyPopupObj;
        Assert.True(n.gameObject.activeSelf);
        Assert.True(n._notifyIcons[(int)eTutorialKind.BowmanLvup].activeSelf);
        // Closing the notify slides it to y -350 within a second and then hides it.
        GameHost.RunSeconds(1);
        GameHost.Click(n._closeBtn);
        GameHost.RunSeconds(1);
        Assert.Equal(-350f, n._mainTrm.localPosition.y);
        Assert.False(n.gameObject.activeSelf);

        L._heroGetPopupObj.gameObject.SetActive(true);
        L._heroGetPopupObj.updateHeroGetPopup(ePrefabs.Monk);
        Assert.Equal("Monk", L._heroGetPopupObj._heroNameText.text);
        // The hero popup closes itself within 5.2 seconds, switches to the hero tab and shows the
        // hero level-up notify icon.
        GameHost.RunSeconds(5.2f);
        Assert.False(L._heroGetPopupObj.gameObject.activeSelf);
        Assert.True(L.tglHero.isOn);
        Assert.True(n._notifyIcons[(int)eTutorialKind.HeroLvup].activeSelf);
    }
}
