/*
 * Holds the player's save in static fields and moves it to and from PlayerPrefs. LoadData reads
 * each field with a first-run default, fills in any missing hero and tower entries, pads the tower
 * deck, and makes sure building slot 0 exists. It then loads the stage, town, item and skin
 * stores, and SaveAllData writes the same set back. Mana, speed counters and talent experience
 * save themselves as they change. Most keys are the field names, so changing a key string leaves
 * the old stored value unread.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

public static class UserData
{
    public static double _myRealGold;
    public static double _myRealEnhanceStone;
    public static int _myWood;
    public static int _myJewel;
    public static string _nickName;
    /// <summary>
    /// Player ID. On a first run it is a fresh GUID of 32 hex digits.
    /// </summary>
    public static string _CaUId;
    public static int _FirstReward;
    public static int _FirstReturn;
    public static int _TownOpen;
    public static int _towerTutorial;
    public static int _autoSkillOnOff;
    public static int _autoBattleOnOff;
    public static int _buildInstantly;
    public static int _bldgLocalPush;
    public static int _hallLocalPush;
    public static int _keyAdsCnt;
    public static int _autoManaCnt;
    public static int _speed2Cnt;
    public static int _speed3Cnt;
    public static int _currentSpeedRateIdx;
    public static int _talLv;
    public static int _talExp;
    public static int _talPoint;
    public static int _talResetCnt;
    public static int _rewardExp;
    /// <summary>
    /// Upgrade count per talent index name. A missing name counts as 0, and a reset removes the
    /// entry rather than storing 0.
    /// </summary>
    static Dictionary<string, int> _talentsDic = new Dictionary<string, int>();
    public static int _GateLevel;
    public static GateData _myGateData;
    public static MinionData _BowManData;
    public static MinionData _FootManData;
    public static MinionData _BombManData;
    public static MinionData _CatapultData;
    /// <summary>
    /// Keyed by hero kind. After LoadData, it holds an entry for every hero kind defined in
    /// ePrefabs.
    /// </summary>
    public static Dictionary<ePrefabs, HeroData> _myHeroData = new Dictionary<ePrefabs, HeroData>();
    public static Dictionary<ePrefabs, HeroUIData> _myHeroUiData = new Dictionary<ePrefabs, HeroUIData>();
    public static List<ePrefabs> _myHeroDeckList = new List<ePrefabs>();
    public static Dictionary<ePrefabs, TowerData> _myTowerData = new Dictionary<ePrefabs, TowerData>();
    /// <summary>
    /// After LoadData, this holds at least six entries, with empty slots set to None.
    /// </summary>
    public static List<ePrefabs> _myTowerDeckList = new List<ePrefabs>();
    public static WaveData _myWaveData;
    public static AutoBalanceData _myAutoBalData;
    public static GDEChampWaveData _selectChampData;
    /// <summary>
    /// Keyed by building slot number. Slot 0 is created on load if it is absent.
    /// </summary>
    public static Dictionary<int, Bldg> _myBldgData = new Dictionary<int, Bldg>();

    // a new player's data when nothing is saved
    public static void LoadData()
    {
        // A new player is detected by the absence of the saved hero dictionary, checked before
        // anything is read or written. The first-run branch at the end saves that dictionary, so
        // this test is true only once.
        bool isNew = !PlayerPrefs.HasKey("_myHeroData");
        Environments._bgmOn = PlayerPrefEx.getInt("BgmOn", 1);
        Environments._effOn = PlayerPrefEx.getInt("EffOn", 1);
        // Gold and stone are doubles, which PlayerPrefs has no setter for, so they are stored as
        // JSON text.
        _myRealGold = PlayerPrefEx.getClass("_myRealGold", 0.0);
        _myRealEnhanceStone = PlayerPrefEx.getClass("_myRealEnhanceStone", 0.0);
        _myWood = PlayerPrefEx.getInt("_myWood");
        _myJewel = PlayerPrefEx.getInt("_myJewel");
        _nickName = PlayerPrefEx.getString("_nickName");
        // The fresh GUID is only the read default. It persists once SaveData writes _CaUId, which
        // a first run does at the end of this method.
        _CaUId = PlayerPrefEx.getString("_CaUId", Guid.NewGuid().ToString("N"));
        _FirstReward = PlayerPrefEx.getInt("_FirstReward");
        _FirstReturn = PlayerPrefEx.getInt("_FirstReturn");
        _TownOpen = PlayerPrefEx.getInt("_TownOpen");
        _towerTutorial = PlayerPrefEx.getInt("_towerTutorial");
        _autoSkillOnOff = PlayerPrefEx.getInt("_autoSkillOnOff");
        _autoBattleOnOff = PlayerPrefEx.getInt("_autoBattleOnOff");
        _buildInstantly = PlayerPrefEx.getInt("_buildInstantly");
        _bldgLocalPush = PlayerPrefEx.getInt("_bldgLocalPush");
        _hallLocalPush = PlayerPrefEx.getInt("_hallLocalPush");
        _keyAdsCnt = PlayerPrefEx.getInt("_keyAdsCnt");
        _autoManaCnt = PlayerPrefEx.getInt("_autoManaCnt");
        _speed2Cnt = PlayerPrefEx.getInt("_speed2Cnt");
        _speed3Cnt = PlayerPrefEx.getInt("_speed3Cnt");
        // The speed index, talent level and gate level default to 1, and the other counters
        // default to 0.
        _currentSpeedRateIdx = PlayerPrefEx.getInt("_currentSpeedRateIdx", 1);
        _talLv = PlayerPrefEx.getInt("_talLv", 1);
        _talExp = PlayerPrefEx.getInt("_talExp");
        _talPoint = PlayerPrefEx.getInt("_talPoint");
        _talResetCnt = PlayerPrefEx.getInt("_talResetCnt");
        _talentsDic = PlayerPrefEx.getDic<string, int>("_talentsDic");
        _GateLevel = PlayerPrefEx.getInt("_GateLevel", 1);
        // A first run gets level 1 with enhanceNeedNum 1 for the gate and all four minion kinds,
        // and wave index 1.
        _myGateData = PlayerPrefEx.getClass("_myGateData", new GateData { lv = 1, enhanceNeedNum = 1 });
        _BowManData = PlayerPrefEx.getClass("_BowManData", new MinionData { lv = 1, enhanceNeedNum = 1 });
        _FootManData = PlayerPrefEx.getClass("_FootManData", new MinionData { lv = 1, enhanceNeedNum = 1 });
        _BombManData = PlayerPrefEx.getClass("_BombManData", new MinionData { lv = 1, enhanceNeedNum = 1 });
        _CatapultData = PlayerPrefEx.getClass("_CatapultData", new MinionData { lv = 1, enhanceNeedNum = 1 });
        _myWaveData = PlayerPrefEx.getClass("_myWaveData", new WaveData { idx = 1 });
        _myAutoBalData = PlayerPrefEx.getClass("_myAutoBalData", new AutoBalanceData());
        // Saved collections replace the fields' initial empty ones. With no saved key, each getDic
        // or getList returns a new empty one.
        _myHeroData = PlayerPrefEx.getDic<ePrefabs, HeroData>("_myHeroData");
        _myHeroDeckList = PlayerPrefEx.getList<ePrefabs>("_myHeroDeckList");
        _myTowerData = PlayerPrefEx.getDic<ePrefabs, TowerData>("_myTowerData");
        _myTowerDeckList = PlayerPrefEx.getList<ePrefabs>("_myTowerDeckList");
        _myBldgData = PlayerPrefEx.getDic<int, Bldg>("_myBldgData");

        // Adds a default entry for each hero kind strictly between heroStart (1500) and heroMax
        // (2999), and each tower kind strictly between Castle (1300) and towerMax (1499), that the
        // save lacks. For example, Paladin (1501) becomes a hero and Tower_1 (1301) a tower, while
        // the bounds themselves are skipped.
        foreach (ePrefabs kind in Enum.GetValues(typeof(ePrefabs)))
        {
            if (kind > ePrefabs.heroStart && kind < ePrefabs.heroMax && !_myHeroData.ContainsKey(kind))
                _myHeroData.Add(kind, new HeroData(kind));
            else if (kind > ePrefabs.Castle && kind < ePrefabs.towerMax && !_myTowerData.ContainsKey(kind))
                _myTowerData.Add(kind, new TowerData(kind));
        }
        // Pads with None up to six entries; a longer saved list is left as it is.
        while (_myTowerDeckList.Count < 6)
            _myTowerDeckList.Add(ePrefabs.None);
        // Building slot 0 is seeded from the first building table row, with an upgrade count of 1.
        if (!_myBldgData.ContainsKey(0))
        {
            Bldg hall = new Bldg();
            hall.CopyData(DBLoader.bldgDts[0]);
            hall._upgradeCnt = 1;
            hall._slotNo = 0;
            _myBldgData.Add(0, hall);
        }

        // The four sub-stores load before the first-run save below, so that save writes their
        // defaults too.
        UserStageData.LoadData();
        UserTownData.LoadData();
        UserItemData.LoadData();
        UserSkinData.LoadData();

        // On a first run, Paladin becomes owned with deck number 1 and is added to the deck list,
        // and then everything is saved.
        if (isNew)
        {
            _myHeroData[ePrefabs.Paladin]._bOwned = true;
            _myHeroData[ePrefabs.Paladin]._myDeckNum = 1;
            _myHeroDeckList.Add(ePrefabs.Paladin);
            SaveAllData();
        }
    }

    // the player's whole save: UserData's own fields and the stage, town, item and skin data
    public static void SaveAllData()
    {
        SaveData();
        UserStageData.SaveData();
        UserTownData.SaveData();
        UserItemData.SaveData();
        UserSkinData.SaveData();
    }

    /// <summary>
    /// Writes only UserData's own fields; the other stores are written by SaveAllData.
    /// </summary>
    public static void SaveData()
    {
        PlayerPrefEx.setClass("_myRealGold", _myRealGold);
        PlayerPrefEx.setClass("_myRealEnhanceStone", _myRealEnhanceStone);
        PlayerPrefEx.setInt("_myWood", _myWood);
        PlayerPrefEx.setInt("_myJewel", _myJewel);
        PlayerPrefEx.setString("_nickName", _nickName);
        PlayerPrefEx.setString("_CaUId", _CaUId);
        PlayerPrefEx.setInt("_FirstReward", _FirstReward);
        PlayerPrefEx.setInt("_FirstReturn", _FirstReturn);
        PlayerPrefEx.setInt("_TownOpen", _TownOpen);
        PlayerPrefEx.setInt("_towerTutorial", _towerTutorial);
        PlayerPrefEx.setInt("_autoSkillOnOff", _autoSkillOnOff);
        PlayerPrefEx.setInt("_autoBattleOnOff", _autoBattleOnOff);
        PlayerPrefEx.setInt("_buildInstantly", _buildInstantly);
        PlayerPrefEx.setInt("_bldgLocalPush", _bldgLocalPush);
        PlayerPrefEx.setInt("_hallLocalPush", _hallLocalPush);
        PlayerPrefEx.setInt("_keyAdsCnt", _keyAdsCnt);
        PlayerPrefEx.setInt("_autoManaCnt", _autoManaCnt);
        PlayerPrefEx.setInt("_speed2Cnt", _speed2Cnt);
        PlayerPrefEx.setInt("_speed3Cnt", _speed3Cnt);
        PlayerPrefEx.setInt("_currentSpeedRateIdx", _currentSpeedRateIdx);
        PlayerPrefEx.setInt("_talLv", _talLv);
        PlayerPrefEx.setInt("_talExp", _talExp);
        PlayerPrefEx.setInt("_talPoint", _talPoint);
        PlayerPrefEx.setInt("_talResetCnt", _talResetCnt);
        // The talent dictionary is saved whole, so entries removed by a reset also vanish from the
        // save.
        PlayerPrefEx.setDic("_talentsDic", _talentsDic);
        PlayerPrefEx.setInt("_GateLevel", _GateLevel);
        PlayerPrefEx.setClass("_myGateData", _myGateData);
        PlayerPrefEx.setClass("_BowManData", _BowManData);
        PlayerPrefEx.setClass("_FootManData", _FootManData);
        PlayerPrefEx.setClass("_BombManData", _BombManData);
        PlayerPrefEx.setClass("_CatapultData", _CatapultData);
        PlayerPrefEx.setClass("_myWaveData", _myWaveData);
        PlayerPrefEx.setClass("_myAutoBalData", _myAutoBalData);
        PlayerPrefEx.setDic("_myHeroData", _myHeroData);
        PlayerPrefEx.setList("_myHeroDeckList", _myHeroDeckList);
        PlayerPrefEx.setDic("_myTowerData", _myTowerData);
        PlayerPrefEx.setList("_myTowerDeckList", _myTowerDeckList);
        PlayerPrefEx.setDic("_myBldgData", _myBldgData);
    }

    /// <summary>
    /// Changes the count and writes just this one key at once, without a full save.
    /// </summary>
    public static void UpdateMana(int add)
    {
        _autoManaCnt += add;
        PlayerPrefEx.setInt("_autoManaCnt", _autoManaCnt);
    }

    /// <summary>
    /// Uses the same single-key write as UpdateMana.
    /// </summary>
    public static void UpdateSpeed2(int add)
    {
        _speed2Cnt += add;
        PlayerPrefEx.setInt("_speed2Cnt", _speed2Cnt);
    }

    public static void UpdateSpeed3(int add)
    {
        _speed3Cnt += add;
        PlayerPrefEx.setInt("_speed3Cnt", _speed3Cnt);
    }

    // a talent point per level, up to level 50
    public static void UpdateTalExp(int exp)
    {
        _talExp += exp;
        int need = DBLoader.GetTalentsExpData(_talLv);
        // Carries leftover experience across several levels in one call. For example, at level 3
        // needing 100 and level 4 needing 150, a total of 260 ends at level 5 with 10 left and 2
        // new points, if level 5 needs more than 10. It stops at level 50, or when the table's
        // need is 0 or less, and leaves any surplus in _talExp.
        while (_talLv < 50 && need > 0 && _talExp >= need)
        {
            _talExp -= need;
            _talLv++;
            _talPoint++;
            need = DBLoader.GetTalentsExpData(_talLv);
        }
        // Saves everything, not just the talent fields.
        SaveAllData();
    }

    /// <summary>
    /// A missing name returns 0, since TryGetValue leaves the out value at its default.
    /// </summary>
    public static int GetTalentsUpgrade(string indexName)
    {
        int cnt;
        _talentsDic.TryGetValue(indexName, out cnt);
        return cnt;
    }

    public static void SetTalentsUpgrade(string indexName)
    {
        // Each call adds one upgrade to the talent's count, starting from 0 for a new name.
        _talentsDic[indexName] = GetTalentsUpgrade(indexName) + 1;
    }

    public static void SetTalentsReset(string indexName)
    {
        // After removal, the talent's count reads as 0.
        _talentsDic.Remove(indexName);
    }

    public static int GetMinionLevel(ePrefabs kind)
    {
        return GetMinionData(kind).lv;
    }

    public static MinionData GetMinionData(ePrefabs kind)
    {
        // Every kind not listed, including MinionHumanBow and any non-minion kind, falls through
        // to the bow data.
        switch (kind)
        {
            case ePrefabs.MinionHumanSword:
                return _FootManData;
            case ePrefabs.MinionHumanBomb:
                return _BombManData;
            case ePrefabs.MinionCatapult:
                return _CatapultData;
        }
        return _BowManData;
    }
}
