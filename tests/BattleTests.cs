/*
 * Drives whole battles through GameHost. Each test starts the game, sets static user data, often
 * saves and reloads, then clicks lobby, map or popup buttons and runs frames or seconds before
 * reading state back from the GameSceneClass globals. The helpers share one path into a fight: a
 * lobby button, then a map or mode button, then two frames. Results are forced with
 * Stage.defeatMessage instead of simulated combat: the tests treat a defeat of eTeam.Team2 as the
 * player's win and of eTeam.Team1 as a loss.
 */
using DarkTonic.MasterAudio;
using GameServer;
using UIRootGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Both shortcuts read the globals on every access, so after a Reload or scene change they
    /// reach the objects now in place, not the old ones.
    /// </summary>
    static MGStage Stage { get { return GameSceneClass._gMGGame._gStageManager; } }
    static UIRootGame Game { get { return GameSceneClass._gGameUiRoot; } }

    internal static void StartStage(int idx)
    {
        GameHost.Click(GameSceneClass._gLobbyUiRoot._myButtons[(int)UIRootLobby.eLobbyButtons.Battle]);
        // idx is the 1-based stage number while the map's button array is 0-based, so stage 1
        // clicks _stageBtns[0]; a locked stage's button starts nothing, as the map test shows.
        GameHost.Click(GameSceneClass._gUIMap._stageBtns[idx - 1]);
        // Two frames run before returning so the caller's asserts see the battle already started.
        GameHost.RunFrames(2);
    }

    // the infinity mode opens with stage 22 cleared
    static void StartInfinity()
    {
        UserStageData._stageDataList[21]._clear = true;
        GameHost.Reload();
        GameHost.Click(GameSceneClass._gLobbyUiRoot._btnIf.GetComponent<Button>());
        GameHost.Click(GameSceneClass._gUIInfinityPopup._btnStart);
        // Two frames, as in StartStage, before the caller checks the infinity run.
        GameHost.RunFrames(2);
    }

    /// <summary>
    /// Counts occupied slots: the stage's unit arrays keep empty places as null, so their Length is
    /// not the unit count; {a, null, b} gives 2.
    /// </summary>
    static int Count(CONEntity[] a)
    {
        int n = 0;
        foreach (CONEntity e in a)
            n += e == null ? 0 : 1;
        return n;
    }

    /// <summary>
    /// Gate level 50 is expected to give the "Base_45" base animation and a gate HP of 5900; the
    /// expected text comes from Util.GetNumberByKMBT(5900) rather than a fixed string. Minion
    /// counts follow levels: bowmen level 5 gives five, footmen level 3 three, bombmen level 2 two,
    /// and no catapults.
    /// </summary>
    [Fact]
    public void StageSetUpFollowsGateMinionsTowersDeckAndBarrack()
    {
        GameHost.Start();
        UserData._GateLevel = 50;
        UserData._BowManData.lv = 5;
        UserData._FootManData.lv = 3;
        UserData._FootManData.enhanceLv = 2;
        UserData._BombManData.lv = 2;
        UserTownData.SetUpgradeCnt("bldg_barrack_01", 1);
        UserTownData.SetUpgradeCnt("bldg_barrack_02", 1);
        UserData._myTowerDeckList[3] = ePrefabs.Tower_2;
        UserData._myTowerData[ePrefabs.Tower_2]._myLv = 4;
        UserData._myHeroDeckList.Add(ePrefabs.Hunter);
        // Settings are saved before Reload; every check below reads the scene built by that
        // reload.
        UserData.SaveAllData();
        GameHost.Reload();

        Assert.Equal("Base_45", Stage.getBaseDecoEntity()._mySpine.AnimationName);
        Assert.Equal(Util.GetNumberByKMBT(5900), GameSceneClass._gLobbyUiRoot._gateHpText.text);
        Assert.Equal(5, Count(Stage._bowmanEn));
        Assert.Equal(5, Stage._bowmanEn[4]._myLv);
        CONCharacter foot = (CONCharacter)Stage._footManEn[2];
        Assert.Equal(3, Count(Stage._footManEn));
        // Expected HP traced from the assert: 100 plus 10 per enhance level (2) gives 120, times
        // 1.2 gives 144, compared to three decimals.
        Assert.Equal((100f + 10 * 2) * 1.2f, foot._myCharDt.getHP(), 3);
        Assert.Equal(2, Count(Stage._bombmanEn));
        Assert.Equal(0, Count(Stage._catapultEn));
        CONCharacter tower = (CONCharacter)Stage._equipTowerEn[3];
        Assert.Equal(ePrefabs.Tower_2, tower._myKind);
        // Tower_2 at level 4 in deck slot 3: 40 + 4 * 3 = 52 attack damage.
        Assert.Equal(40f + 4 * 3, tower._myCharDt.getAttackDamage());
        // The added Hunter is expected in hero slot 1, after the deck's existing hero in slot 0.
        Assert.Equal(ePrefabs.Hunter, Stage._equipHeroEn[1]._myKind);
    }

    /// <summary>
    /// With _ifIdx 10 the prepared wave is number 11: monster average level 46, ten monsters, a 15
    /// s wave time and map BgStage002. Starting also uses items: auto-mana goes 2 to 1, both speed
    /// items 1 to 0, and the speed rate index falls from 3 to 1 with the x3 buff icon hidden.
    /// </summary>
    [Fact]
    public void InfinityPreparesTheWaveFromDataAndUsesUpItems()
    {
        GameHost.Start();
        UserStageData._ifIdx = 10;
        UserData._autoManaCnt = 2;
        UserData._speed2Cnt = 1;
        UserData._speed3Cnt = 1;
        UserData._currentSpeedRateIdx = 3;
        StartInfinity();

        Assert.False(GameSceneClass._gLobbyUiRoot.gameObject.activeSelf);
        Assert.Equal(eSceneName.Game, MGScene.instance._curScene);
        Assert.Equal("BGM_Infinity", MasterAudio.currentPlaylist);
        Assert.Equal(11, UserData._myWaveData.idx);
        Assert.Equal(46, Stage._monAverageLevel);
        MGWaveManager w = GameSceneClass._gMGGame._gWaveManager;
        Assert.Equal(10, w.monMaxNumInWave);
        Assert.Equal(15f, w.remainWaveMaxTime, 3);
        Assert.Equal("BgStage002", GameSceneClass._mgBg._curMapName);
        Assert.Equal(1, UserData._autoManaCnt);
        Assert.Equal(0, UserData._speed2Cnt);
        Assert.Equal(0, UserData._speed3Cnt);
        Assert.Equal(1, UserData._currentSpeedRateIdx);
        Assert.False(GameSceneClass._gTopBarUiRoot._buffBarObj._goSpeed3.activeSelf);
    }

    /// <summary>
    /// Best stage 12 opens stages only up to 13: StartStage(14) leaves the lobby active and the
    /// scene on Lobby, while stage 13 starts with wave 13, monster level 13, ten groups, 50
    /// monsters and map BgStage001.
    /// </summary>
    [Fact]
    public void MapStartsOnlyOpenStagesWithTheStageValues()
    {
        GameHost.Start();
        UserStageData._bestStageIdx = 12;
        StartStage(14);
        Assert.True(GameSceneClass._gLobbyUiRoot.gameObject.activeSelf);
        Assert.Equal(eSceneName.Lobby, MGScene.instance._curScene);

        // Index 12 of the 0-based buttons is stage 13; _selectStage is expected to be that very
        // row object, not a copy.
        GameHost.Click(GameSceneClass._gUIMap._stageBtns[12]);
        GameHost.RunFrames(2);
        Assert.Same(UserStageData._stageDataList[12], UserStageData._selectStage);
        Assert.Equal(13, UserData._myWaveData.idx);
        Assert.Equal(13, Stage._monAverageLevel);
        Assert.Equal(10, UserData._myWaveData.groupMaxCount);
        Assert.Equal(50, GameSceneClass._gMGGame._gWaveManager.monMaxNumInWave);
        Assert.Equal("BgStage001", GameSceneClass._mgBg._curMapName);
        Assert.Equal("Stage 13", Game.transform.Find("UIShowWaveTimer").GetComponent<UIShowWaveTimer>()._waveNumText.text);
    }

    /// <summary>
    /// Clearing the last of the 50 stages (index 49) unlocks the boss button. Champ button 1 is
    /// expected to start the champ fight at once, since the asserts run with no frames after the
    /// click.
    /// </summary>
    [Fact]
    public void ChampModeStartsTheChampWaveAndAi()
    {
        GameHost.Start();
        UserStageData._stageDataList[49]._clear = true;
        GameHost.Reload();
        GameHost.Click(GameSceneClass._gLobbyUiRoot._btnBoss.GetComponent<Button>());
        GameHost.Click(GameSceneClass._gUIBossPopup._champBtns[1]);
        Assert.Equal("BGM_Champ", MasterAudio.currentPlaylist);
        Assert.Same(UserData._selectChampData, GameSceneClass._gMGGame._gBossWaveManager._champWaveDt);
        Assert.Equal(1, GameSceneClass._gMGGame._gWaveManager.monMaxNumInWave);
        Assert.True(GameSceneClass._gMGChampAi._bAiOn);
        Assert.Equal("BgStage005", GameSceneClass._mgBg._curMapName);
        Assert.False(GameSceneClass._gUIBossPopup.gameObject.activeSelf);

        // A champ win pays 2000 gold and records champ 2 in _champClearList, one more than the
        // button index 1 that was clicked.
        double gold = UserData._myRealGold;
        Stage.defeatMessage(eTeam.Team2);
        Assert.Equal(gold + 2000, UserData._myRealGold);
        Assert.Contains(2, UserStageData._champClearList);
    }

    /// <summary>
    /// The first clear of stage 1 pays 100 gold, 10 wood, 5 + 2 enhance stones with bldg_lab_01 set
    /// to 2, and talent experience; a replay after Reload pays only 50 gold.
    /// </summary>
    [Fact]
    public void StageVictoryPaysFirstClearOnceThenTheRepeatReward()
    {
        GameHost.Start();
        double gold = UserData._myRealGold;
        int wood = UserData._myWood;
        // Talent progress is folded into one number, level * 1000 + exp, so a level-up still
        // compares as higher.
        int exp = UserData._talExp + UserData._talLv * 1000;
        UserTownData.SetUpgradeCnt("bldg_lab_01", 2);
        StartStage(1);
        // The Team1 defeat comes after the win, and the text is still expected to read VICTORY.
        Stage.defeatMessage(eTeam.Team2);
        Stage.defeatMessage(eTeam.Team1);

        Assert.Equal("VICTORY", Game._winText.text);
        Assert.Equal(gold + 100, UserData._myRealGold);
        Assert.Equal(wood + 10, UserData._myWood);
        // Checked as an absolute 7 rather than a gain, so the stone count after Start is taken to
        // be 0.
        Assert.Equal(5 + 2, UserData._myRealEnhanceStone);
        Assert.True(UserData._talExp + UserData._talLv * 1000 > exp);
        Assert.True(UserStageData._stageDataList[0]._clear);
        Assert.Equal(1, UserStageData._bestStageIdx);

        // Between 1.5 s and 2.2 s after the win the next stage is prepared: the wave index moves
        // from 1 to 2 and the result panel is hidden.
        GameHost.RunSeconds(1.5f);
        Assert.Equal(1, UserData._myWaveData.idx);
        GameHost.RunSeconds(0.7f);
        Assert.Equal(2, UserData._myWaveData.idx);
        Assert.False(Game._resultObj.activeSelf);
        // Read back through PlayerPrefEx, so the win count of 1 and monster average level of 1
        // must have been saved, not only held in memory.
        Assert.Equal(1, PlayerPrefEx.getClass<AutoBalanceData>("_myAutoBalData", null).winCount);
        Assert.Equal(1f, PlayerPrefEx.getClass<AutoBalanceData>("_myAutoBalData", null).monAvgLevel);

        GameHost.Reload();
        gold = UserData._myRealGold;
        // Stage 1 is cleared by now, so only the repeat reward of 50 gold is expected.
        StartStage(1);
        Stage.defeatMessage(eTeam.Team2);
        Assert.Equal(gold + 50, UserData._myRealGold);
    }

    /// <summary>
    /// The loss resets winCount from 3 to 0 and raises lossCount to 1; two killed monsters pay 40
    /// gold.
    /// </summary>
    [Fact]
    public void LossPaysTheGoldShareOfKilledMonstersAndShowsTheResult()
    {
        GameHost.Start();
        UserData._myAutoBalData.winCount = 3;
        StartStage(1);
        double gold = UserData._myRealGold;
        MGGameStatistics._instance._killMonsterCnt = 2;
        Stage.defeatMessage(eTeam.Team1);

        Assert.Equal("YOU LOSE", Game._winText.text);
        Assert.Equal(gold + 40, UserData._myRealGold);
        // The result panel appears within 2.1 s and hides the top bar; the lobby button plus 3 s
        // brings back the Lobby scene and the top bar.
        GameHost.RunSeconds(2.1f);
        Assert.True(Game._resultObj.activeSelf);
        Assert.False(GameSceneClass._gTopBarUiRoot.gameObject.activeSelf);
        Assert.Equal(1, UserData._myAutoBalData.lossCount);
        Assert.Equal(0, UserData._myAutoBalData.winCount);
        GameHost.Click(Game._resultObj.transform.Find("LobbyButton").GetComponent<Button>());
        GameHost.RunSeconds(3f);
        Assert.Equal(eSceneName.Lobby, MGScene.instance._curScene);
        Assert.True(GameSceneClass._gTopBarUiRoot.gameObject.activeSelf);
    }

    /// <summary>
    /// An infinity win pays no gold or stones. Within 2.1 s the current and best infinity index
    /// both become 2, and GameServerStandIn.Top(1) holds the nickname set before StartInfinity with
    /// wave 2.
    /// </summary>
    [Fact]
    public void InfinityVictorySavesTheWaveAndSendsTheBestWaveToTheRank()
    {
        GameHost.Start();
        UserData._nickName = "Tester";
        double gold = UserData._myRealGold;
        StartInfinity();
        Stage.defeatMessage(eTeam.Team2);
        Assert.Equal(gold, UserData._myRealGold);
        Assert.Equal(0, UserData._myRealEnhanceStone);
        GameHost.RunSeconds(2.1f);

        Assert.Equal(2, UserStageData._ifIdx);
        Assert.Equal(2, UserStageData._ifBsetIdx);
        RankRow row = GameServerStandIn.Top(1)[0];
        Assert.Equal("Tester", row.nickname);
        Assert.Equal(2, row.wave);
        Assert.Equal("WAVE 2", Game.transform.Find("UIShowWaveTimer").GetComponent<UIShowWaveTimer>()._waveNumText.text);
    }

    /// <summary>
    /// LevelUpMinion reads the level already stored in UserData: footman level 2 is set first, then
    /// slot 1's footman is expected at level 2.
    /// </summary>
    [Fact]
    public void MinionsLevelUpJoinAndFollowTheirSkinSlots()
    {
        GameHost.Start();
        UserSkinData._eqDataList[3] = 6;
        UserData._FootManData.lv = 2;
        Stage.LevelUpMinion(ePrefabs.MinionHumanSword);
        Assert.Equal(2, Stage._footManEn[1]._myLv);

        // With bldg_barrack_02 upgraded and a reload, one bombman stands; level 2 plus
        // LevelUpMinion adds the second, which wears skin 6 from skin slot 3, set at the top.
        UserTownData.SetUpgradeCnt("bldg_barrack_02", 1);
        GameHost.Reload();
        Assert.Equal(1, Count(Stage._bombmanEn));
        UserData._BombManData.lv = 2;
        Stage.LevelUpMinion(ePrefabs.MinionHumanBomb);
        Assert.Equal(2, Count(Stage._bombmanEn));
        Assert.Equal(DBLoader.GetSkinData(6).SkinName, ((CONCharacter)Stage._bombmanEn[1])._mySpine.initialSkinName);
        // Bombmen and bowmen at level 2 both give an attack power of 11.
        Assert.Equal(11f, Stage.GetMinionAttackPower(ePrefabs.MinionHumanBomb));

        UserData._BowManData.lv = 2;
        Stage.createOneBowMan(2);
        Assert.Equal(2, Count(Stage._bowmanEn));
        Assert.Equal(11f, Stage.GetMinionAttackPower(ePrefabs.MinionHumanBow));

        Stage.addHero(ePrefabs.Monk);
        Assert.Equal(ePrefabs.Monk, Stage._equipHeroEn[1]._myKind);
        // The hero is kept before delHero so the test can see its object deactivated after the
        // slot is emptied.
        CONEntity monk = Stage._equipHeroEn[1];
        Stage.delHero(ePrefabs.Monk);
        Assert.Null(Stage._equipHeroEn[1]);
        Assert.False(monk.gameObject.activeSelf);
    }

    /// <summary>
    /// A deck of Paladin plus the added Hunter gives two hero buttons, each found by the hero's
    /// name; clicking Hunter is expected to place it at _pushedHeroList[2].
    /// </summary>
    [Fact]
    public void BattleUiHasAButtonPerDeckHeroAndTheStoragePopup()
    {
        GameHost.Start();
        UserData._myHeroDeckList.Add(ePrefabs.Hunter);
        UserData.SaveAllData();
        GameHost.Reload();
        StartStage(1);
        Transform slots = Game._heroSlotObj.transform;
        Assert.Equal(2, slots.childCount);
        Assert.Same(UserData._myHeroUiData[ePrefabs.Hunter]._faceSpr[1], slots.Find("Hunter/Frame/Hero").GetComponent<Image>().sprite);
        GameHost.Click(slots.Find("Hunter").GetComponent<Button>());
        Assert.Equal(ePrefabs.Hunter, GameSceneClass._gMGGame._gHeroManager._pushedHeroList[2]);

        // With _maxGem set the notice uses the UI_Item_15 text and an empty second argument; the
        // popup slides to y 190 within 0.7 s and back to 0 after OffStorageMaxPopup.
        Game._maxGem = true;
        Game.OnStorageMaxPopup();
        GameHost.RunSeconds(0.7f);
        Assert.Equal(190f, Game._maxPopup.localPosition.y, 3);
        Assert.Equal(string.Format(Global.getText("UI_Battle_Notice"), Global.getText("UI_Item_15"), string.Empty), Game._txtMaxPopup.text);
        Game.OffStorageMaxPopup();
        GameHost.RunSeconds(0.7f);
        Assert.Equal(0f, Game._maxPopup.localPosition.y, 3);
    }

    [Fact]
    public void HudShowsWaveWpMonstersAndTowerCost()
    {
        GameHost.Start();
        UserTownData.SetUpgradeCnt("bldg_manatree_01", 4);
        UserData._myWood = 0;
        UserData._myJewel = 100000;
        StartInfinity();
        MGGameStatistics._instance._killMonsterCnt = 3;
        GameSceneClass._gMGGame._gWaveManager.remainWaveTime = 3.75f;
        GameHost.RunFrames(1);

        Transform g = Game.transform;
        UIShowMyWP wp = g.Find("UIShowMyWP").GetComponent<UIShowMyWP>();
        Assert.Equal("2", wp._myWPText.text);
        Assert.Equal(0.2f, wp._mySlider.value, 3);
        Assert.False(wp._gageLine[9].gameObject.activeSelf);
        UIShowWaveTimer timer = g.Find("UIShowWaveTimer").GetComponent<UIShowWaveTimer>();
        Assert.Equal("WAVE 1", timer._waveNumText.text);
        Assert.Equal(0.5f, timer._wavSlider.value, 3);
        Assert.Equal("몬스터 : 3 / 5", g.Find("UIShowRemainMonster").GetComponent<UIShowRemainMonster>()._myRemainMonText.text);
        Assert.Equal("몬스터 레벨 : 1", g.Find("UIShowMonsterLevel").GetComponent<UIShowMonsterLevel>()._MonLevelText.text);

        // Init is called directly before reading the tower cost colours: wood is red with 0 wood,
        // ore stays white.
        GameSceneClass._gUIBuildTower.Init();
        UIShowTowerCost cost = GameSceneClass._gUIBuildTower.transform.Find("UIShowTowerCost").GetComponent<UIShowTowerCost>();
        Assert.Equal(Color.red, cost._towerCostWoodText.color);
        Assert.Equal(Color.white, cost._towerCostOreText.color);
    }

    /// <summary>
    /// Starting a stage counts one play. Pause button 0 resumes by restoring timeScale 1 and hiding
    /// the popup; button 2 returns to the lobby and takes playCount back to 0.
    /// </summary>
    [Fact]
    public void PauseResumesOrGoesBackToTheLobbyLoweringThePlayCount()
    {
        GameHost.Start();
        StartStage(1);
        Assert.Equal(1, UserData._myAutoBalData.playCount);
        UIRootTopBar top = GameSceneClass._gTopBarUiRoot;
        GameHost.Click(top.transform.Find("PauseButton").GetComponent<Button>());
        Assert.Equal(0f, Time.timeScale);
        UIShowPause pause = top._pausePopupObj.GetComponent<UIShowPause>();
        GameHost.Click(pause._myButtons[0]);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(top._pausePopupObj.activeSelf);

        GameHost.Click(top.transform.Find("PauseButton").GetComponent<Button>());
        GameHost.Click(pause._myButtons[2]);
        GameHost.RunSeconds(2f);
        Assert.Equal(0, UserData._myAutoBalData.playCount);
        Assert.True(GameSceneClass._gLobbyUiRoot.gameObject.activeInHierarchy);

        // Re-read after the scene change so the clicks reach the top bar the lobby now holds; its
        // pause button 1 leaves playCount at 0.
        top = GameSceneClass._gTopBarUiRoot;
        GameHost.Click(top.transform.Find("PauseButton").GetComponent<Button>());
        GameHost.Click(top._pausePopupObj.GetComponent<UIShowPause>()._myButtons[1]);
        Assert.Equal(0, UserData._myAutoBalData.playCount);
    }

    /// <summary>
    /// changeSceneWithLoading passes through a loading scene: one frame later UIRootLoading exists
    /// and shows tooltip number tip; after three more frames it is in GotoScene with the old MGGame
    /// still live; within 1.2 s a new MGGame has replaced it and the loading root is gone.
    /// </summary>
    [Fact]
    public void LoadingGoesThroughItsStatesToMainAndRotatesTheTooltip()
    {
        GameHost.Start();
        MGGame old = GameSceneClass._gMGGame;
        int tip = Environments._tooltipCount;
        MGScene.instance.changeSceneWithLoading(eSceneName.Lobby);
        Assert.Null(UnityEngine.Object.FindObjectOfType<UIRootLoading>()); // the scene loads in the next frame
        GameHost.RunFrames(1);
        UIRootLoading loading = UnityEngine.Object.FindObjectOfType<UIRootLoading>();
        Assert.True(loading._loadingTooltipObj[tip].activeSelf);
        GameHost.RunFrames(3);
        Assert.Equal(eLoadingStatus.GotoScene, loading._myStat);
        Assert.True(ReferenceEquals(old, GameSceneClass._gMGGame));
        GameHost.RunSeconds(1.2f);
        Assert.False(ReferenceEquals(old, GameSceneClass._gMGGame));
        // == is used, not Assert.Null, because a destroyed UnityEngine.Object compares equal to
        // null while its reference is not null.
        Assert.True(loading == null);
        // The tooltip index advances by one and wraps after 5: tip 4 becomes 0.
        Assert.Equal((tip + 1) % 5, Environments._tooltipCount);
    }

    /// <summary>
    /// The SpriteRenderer is added to _itemTs while the object is still inactive, before activation
    /// lets MonGetItem start.
    /// </summary>
    [Fact]
    public void MonsterDropShowsCountAndItemThenHides()
    {
        GameHost.Start();
        GameObject go = new GameObject("MonGetItem");
        go.SetActive(false);
        MonGetItem m = go.AddComponent<MonGetItem>();
        m._itemTs.gameObject.AddComponent<SpriteRenderer>();
        go.SetActive(true);
        m._itemTs.localPosition = new Vector3(0f, 1f, 0f);
        // GetItem(3, 12) shows "+12" and sprite Item_3; by 1.4 s the icon is hidden and its (0, 1,
        // 0) offset is back at zero.
        m.GetItem(3, 12);

        Assert.Equal("+12", m._txtCnt.text);
        Assert.Equal("Item_3", m._itemSpr.sprite.name);
        GameHost.RunSeconds(1.4f);
        Assert.False(m._itemTs.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, m._itemTs.localPosition);
    }
}
