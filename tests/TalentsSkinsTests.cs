/*
 * Exercises the talent tree and the skin shop through lobby buttons and direct field changes,
 * checking texts, lock states, sprites, spending and saved values. OpenTalents and OpenSkins open
 * each screen after the game starts and hand back its component. Most refusal tests set a currency
 * or point count one short and assert that nothing changed. StartGame pins the UI culture before
 * the game starts.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TalentsSkinsTests
{
    /// <summary>
    /// Runs one frame after each click, so updates made on that frame are in place before the next
    /// assertion.
    /// </summary>
    static void Click(Transform t, string name)
    {
        GameHost.Click(t.Find(name).GetComponent<Button>());
        GameHost.RunFrames(1);
    }

    static void StartGame()
    {
        // Sets CurrentUICulture to "en" before start, so culture-dependent text is the same on
        // every machine.
        CultureInfo.CurrentUICulture = new CultureInfo("en");
        GameHost.Start();
    }

    static UITalents OpenTalents(int points)
    {
        StartGame();
        // Points are set before the talent screen opens, so it shows them.
        UserData._talPoint = points;
        Click(GameSceneClass._gLobbyUiRoot.transform, "TalentsButton");
        return GameSceneClass._gLobbyUiRoot.transform.Find("UITalents").GetComponent<UITalents>();
    }

    static UISkinShopPopup OpenSkins(int slot)
    {
        Transform lobby = GameSceneClass._gLobbyUiRoot.transform;
        // Skin slots sit on the first lobby board. The shop popup is a sibling of the lobby root,
        // so it is found under the root's parent.
        Click(GameSceneClass._gLobbyUiRoot._lobbyBoards[0].transform, "SkinSlot" + slot);
        return lobby.parent.Find("UISkinShopPopup").GetComponent<UISkinShopPopup>();
    }

    static void Plus(UITalents tal, int n)
    {
        for (int i = 0; i < n; i++)
            GameHost.Click(tal._btnPlus);
    }

    [Fact]
    public void TalentTreeShowsCountsLocksAndTheSelectedDescriptions()
    {
        UITalents tal = OpenTalents(0);
        // Cell 0 starts at "0/5" and unlocked. Cell 1 is locked and uses the gray material from
        // MGRes.
        Assert.Equal("0/5", tal._cellList[0]._txtUpgradeCnt.text);
        Assert.False(tal._cellList[0]._goLock.activeSelf);
        Assert.True(tal._cellList[1]._goLock.activeSelf);
        Assert.Same(MGRes.instance.GetGrayMaterial(), tal._cellList[1].GetComponent<Image>().material);
        Assert.Equal("1", tal._txtLv.text);
        Assert.Equal("EXP 0%", tal._txtExp.text);
        Assert.Equal("0", tal._txtPoint.text);

        // Selecting cell 16 with no points shows its description and a gray plus sprite.
        GameHost.Click(tal._cellList[16]._btnIcon);
        Assert.Equal(16, tal._selectIdx);
        Assert.Equal("Effect 5%", tal._txtBeforeDesc.text);
        Assert.Same(MGRes.instance._grayBtn1, tal._plusBtn.sprite);
    }

    [Fact]
    public void TalentUpgradeSpendsAPointRefreshesTheTeamAndUnlocksTheNext()
    {
        UITalents tal = OpenTalents(6);
        // After four upgrades, "before" shows 4% and "next" 5%. The fifth upgrade completes the
        // cell, unlocks cell 1 and clears its material, leaves 6 − 5 = 1 point and hides the next
        // description. Level 5 reaches the team manager and the saved "_talentsDic".
        Plus(tal, 4);
        Assert.Equal("Effect 4%", tal._txtBeforeDesc.text);
        Assert.Equal("Effect 5%", tal._txtNextDesc.text);
        Plus(tal, 1);
        Assert.Equal("5/5", tal._cellList[0]._txtUpgradeCnt.text);
        Assert.True(tal._cellList[0]._goComplete.activeSelf);
        Assert.False(tal._cellList[1]._goLock.activeSelf);
        Assert.Null(tal._cellList[1].GetComponent<Image>().material);
        Assert.Equal("1", tal._txtPoint.text);
        Assert.False(tal._txtNextDesc.gameObject.activeSelf);
        Assert.Equal(5, GameSceneClass._gMGGame._gTeamManager._myTalentsLv["TALENTS_1"]);
        Assert.Equal(5, PlayerPrefEx.getDic<string, int>("_talentsDic")["TALENTS_1"]);
    }

    [Fact]
    public void TalentUpgradeIsRefusedWhenMaxedLockedOrOutOfPoints()
    {
        UITalents tal = OpenTalents(6);
        // Six clicks on a five-level cell spend only five points, so 6 − 5 = 1 remains.
        Plus(tal, 6);
        Assert.Equal("5/5", tal._cellList[0]._txtUpgradeCnt.text);
        Assert.Equal(1, UserData._talPoint);

        // Cell 2 is still locked while cell 1 is at 0, so the click is refused and the point is
        // kept.
        GameHost.Click(tal._cellList[2]._btnIcon);
        Plus(tal, 1);
        Assert.Equal("0/5", tal._cellList[2]._txtUpgradeCnt.text);
        Assert.Equal(1, UserData._talPoint);

        GameHost.Click(tal._cellList[1]._btnIcon);
        // Cell 1 is open, but only one point remains, so two clicks give "1/5" and 0 points.
        Plus(tal, 2);
        Assert.Equal("1/5", tal._cellList[1]._txtUpgradeCnt.text);
        Assert.Equal(0, UserData._talPoint);
    }

    [Fact]
    public void TalentResetCostsRisingStonesAndIsRefusedWhenShort()
    {
        UITalents tal = OpenTalents(3);
        // All three points are spent and stones set to 25. The first reset costs 10, and the next
        // is quoted at 20.
        Plus(tal, 3);
        UserData._myRealEnhanceStone = 25;
        Click(tal.transform, "ResetOpenButton");
        Assert.True(tal._resetPopup.activeSelf);
        Assert.Equal("10", tal._txtNeedStone.text);
        Assert.Equal("Next reset 20", tal._txtNextStone.text);
        Assert.NotSame(MGRes.instance._grayBtn1, tal._btnReset.image.sprite);

        // The reset leaves 25 − 10 = 15 stones, returns cell 0 to "0/5" and saves a reset count of
        // 1.
        GameHost.Click(tal._btnReset);
        Assert.False(tal._resetPopup.activeSelf);
        Assert.Equal(15, UserData._myRealEnhanceStone);
        Assert.Equal("0/5", tal._cellList[0]._txtUpgradeCnt.text);
        Assert.Equal(0, UserData.GetTalentsUpgrade("TALENTS_1"));
        Assert.Equal("2", tal._txtPoint.text);
        Assert.Equal(1, PlayerPrefEx.getInt("_talResetCnt"));

        // The second reset costs 20, more than the 15 stones held, so the button is gray, the
        // popup stays open and nothing is spent.
        Click(tal.transform, "ResetOpenButton");
        Assert.Equal("20", tal._txtNeedStone.text);
        Assert.Same(MGRes.instance._grayBtn1, tal._btnReset.image.sprite);
        GameHost.Click(tal._btnReset);
        Assert.True(tal._resetPopup.activeSelf);
        Assert.Equal(15, UserData._myRealEnhanceStone);
        Assert.Equal(1, UserData._talResetCnt);
    }

    [Fact]
    public void AddExpLevelsUpOnlyInATestBuildAndShowsMaxAt50()
    {
        UITalents tal = OpenTalents(0);
        // Outside a "TEST" build, AddExpButton leaves the level at "1".
        Click(tal.transform, "AddExpButton");
        Assert.Equal("1", tal._txtLv.text);

        DBLoader.gameVersionDts[0].BuildType = "TEST";
        // With BuildType "TEST", one click reaches level 10 with EXP 50% and 9 points.
        Click(tal.transform, "AddExpButton");
        Assert.Equal("10", tal._txtLv.text);
        Assert.Equal("EXP 50%", tal._txtExp.text);
        Assert.Equal("9", tal._txtPoint.text);

        // At level 50 the EXP text reads "MAX".
        UserData._talLv = 50;
        Click(tal.transform, "AddExpButton");
        Assert.Equal("MAX", tal._txtExp.text);
    }

    [Fact]
    public void SkinSlotsShowTheEquippedSkinsAndListTheSkinsOfTheirType()
    {
        StartGame();
        UISkinShopPopup skin = LobbySkinPopup();
        // Defaults for a new player: slot 0 shows Basic Gate with sprite Base_1, slot 1 shows
        // Basic Bowman with skin Lv_1, and lock 0 is active.
        Assert.Equal("Basic Gate", skin._lobbyTxtNameList[0].text);
        Assert.Equal("Base_1", skin._imgLobbyBase.sprite.name);
        Assert.Equal("Basic Bowman", skin._lobbyTxtNameList[1].text);
        Assert.Equal("Lv_1", skin._lobbySpineList[1].initialSkinName);
        Assert.True(skin._lobbyLockList[0].activeSelf);

        // The bowman list has two cells. The equipped first cell shows unequip and no buy. The
        // second costs "1K", which the 1000 stones spent in the purchase test cover exactly.
        skin = OpenSkins(1);
        Assert.True(skin.gameObject.activeSelf);
        Assert.Equal("Bowman", skin._txtTitle.text);
        Assert.Equal(2, skin._cellList.Count);
        Assert.True(skin._cellList[0]._btnUnEq.gameObject.activeSelf);
        Assert.False(skin._cellList[0]._btnBuy.gameObject.activeSelf);
        UISkinShopCell c = skin._cellList[1];
        Assert.Equal("Basic Bowman 2", c._txtName.text);
        Assert.Equal("1K", c._txtPrice.text);
        Assert.Equal("+Hero Attack 5", c._txtAbil1.text);
        Assert.Equal("Tower HP 3", c._txtAbil2.text);
        Assert.True(c._spine[1].gameObject.activeSelf);
        Assert.Equal("Lv_2", c._spine[1].initialSkinName);
        Assert.False(c._imgBase.gameObject.activeSelf);
    }

    static UISkinShopPopup LobbySkinPopup()
    {
        // Same lookup as OpenSkins, but without clicking a slot.
        return GameSceneClass._gLobbyUiRoot.transform.parent.Find("UISkinShopPopup").GetComponent<UISkinShopPopup>();
    }

    [Fact]
    public void BarracksUnlockTheirSkinSlots()
    {
        StartGame();
        // Barrack_01 at count 1 and a reloaded lobby scene, with five seconds for loading, clear
        // lock 0 but keep lock 1.
        UserTownData.SetUpgradeCnt("bldg_barrack_01", 1);
        MGScene.instance.changeSceneWithLoading(eSceneName.Lobby);
        GameHost.RunSeconds(5);
        UISkinShopPopup skin = LobbySkinPopup();
        Assert.False(skin._lobbyLockList[0].activeSelf);
        Assert.True(skin._lobbyLockList[1].activeSelf);
    }

    [Fact]
    public void BuyingWithStonesUncoversEquipWhichSavesTheSlotAndReskinsTheLobbyAndTeam()
    {
        StartGame();
        UserData._myRealEnhanceStone = 1000;
        UISkinShopPopup skin = OpenSkins(1);
        // Before buying, clicking equip is expected to throw InvalidOperationException from
        // GameHost.Click. Buying then spends all 1000 stones, sets skin 6's count to 1 and hides
        // the buy button.
        Assert.Throws<System.InvalidOperationException>(() => GameHost.Click(skin._cellList[1]._btnEq));
        GameHost.Click(skin._cellList[1]._btnBuy);
        Assert.Equal(0, UserData._myRealEnhanceStone);
        Assert.Equal(1, UserSkinData.GetUpgradeCnt(6));
        Assert.False(skin._cellList[1]._btnBuy.gameObject.activeSelf);

        // One frame after equipping, slot 1 of "_skinEqList" holds 6, and the lobby slot shows the
        // new name and Lv_2. Each Team1 bow minion must use Lv_2, and bows > 0 ensures at least
        // one was checked.
        GameHost.Click(skin._cellList[1]._btnEq);
        GameHost.RunFrames(1);
        Assert.Equal(6, PlayerPrefEx.getList<int>("_skinEqList")[1]);
        Assert.True(skin._cellList[1]._btnUnEq.gameObject.activeSelf);
        Assert.Equal("Basic Bowman 2", skin._lobbyTxtNameList[1].text);
        Assert.Equal("Lv_2", skin._lobbySpineList[1].initialSkinName);
        int bows = 0;
        foreach (CONEntity en in GameSceneClass._gMGGame._gTeamManager._entityList)
        {
            if (en._myKind == ePrefabs.MinionHumanBow && en._myTeam == eTeam.Team1)
            {
                bows++;
                Assert.Equal("Lv_2", ((CONCharacter)en)._mySpine.initialSkinName);
            }
        }
        Assert.True(bows > 0);
    }

    [Fact]
    public void BuyingIsRefusedWhenTheCurrencyOfItsKindIsShort()
    {
        StartGame();
        // Gold of 999 is one short of the gate skin: the price turns red, the buy button gray, and
        // a click changes nothing. At 1000 the buy and equip leave 0 gold and sprite Base_2.
        UserData._myRealGold = 999;
        UISkinShopPopup skin = OpenSkins(0);
        UISkinShopCell gate = skin._cellList[1];
        Assert.Equal(Color.red, gate._txtPrice.color);
        Assert.Same(MGRes.instance._grayBtn, gate._btnBuy.image.sprite);
        GameHost.Click(gate._btnBuy);
        Assert.Equal(0, UserSkinData.GetUpgradeCnt(5));
        Assert.Equal(999, UserData._myRealGold);

        UserData._myRealGold = 1000;
        skin = OpenSkins(0);
        GameHost.Click(skin._cellList[1]._btnBuy);
        GameHost.Click(skin._cellList[1]._btnEq);
        Assert.Equal(0, UserData._myRealGold);
        Assert.Equal("Base_2", skin._imgLobbyBase.sprite.name);

        // Slot 2 needs the barrack. Its skin costs 1000 wood and 1000 jewels, so 999 jewels is
        // refused. Wood still reaches 0 after the single later purchase, which shows the refused
        // attempt spent nothing.
        UserTownData.SetUpgradeCnt("bldg_barrack_01", 1);
        GameHost.Reload();
        UserData._myWood = 1000;
        UserData._myJewel = 999;
        skin = OpenSkins(2);
        GameHost.Click(skin._cellList[1]._btnBuy);
        Assert.Equal(0, UserSkinData.GetUpgradeCnt(7));
        UserData._myJewel = 1000;
        skin = OpenSkins(2);
        GameHost.Click(skin._cellList[1]._btnBuy);
        Assert.Equal(1, UserSkinData.GetUpgradeCnt(7));
        Assert.Equal(0, UserData._myWood);
        Assert.Equal(0, UserData._myJewel);
    }
}
