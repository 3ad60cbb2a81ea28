/*
 * Checks the game tables that DBLoader fills from GDEDataManager data: row counts and order,
 * lookups by index or name, nulls on misses, the infinity reward choice, tier lists and two
 * helpers, the resource dictionaries, clones, and saving user data. ReloadData reruns
 * GDEDataManager.Init, then DBLoader.Init and Load, so a test can see which set values outlast a
 * reload of the data file and which come back from it.
 */
using System.Collections.Generic;
using GameDataEditor;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests
{
    static void ReloadData()
    {
        GDEDataManager.Init("gde_data");
        DBLoader.Init();
        DBLoader.Load();
    }

    /// <summary>
    /// Encodes a value in the form GetInt is expected to read: adds 3918 in unsigned arithmetic,
    /// then rotates right by 4 bits. For 100: 4018 is 0xFB2, which becomes 0x200000FB, that is
    /// 536871163.
    /// </summary>
    static int Encode(int v)
    {
        uint w = (uint)(v + 3918);
        return (int)((w >> 4) | (w << 28));
    }

    /// <summary>
    /// Compares two rows through SaveToDict: same key count and, key by key, equal boxed values; a
    /// key missing from b throws from the indexer and so fails the test.
    /// </summary>
    static void SameRow(IGDEData a, IGDEData b)
    {
        Dictionary<string, object> x = a.SaveToDict(), y = b.SaveToDict();
        Assert.Equal(x.Count, y.Count);
        foreach (KeyValuePair<string, object> kv in x)
            Assert.Equal(kv.Value, y[kv.Key]);
    }

    /// <summary>
    /// Lookups by number differ by table: GetStageData takes the 1-based StageIndex (3 gives
    /// stageDts[2]), GetTalentsData(3) is the same row as "TALENTS_4", and GetShopData(2) the same
    /// as "set_1".
    /// </summary>
    [Fact]
    public void LoadingFillsEveryTableInTheDataOrderAndLookupsFindTheirRow()
    {
        GameHost.Start();
        Assert.Equal(50, DBLoader.stageDts.Count);
        Assert.Equal(1, DBLoader.stageDts[0].StageIndex);
        Assert.Equal("Hero", DBLoader.upgradeDts[5].CostKind);
        Assert.Equal("Tower", DBLoader.upgradeDts[6].CostKind);
        // Assert.Same checks that a lookup hands back the table's own object, not a copy.
        Assert.Same(DBLoader.itemDts[0], DBLoader.GetItemData(0));
        Assert.Same(DBLoader.stageDts[2], DBLoader.GetStageData(3));
        Assert.Equal("Basic Gate 2", DBLoader.GetSkinData(5).NameEng);
        Assert.Same(DBLoader.upgradeDts[6], DBLoader.GetUpgradeData("Tower"));
        Assert.Same(DBLoader.GetTalentsData(3), DBLoader.GetTalentsData("TALENTS_4"));
        Assert.Equal(800, DBLoader.GetTalentsExpData(8));
        Assert.Equal(40, DBLoader.GetNeedStoneData(6).NeedStoneCnt);
        Assert.Equal("MinionCatapult", DBLoader.GetMonDropData("MinionCatapult").IndexName);
        Assert.Equal(160, DBLoader.GetSkillData("Monk").Damage);
        Assert.Equal("Paladin", DBLoader.GetCharacterBasicData("Paladin").IndexName);
        Assert.Equal("{0} HP {1}", DBLoader.GetAbilData(8).AbiltiesENG);
        Assert.Equal(15, DBLoader.GetOptionData(302).AbilitiesIndex);
        Assert.Equal(10, DBLoader.GetPrefixData(105).AbilitiesIndex);
        Assert.Equal("of Gate", DBLoader.GetSuffixData(207).SuffixEng);
        Assert.Equal(12, DBLoader.GetItemBoxData(12).Index);
        Assert.Equal("Gem 3", DBLoader.GetItemData(50003).NameEng);
        Assert.Equal(2, DBLoader.GetGemData(50003).Tier);
        Assert.Equal(10001, DBLoader.GetEquipmentData(10001).Index);
        Assert.Same(DBLoader.GetShopData(2), DBLoader.GetShopData("set_1"));
        // Buildings are found both by IndexName and by Index, each giving the same stored row.
        Assert.Same(DBLoader.bldgDts[3], DBLoader.GetBldgData(DBLoader.bldgDts[3].IndexName));
        Assert.Same(DBLoader.bldgDts[3], DBLoader.GetBldgData(DBLoader.bldgDts[3].Index));
        Assert.Same(DBLoader.GetChampWaveListData(2)[0], DBLoader.GetChampWaveData(2, eDifficulty.Normal));
    }

    /// <summary>
    /// Misses are not errors: every lookup gives null, except GetTalentsExpData, which gives 0, and
    /// GetChampWaveListData, which gives an empty list.
    /// </summary>
    [Fact]
    public void LookupsGiveNullOrNothingWhenThereIsNoRow()
    {
        GameHost.Start();
        Assert.Null(DBLoader.GetStageData(999));
        Assert.Null(DBLoader.GetSkinData(999));
        Assert.Null(DBLoader.GetUpgradeData("x"));
        Assert.Null(DBLoader.GetTalentsData("x"));
        Assert.Null(DBLoader.GetTalentsData(99));
        Assert.Equal(0, DBLoader.GetTalentsExpData(999));
        Assert.Null(DBLoader.GetNeedStoneData(999));
        Assert.Null(DBLoader.GetMonDropData("x"));
        Assert.Null(DBLoader.GetSkillData("x"));
        Assert.Null(DBLoader.GetCharacterBasicData("x"));
        Assert.Null(DBLoader.GetAbilData(999));
        Assert.Null(DBLoader.GetOptionData(1));
        Assert.Null(DBLoader.GetPrefixData(1));
        Assert.Null(DBLoader.GetSuffixData(1));
        Assert.Null(DBLoader.GetItemBoxData(1));
        Assert.Null(DBLoader.GetItemData(-1));
        Assert.Null(DBLoader.GetEquipmentData(1));
        Assert.Null(DBLoader.GetGemData(1));
        Assert.Null(DBLoader.GetShopData(3));
        Assert.Null(DBLoader.GetShopData("x"));
        Assert.Null(DBLoader.GetBldgData("x"));
        Assert.Null(DBLoader.GetBldgData(-5));
        Assert.Null(DBLoader.GetChampWaveData(9, eDifficulty.Normal));
        Assert.Empty(DBLoader.GetChampWaveListData(9));
    }

    /// <summary>
    /// The expected row is the first whose NeedWave lies above the wave: wave 9 gets 10, while wave
    /// 10 skips the row equal to it and gets 20. Waves 50 and 1000 both get 100.
    /// </summary>
    [Fact]
    public void InfinityRewardIsTheFirstRowAboveTheWaveAndTheLastBeyondTheOneBeforeIt()
    {
        GameHost.Start();
        Assert.Equal(10, DBLoader.GetInfinityRewardData(9).NeedWave);
        Assert.Equal(20, DBLoader.GetInfinityRewardData(10).NeedWave);
        Assert.Equal(100, DBLoader.GetInfinityRewardData(50).NeedWave);
        Assert.Equal(100, DBLoader.GetInfinityRewardData(1000).NeedWave);
    }

    /// <summary>
    /// GetGemTierList(3) is expected to hold 50005 and 50006 in that order; every item in the
    /// tier-1 list has a tier-1 equipment row, and tiers with no rows give empty lists.
    /// </summary>
    [Fact]
    public void TierListsSplitStringAndGetIntDecoding()
    {
        GameHost.Start();
        List<GDEItemData> gems = DBLoader.GetGemTierList(3);
        Assert.Equal(new[] { 50005, 50006 }, new[] { gems[0].Index, gems[1].Index });
        List<GDEItemData> items = DBLoader.GetItemTierList(1);
        Assert.Equal(10001, items[0].Index);
        foreach (GDEItemData it in items)
            Assert.Equal(1, DBLoader.GetEquipmentData(it.Index).Tier);
        Assert.Empty(DBLoader.GetGemTierList(6));
        Assert.Empty(DBLoader.GetItemTierList(0));
        // Each character of ",;" is a separator and empty fields are kept: ";;" yields the ""
        // between b and c.
        Assert.Equal(new[] { "a", "b", "", "c" }, DBLoader.SplitString("a,b;;c", ",;"));
        Assert.Equal(100, DBLoader.GetInt(Encode(100)));
        // Encode(-3918) is 0, so GetInt(0) must give -3918.
        Assert.Equal(-3918, DBLoader.GetInt(0));
        // A nine-digit value checks that all 32 bits survive the rotation, including the low 4
        // bits Encode moves to the top.
        Assert.Equal(123456789, DBLoader.GetInt(Encode(123456789)));
    }

    /// <summary>
    /// The dictionaries are keyed by asset name; loading the same assets again, or an array holding
    /// one asset twice, is expected neither to throw nor to change the counts.
    /// </summary>
    [Fact]
    public void ResourceDictionariesAreKeyedByAssetNameAndRepeatsDoNotThrow()
    {
        GameHost.Start();
        // Assert.Same: the dictionary holds the very object Resources.Load returns for that path.
        Assert.Same(Resources.Load("Prefabs/Paladin"), Global._prefabDic[ePrefabs.Paladin]);
        Assert.Equal("Paladin", Global._sprDic["Paladin"].name);
        Assert.Equal("Tower_2", Global._SSdDic["Tower_2"].name);
        Assert.Equal("bldg_storage", Global._spineBldgDic["bldg_storage"].name);
        int p = Global._prefabDic.Count, s = Global._sprDic.Count;
        Object[] prefabs = Resources.LoadAll("Prefabs");
        DBLoader.setPrefabDic(prefabs);
        DBLoader.setPrefabDic(new Object[] { prefabs[0], prefabs[0] });
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites");
        DBLoader.setSpriteDic(new[] { sprites[0], sprites[0] });
        SkeletonDataAsset[] units = Resources.LoadAll<SkeletonDataAsset>("Spine/Units");
        DBLoader.setSSDataAssetDic(new[] { units[0], units[0] });
        SkeletonDataAsset[] bldgs = Resources.LoadAll<SkeletonDataAsset>("Spine/Buildings");
        DBLoader.setSpineBldgAssetDic(new[] { bldgs[0], bldgs[0] });
        Assert.Equal(p, Global._prefabDic.Count);
        Assert.Equal(s, Global._sprDic.Count);
    }

    /// <summary>
    /// Values set on GDE rows outlast ReloadData, which reads the data file again, until a Reset_
    /// method or ResetAll brings back the file's values.
    /// </summary>
    [Fact]
    public void GeneratedRowsKeepSetValuesAcrossAReloadAndResetsBringBackTheFile()
    {
        GameHost.Start();
        GDEShopData shop = DBLoader.GetShopData("set_1");
        shop.Price = 9.5f;
        shop.BasicVal[0] = 1;
        // A list column is changed in place, so Set_BasicVal is called to store it; the change is
        // then expected to survive the reload.
        shop.Set_BasicVal();
        DBLoader.rewardDts[0].GoldFirst = 77;
        DBLoader.extraValDts[0].LangCode = "KOR";
        ReloadData();
        shop = DBLoader.GetShopData("set_1");
        Assert.Equal(9.5f, shop.Price);
        Assert.Equal(1f, shop.BasicVal[0]);
        Assert.Equal(77, DBLoader.rewardDts[0].GoldFirst);
        Assert.Equal("KOR", DBLoader.extraValDts[0].LangCode);
        // Reset_Price restores only that column: the price is back to 4.99 while BasicVal[0] keeps
        // 1.
        shop.Reset_Price();
        Assert.Equal(4.99f, shop.Price);
        Assert.Equal(1f, shop.BasicVal[0]);
        shop.ResetAll();
        DBLoader.rewardDts[0].ResetAll();
        DBLoader.extraValDts[0].Reset_LangCode();
        // After the resets the reload gives the file's values again: BasicVal[0] 1000, GoldFirst
        // 10 and LangCode ENG.
        ReloadData();
        Assert.Equal(1000f, DBLoader.GetShopData("set_1").BasicVal[0]);
        Assert.Equal(10, DBLoader.rewardDts[0].GoldFirst);
        Assert.Equal("ENG", DBLoader.extraValDts[0].LangCode);
    }

    /// <summary>
    /// Each row's SaveToDict is checked against its file entry under the given key by count and
    /// _gdeSchema, and against its clone column by column.
    /// </summary>
    [Fact]
    public void ClonesCopyEveryColumnUnderANewKeyAndSaveToDictWritesTheFileRow()
    {
        GameHost.Start();
        IGDEData[] rows = { DBLoader.rewardDts[0], DBLoader.shopDts[1], DBLoader.extraValDts[0] };
        string[] keys = { "reward", "shop2", "extra" };
        IGDEData[] clones = { DBLoader.rewardDts[0].ShallowClone(), DBLoader.shopDts[1].DeepClone(), DBLoader.extraValDts[0].DeepClone() };
        for (int i = 0; i < rows.Length; i++)
        {
            Dictionary<string, object> file;
            GDEDataManager.Get(keys[i], out file);
            Dictionary<string, object> dict = rows[i].SaveToDict();
            Assert.Equal(file.Count, dict.Count);
            Assert.Equal(file["_gdeSchema"], dict["_gdeSchema"]);
            SameRow(rows[i], clones[i]);
        }
        List<GDEShopData> all = GDEDataManager.GetAllItems<GDEShopData>();
        // The shop DeepClone is expected to appear once more in GetAllItems<GDEShopData>, at the
        // end; renaming that entry leaves the original row's Name as "set_1".
        Assert.Equal(DBLoader.shopDts.Count + 1, all.Count);
        SameRow(clones[1], all[all.Count - 1]);
        all[all.Count - 1].Name = "copy";
        Assert.Equal("set_1", DBLoader.shopDts[1].Name);
    }

    /// <summary>
    /// Level-up costs read 120 for the first hero and 150 for Tower_2, whose first two star
    /// children are on; with 1000 gold a hero level-up moves the level to 2 and the cost to 180.
    /// </summary>
    [Fact]
    public void LevelUpCostsComeFromUpgradeRowsAndTheSaveSurvivesAReload()
    {
        GameHost.Start();
        UIRootLobby lobby = GameSceneClass._gLobbyUiRoot;
        UIShowHeroBtn hero = lobby._heroBtnList[0];
        lobby.buildTower(ePrefabs.Tower_2);
        UIShowTowerBtn tower = lobby._gridTowerObj.transform.Find("Tower_2").GetComponent<UIShowTowerBtn>();
        Assert.Equal("120", hero.levelupOnCostText.text);
        Assert.Equal("150", tower.levelupOnCostText.text);
        Assert.True(tower.starGradeObj.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(tower.starGradeObj.transform.GetChild(2).gameObject.activeSelf);
        UserData._myRealGold = 1000;
        GameHost.Tap(lobby.tglHero);
        GameHost.Click(hero.levelupOnBtnObj.GetComponent<Button>());
        GameHost.RunFrames(2);
        Assert.Equal("2", hero.levelText.text);
        Assert.Equal("180", hero.levelupOnCostText.text);
        UserData._myTowerData[ePrefabs.Tower_2]._myLv = 4;
        UserData._myTowerDeckList[0] = ePrefabs.Tower_2;
        UserData._myGateData.lv = 7;
        UserData._myWaveData._myBestWaveIdx = 33;
        UserData._myAutoBalData.winCount = 3;
        // SaveData, then ReloadData and LoadData: the asserts below check that the hero, tower,
        // decks, gate, best wave and win count come back after loading.
        UserData.SaveData();
        ReloadData();
        UserData.LoadData();
        HeroData h = UserData._myHeroData[ePrefabs.Paladin];
        TowerData t = UserData._myTowerData[ePrefabs.Tower_2];
        Assert.Equal(new[] { 2, 180 }, new[] { h._myLv, h._levelUpCost });
        // Tower_2 returns at level 4 with star grade 2, matching the two active stars above, and
        // one obtained.
        Assert.Equal(new[] { 4, 2, 1 }, new[] { t._myLv, t._starGrade, t._obtainNum });
        Assert.Equal(ePrefabs.Paladin, UserData._myHeroDeckList[0]);
        Assert.Equal(ePrefabs.Tower_2, UserData._myTowerDeckList[0]);
        Assert.Equal(7, UserData._myGateData.lv);
        Assert.Equal(33, UserData._myWaveData._myBestWaveIdx);
        Assert.Equal(3, UserData._myAutoBalData.winCount);
    }
}
