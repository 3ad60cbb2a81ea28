/*
 * Drives the town screen: unlocking it, building on slots, waiting out construction, buying
 * building upgrades, and resources brought by workers. Helpers set up a player with the town open
 * and hire workers by setting upgrade counts before a reload. Elapse finishes construction by
 * moving end times into the past, and Build places and levels a building by repeating the slot,
 * buy and wait sequence. Tests assert on UserData, PlayerPrefEx saves and town UI texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TownTests
{
    /// <summary>
    /// Re-read on each use, so after Reload it returns the current town root.
    /// </summary>
    static UIRootTown Town { get { return GameSceneClass._gTownUiRoot; } }

    static Button Btn(Component parent, string name)
    {
        return parent.transform.Find(name).GetComponent<Button>();
    }

    /// <summary>
    /// Lets tests pass a GameObject as the parent; it delegates to the Component overload.
    /// </summary>
    static Button Btn(GameObject parent, string name)
    {
        return Btn(parent.transform, name);
    }

    static void Rich()
    {
        // Grants 100,000 gold, 10,000 wood and 10,000 jewels through the currency bar's update
        // methods.
        GameSceneClass._gUiCurrency.UpdateGold(100000);
        GameSceneClass._gUiCurrency.UpdateWood(10000);
        GameSceneClass._gUiCurrency.UpdateJewel(10000);
    }

    // a player who cleared stage 15 and the town tutorial
    static void UnlockTown()
    {
        // Index 14 is the stage-15 entry, and _TownOpen 2 marks the tutorial done. The reload
        // rebuilds the UI from these values.
        UserStageData._stageDataList[14]._clear = true;
        UserData._TownOpen = 2;
        GameHost.Reload();
    }

    // such a player, in the town
    static void StartInTown()
    {
        GameHost.Start();
        UnlockTown();
        GameHost.Click(GameSceneClass._gTownSubUi.GetComponent<Button>());
    }

    // the construction time passes
    static void Elapse()
    {
        // Any building with an end time above 0 gets one second in the past; entries at 0 are left
        // alone. Half a second of running lets the town notice completion.
        foreach (Bldg b in UserData._myBldgData.Values)
        {
            if (b._endTime > 0)
                b._endTime = Util.GetUnixTime() - 1;
        }
        GameHost.RunSeconds(0.5f);
    }

    static Bldg Build(string name, int slot, int level)
    {
        Button s = Town._slots[slot].GetComponent<Button>();
        // Each pass adds one level. The first pass picks the building from the list and clicks the
        // slot again after buying. Later passes reach the buy button by clicking the slot alone.
        for (int i = 0; i < level; i++)
        {
            GameHost.Click(s);
            if (i == 0)
                GameHost.Click(Btn(Town._goBuildList, name));
            GameHost.Click(Btn(Town._basePopup[1], "BuyButton"));
            if (i == 0)
                GameHost.Click(s);
            Elapse();
        }
        return Town._slots[slot]._bldg;
    }

    static UITownCell Cell(int i)
    {
        return Town._basePopup[1]._sidePopup._cellList[i].GetComponent<UITownCell>();
    }

    // the town tutorial done and two workers hired
    static void TwoWorkers()
    {
        GameHost.Start();
        // Workerhut_02 at count 2 is set before UnlockTown's reload, so the town loads with two
        // workers.
        UserTownData.SetUpgradeCnt("bldg_workerhut_02", 2);
        UnlockTown();
    }

    [Fact]
    public void WorkersBringWoodAndOreEveryWorkerTime()
    {
        TwoWorkers();
        int wood = UserData._myWood;
        int ore = UserData._myJewel;
        // Moving the worker timer back three WorkerTime periods brings 3 × 2 workers = 6 wood and
        // 6 jewels in one frame. The jewel total is saved, and the wood text is comma-formatted. A
        // second frame adds nothing.
        UserTownData._workerTime -= 3 * DBLoader.extraValDts[0].WorkerTime;
        GameHost.RunFrames(1);
        Assert.Equal(wood + 6, UserData._myWood);
        Assert.Equal(ore + 6, PlayerPrefEx.getInt("_myJewel"));
        Assert.Equal(Util.GetThousandCommaText(wood + 6), GameSceneClass._gUiCurrency._woodText.text);
        GameHost.RunFrames(1);
        Assert.Equal(wood + 6, UserData._myWood);
    }

    [Fact]
    public void WorkersGatherWhileThePlayerIsAway()
    {
        TwoWorkers();
        SaveTests.QuitYes();
        int wood = UserData._myWood;
        // The saved leave time is moved back two periods before reopening, so the away gain is 2 ×
        // 2 = 4 wood.
        PlayerPrefEx.setInt("_outTime", PlayerPrefEx.getInt("_outTime") - 2 * DBLoader.extraValDts[0].WorkerTime);
        GameHost.Reopen();
        Assert.Equal(wood + 4, UserData._myWood);
        Assert.Equal(Util.GetThousandCommaText(wood + 4), GameSceneClass._gUiCurrency._woodText.text);
        GameHost.Click(GameSceneClass._gTownSubUi.GetComponent<Button>());
        Assert.Equal("2", GameSceneClass._gTownSubUi._txtWorker.text);
    }

    [Fact]
    public void BuildingCostsShowInTheInfoPopupAndArePaidOnBuy()
    {
        StartInTown();
        GameHost.Click(Town._slots[2].GetComponent<Button>());
        GameHost.Click(Btn(Town._goBuildList, "bldg_storage"));
        UITownBasePopup p = Town._basePopup[1];
        // A storage costs 1,000 gold, 100 wood and 100 jewels and takes 00:01:12, which is 72 s.
        Assert.Equal(new[] { "1,000", "100", "100", "00:01:12" }, new[] { p._txtNeedGold.text, p._txtNeedWood.text, p._txtNeedJewel.text, p._txtNeedTime.text });

        // With zero gold the buy is refused, the gold cost turns red, and slot 2 gets no building.
        UserData._myRealGold = 0;
        GameHost.Click(Btn(p, "BuyButton"));
        Assert.Equal(Color.red, p._txtNeedGold.color);
        Assert.False(UserData._myBldgData.ContainsKey(2));

        // Gold was zeroed, so after Rich and the buy exactly 99,000 remains. The end time lies
        // 71–72 s ahead, allowing one clock tick.
        Rich();
        int wood = UserData._myWood;
        int ore = UserData._myJewel;
        GameHost.Click(Btn(p, "BuyButton"));
        Assert.Equal(99000, UserData._myRealGold);
        Assert.Equal(wood - 100, UserData._myWood);
        Assert.Equal(ore - 100, UserData._myJewel);
        Assert.InRange(UserData._myBldgData[2]._endTime - Util.GetUnixTime(), 71, 72);
        Assert.False(p.gameObject.activeSelf);

        // While slot 2 is under construction, clicking it twice and pressing buy again charges
        // nothing.
        GameHost.Click(Town._slots[2].GetComponent<Button>());
        GameHost.Click(Town._slots[2].GetComponent<Button>());
        GameHost.Click(Btn(p, "BuyButton"));
        Assert.Equal(99000, UserData._myRealGold);
    }

    [Fact]
    public void CostsGrowRoundedByLevelAndAreFreeAtMaxAndForTheFirstWorkerHut()
    {
        GameHost.Start();
        Bldg hall = UserData._myBldgData[0];
        hall._upgradeCnt = 2;
        // A hall at count 2 costs 2300 gold, 230 wood, 230 jewels and 86 s, with no stones.
        // Setting _buildInstantly makes the time 0, and at count 10 all three costs sum to 0.
        Assert.Equal(new[] { 2300, 230, 230, 86, 0 }, new[] { hall.GetNeedGold(), hall.GetNeedWood(), hall.GetNeedJewel(), hall.GetNeedTime(), hall.GetNeedStone() });
        UserData._buildInstantly = 1;
        Assert.Equal(0, hall.GetNeedTime());
        hall._upgradeCnt = 10;
        Assert.Equal(0, hall.GetNeedGold() + hall.GetNeedWood() + hall.GetNeedJewel());

        // A fresh worker hut copied from its data costs no resources but still takes 3 s.
        Bldg hut = new Bldg();
        hut.CopyData(DBLoader.GetBldgData("bldg_workerhut"));
        Assert.Equal(0, hut.GetNeedGold() + hut.GetNeedWood() + hut.GetNeedJewel());
        Assert.Equal(3, hut.GetNeedTime());
    }

    [Fact]
    public void ABuildingOnTheMapCountsDownAndThenShowsItsLevel()
    {
        StartInTown();
        Rich();
        // The pending notification value 2 is expected to drop to 0 once construction finishes.
        UserData._bldgLocalPush = 2;
        GameHost.Click(Town._slots[3].GetComponent<Button>());
        GameHost.Click(Btn(Town._goBuildList, "bldg_storage"));
        GameHost.Click(Btn(Town._basePopup[1], "BuyButton"));
        GameHost.Click(Town._slots[3].GetComponent<Button>());
        // Under construction, the map building shows its gauge, the "LV0 " label and the "default"
        // skin.
        Building b = Town._buildings[3];
        Assert.True(b._goGage.activeSelf);
        Assert.Equal("LV0 " + Global.getText("bldg_storage"), b._txtName.text);
        Assert.Equal("default", b._spineBldg.initialSkinName);

        // 72 − 30 leaves about 42 s on the gauge after half a second of running.
        b._bldg._endTime -= 30;
        GameHost.RunSeconds(0.5f);
        Assert.Contains(b._txtGageTime.text, new[] { "00:00:42", "00:00:41" }); // the wall clock may tick once since the buy

        // Wood is set to 555 before completion, and after completion the currency bar shows "555".
        UserData._myWood = 555;
        Elapse();
        Assert.False(b._goGage.activeSelf);
        Assert.Equal("LV1 " + Global.getText("bldg_storage"), b._txtName.text);
        Assert.Equal("Lv_1", b._spineBldg.initialSkinName);
        Assert.Equal(0, UserData._bldgLocalPush);
        Assert.Equal("555", GameSceneClass._gUiCurrency._woodText.text);
    }

    [Fact]
    public void ASlotClickOpensItsBuildingOrTheBuildList()
    {
        StartInTown();
        Rich();
        // After closing the popup, clicking slot 4 reopens _basePopup[1] bound to the same Bldg
        // object that Build returned.
        Bldg lab = Build("bldg_lab", 4, 1);
        Town._basePopup[1].OnClose();
        GameHost.Click(Town._slots[4].GetComponent<Button>());
        Assert.True(Town._basePopup[1].gameObject.activeSelf);
        Assert.Same(lab, Town._basePopup[1]._bldg);
        Assert.Equal("LV1 " + Global.getText("bldg_lab"), Town._basePopup[1]._txtName.text);

        // Slot 0, the town hall, uses _basePopup[0], and its label matches the map building's
        // label.
        GameHost.Click(Town._slots[0].GetComponent<Button>());
        Assert.Equal("LV1 " + Global.getText("bldg_townhall"), Town._basePopup[0]._txtName.text);
        Assert.Equal(Town._buildings[0]._txtName.text, Town._basePopup[0]._txtName.text);

        // Clicking the empty slot 7 shows the build list again after it was hidden.
        Town._goBuildList.SetActive(false);
        GameHost.Click(Town._slots[7].GetComponent<Button>());
        Assert.True(Town._goBuildList.activeSelf);
    }

    [Fact]
    public void UpgradeCellsAreLockedByLevelAndBuyingRaisesTheCount()
    {
        StartInTown();
        Rich();
        Build("bldg_lab", 1, 1);
        GameHost.Click(Town._slots[1].GetComponent<Button>());
        // A level-1 lab has five upgrade cells. Cell 1 needs LV2, so buying it is refused.
        Assert.Equal(5, Town._basePopup[1]._sidePopup._cellList.Count);
        Assert.True(Cell(1)._needLevelObj.activeSelf);
        Assert.Equal("LV2 " + Global.getText("UI_NeedUpgrade"), Cell(1)._txtNeedLevel.text);

        GameHost.Click(Cell(1)._btnBuy);
        Assert.Equal(0, UserTownData.GetUpgradeCnt("bldg_lab_02"));

        double gold = UserData._myRealGold;
        // Cell 0 costs 1000 gold, shows "1/10", saves the new gold under "_myRealGold" as a
        // double, and quotes "1,500" for the next step.
        GameHost.Click(Cell(0)._btnBuy);
        Assert.Equal(1, UserTownData.GetUpgradeCnt("bldg_lab_01"));
        Assert.Equal("1/10", Cell(0)._txtUpCnt.text);
        Assert.Equal(gold - 1000, UserData._myRealGold);
        Assert.Equal(UserData._myRealGold, PlayerPrefEx.getClass("_myRealGold", 0.0));
        Assert.Equal("1,500", Cell(0)._txtNeedGold.text);

        // With zero gold, CellReset refreshes the cells and the buy is refused, keeping the count
        // at 1.
        UserData._myRealGold = 0;
        Town._basePopup[1]._sidePopup.CellReset();
        GameHost.Click(Cell(0)._btnBuy);
        Assert.Equal(1, UserTownData.GetUpgradeCnt("bldg_lab_01"));
    }

    [Fact]
    public void TheGuildHiresTheFrostMageAndShowsComingSoon()
    {
        StartInTown();
        Rich();
        Build("bldg_guild", 2, 1);
        GameHost.Click(Town._slots[2].GetComponent<Button>());
        // A level-1 guild lists three cells, and cell 1 shows the coming-soon text.
        Assert.Equal(3, Town._basePopup[1]._sidePopup._cellList.Count);
        Assert.Equal(Global.getText("UI_Lobby_Comming"), Cell(1)._txtNeedLevel.text);

        // Buying cell 0 owns FrostMage, sets guild_03 to 1, grays the button and unlocks the lobby
        // hero card.
        GameHost.Click(Cell(0)._btnBuy);
        Assert.True(UserData._myHeroData[ePrefabs.FrostMage]._bOwned);
        Assert.Equal(1, UserTownData.GetUpgradeCnt("bldg_guild_03"));
        Assert.Same(Cell(0)._btnGray, Cell(0)._btnBuy.GetComponent<Image>().sprite);
        UIShowHeroBtn card = GameSceneClass._gLobbyUiRoot._heroBtnList.Find(h => h.name == "FrostMage");
        Assert.False(card.lockObj.activeSelf);
    }

    [Fact]
    public void BarrackTabTwoNeedsLevelTwoAndBarrack02NeedsGateLevel3()
    {
        StartInTown();
        Rich();
        Build("bldg_barrack", 6, 1);
        GameHost.Click(Town._slots[6].GetComponent<Button>());
        UITownSidePopup side = Town._basePopup[1]._sidePopup;
        // Tab 2 of a level-1 barrack needs LV2.
        GameHost.Click(side._tabObj2.GetComponent<Button>());
        Assert.Equal("LV2 " + Global.getText("UI_NeedUpgrade"), Cell(0)._txtNeedLevel.text);

        GameHost.Click(side._tabObj1.GetComponent<Button>());
        // Barrack_02 is refused, with _goNoti shown, until _GateLevel is set to 3; then the same
        // click buys it.
        GameHost.Click(Cell(1)._btnBuy);
        Assert.Equal(0, UserTownData.GetUpgradeCnt("bldg_barrack_02"));
        Assert.True(Town._goNoti.activeSelf);

        UserData._GateLevel = 3;
        GameHost.Click(Cell(1)._btnBuy);
        Assert.Equal(1, UserTownData.GetUpgradeCnt("bldg_barrack_02"));
    }

    [Fact]
    public void TheTownCantBeOpenedBeforeItIsUnlocked()
    {
        GameHost.Start();
        // Before unlocking, clicks on the town button and on slot 0 are expected to throw
        // InvalidOperationException, and the layout stays hidden.
        Assert.Throws<System.InvalidOperationException>(() => GameHost.Click(GameSceneClass._gTownSubUi.GetComponent<Button>()));
        Assert.Throws<System.InvalidOperationException>(() => GameHost.Click(Town._slots[0].GetComponent<Button>()));
        Assert.False(Town._goTownLayout.activeSelf);
    }

    [Fact]
    public void TownTutorialBuildsTheWorkerHutAndHiresAWorker()
    {
        GameHost.Start();
        UserStageData._stageDataList[14]._clear = true;
        // Clearing stage 15 and calling checkTutorial starts the tutorial. The first three steps
        // wait 1.6 s each before the build button sets "_TownOpen" to 1 and places building 1 on
        // slot 5.
        GameSceneClass._gLobbyUiRoot.checkTutorial();
        UITownTutorial tt = Town._townTutorial;
        GameHost.RunSeconds(1f);
        for (int i = 0; i < 3; i++)
        {
            GameHost.Click(tt._btnList[i].GetComponent<Button>());
            GameHost.RunSeconds(1.6f);
        }
        GameHost.Click(tt._goBuildBtn.GetComponent<Button>());
        Assert.Equal(1, PlayerPrefEx.getInt("_TownOpen"));
        Assert.Same(UserData._myBldgData[1], Town._slots[5]._bldg);

        // After construction is finished, steps 3 and 4 hire a worker. "_TownOpen" becomes 2,
        // workerhut_02 reaches 1, and an object named "bldg_workerhut_02_0" appears under the
        // town.
        GameHost.RunSeconds(4f);
        Elapse();
        GameHost.Click(tt._btnList[3].GetComponent<Button>());
        GameHost.RunSeconds(1.6f);
        GameHost.Click(tt._btnList[4].GetComponent<Button>());
        GameHost.RunSeconds(1f);
        Assert.Equal(2, PlayerPrefEx.getInt("_TownOpen"));
        Assert.Equal(1, UserTownData.GetUpgradeCnt("bldg_workerhut_02"));
        Assert.Equal("1", GameSceneClass._gTownSubUi._txtWorker.text);
        Assert.NotNull(Town.transform.Find("bldg_workerhut_02_0"));
        Assert.Equal(Global.getText("UI_Town_Tutorial_Succ"), tt._txtSucc2.GetComponent<Text>().text);

        // After 3.2 s, a click on the background hides the tutorial shadow.
        GameHost.RunSeconds(3.2f);
        GameHost.Click(tt._goBackGround.GetComponent<Button>());
        GameHost.RunSeconds(1f);
        Assert.False(tt._goShadow.activeSelf);
    }
}
