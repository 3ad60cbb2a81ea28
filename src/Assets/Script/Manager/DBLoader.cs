/*
 * Holds the game's data tables in memory as static lists and registers loaded assets into shared
 * dictionaries on Global. Init must run first to create every list, then Load fills each list by
 * appending every row GDEDataManager returns for that type; anything read before Init sees null
 * lists. Most Get methods scan a list and return the first row whose key matches, or null, so
 * duplicate keys resolve to the earliest row. The set...Dic methods key already loaded assets by
 * file name and keep the first asset seen for each key. The last helpers split strings and
 * rotate-and-offset an integer without touching the tables.
 */
using UnityEngine;
using GameDataEditor;
using System;
using UnityEngine.SceneManagement;
using Spine.Unity;
using System.Collections.Generic;
using Facebook.Unity;
using DG.Tweening;

public static class DBLoader
{
    /// <summary>
    /// Backing lists for each table; they stay null until Init runs, and Load appends to whatever
    /// lists Init created.
    /// </summary>
    static List<GDEGameVersionData> _gameVersionDts = null;
    static List<GDELayerData> _layerDts = null;
    static List<GDEBonusWPData> _bonusWPDts = null;
    static List<GDECharacterBasicData> _characterBasicDts = null;
    static List<GDECharacterGrowthData> _characterGrowthDts = null;
    static List<GDEChampWaveData> _champWaveDts = null;
    static List<GDEAutoWaveData> _autoWaveDts = null;
    static List<GDEWavePatternData> _wavePtrnDts = null;
    static List<GDEUpgradeData> _upgradeDts = null;
    static List<GDERewardData> _rewardDts = null;
    static List<GDEStringTableData> _stringDts = null;
    static List<GDEExtraValueData> _extraValDts = null;
    static List<GDETowerGatchaData> _towerGachaDts = null;
    static List<GDEShopData> _shopDts = null;
    static List<GDEBldgData> _bldgDts = null;
    static List<GDESkillData> _skillDts = null;
    static List<GDETalentsData> _talentsDts = null;
    static List<GDETalentsExpData> _talentsExpDts = null;
    static List<GDENeedStoneData> _needStone = null;
    /// <summary>
    /// Filled from the same GDEChampWaveData rows as _champWaveDts but kept as a separate list; the
    /// champ wave lookups below read this one, while bossWaveDts exposes the other.
    /// </summary>
    static List<GDEChampWaveData> _champDts = null;
    static List<GDESkinShopData> _skinShopDts = null;
    static List<GDEStageData> _stageDts = null;
    static List<GDEEtcStageData> _etcStageDts = null;
    static List<GDEInfinityRewardData> _infinityReward = null;
    static List<GDEItemData> _itemDts = null;
    static List<GDEEquipmentData> _equiDts = null;
    static List<GDEGemData> _gemDts = null;
    static List<GDEPrefixData> _prefixDts = null;
    static List<GDESuffixData> _suffixDts = null;
    static List<GDEOptionsData> _optionDts = null;
    static List<GDEAbiltiesData> _abilDts = null;
    static List<GDEItemBoxData> _itemBoxDts = null;
    static List<GDEEtcValuesData> _itemEtcDts = null;
    static List<GDEMonDropRateData> _monDropDts = null;

    /// <summary>
    /// Each getter hands out the live list, so a caller that adds or removes items changes the
    /// table every other reader sees.
    /// </summary>
    public static List<GDEGameVersionData> gameVersionDts { get { return _gameVersionDts; } }
    public static List<GDELayerData> layerDts { get { return _layerDts; } }
    public static List<GDEBonusWPData> bonusWPDts { get { return _bonusWPDts; } }
    public static List<GDECharacterBasicData> characterBasicDts { get { return _characterBasicDts; } }
    public static List<GDECharacterGrowthData> characterGrowthDts { get { return _characterGrowthDts; } }
    public static List<GDEChampWaveData> bossWaveDts { get { return _champWaveDts; } }
    public static List<GDEAutoWaveData> autoWaveDts { get { return _autoWaveDts; } }
    public static List<GDEWavePatternData> wavePtrnDts { get { return _wavePtrnDts; } }
    public static List<GDEUpgradeData> upgradeDts { get { return _upgradeDts; } }
    public static List<GDERewardData> rewardDts { get { return _rewardDts; } }
    public static List<GDEStringTableData> stringDts { get { return _stringDts; } }
    public static List<GDEExtraValueData> extraValDts { get { return _extraValDts; } }
    public static List<GDETowerGatchaData> towerGachaDts { get { return _towerGachaDts; } }
    public static List<GDEShopData> shopDts { get { return _shopDts; } }
    public static List<GDEBldgData> bldgDts { get { return _bldgDts; } }
    public static List<GDESkillData> skillDts { get { return _skillDts; } }
    public static List<GDETalentsData> talentsDts { get { return _talentsDts; } }
    public static List<GDETalentsExpData> talentsExpDts { get { return _talentsExpDts; } }
    public static List<GDENeedStoneData> needStone { get { return _needStone; } }
    public static List<GDEChampWaveData> champDts { get { return _champDts; } }
    public static List<GDESkinShopData> skinShopDts { get { return _skinShopDts; } }
    public static List<GDEStageData> stageDts { get { return _stageDts; } }
    public static List<GDEEtcStageData> etcStageDts { get { return _etcStageDts; } }
    public static List<GDEInfinityRewardData> infinityReward { get { return _infinityReward; } }
    /// <summary>
    /// This getter and several below have no public modifier, so code outside this class reaches
    /// those tables only through the Get methods.
    /// </summary>
    static List<GDEMonDropRateData> monDropDts { get { return _monDropDts; } }
    public static List<GDEItemData> itemDts { get { return _itemDts; } }
    static List<GDEEquipmentData> equiDts { get { return _equiDts; } }
    static List<GDEGemData> gemDts { get { return _gemDts; } }
    static List<GDEPrefixData> prefixDts { get { return _prefixDts; } }
    static List<GDESuffixData> suffixDts { get { return _suffixDts; } }
    static List<GDEOptionsData> optionDts { get { return _optionDts; } }
    static List<GDEAbiltiesData> abilDts { get { return _abilDts; } }
    static List<GDEItemBoxData> itemBoxDts { get { return _itemBoxDts; } }
    public static List<GDEEtcValuesData> itemEtcDts { get { return _itemEtcDts; } }

    /// <summary>
    /// Replaces every list with a new empty one; calling it again drops loaded rows, which is what
    /// lets Load run again without duplicating them.
    /// </summary>
    public static void Init()
    {        
        _gameVersionDts = new List<GDEGameVersionData>();
        _layerDts = new List<GDELayerData>();
        _bonusWPDts = new List<GDEBonusWPData>();
        _characterBasicDts = new List<GDECharacterBasicData>();
        _characterGrowthDts = new List<GDECharacterGrowthData>();
        _champWaveDts = new List<GDEChampWaveData>();
        _autoWaveDts = new List<GDEAutoWaveData>();
        _wavePtrnDts = new List<GDEWavePatternData>();
        _upgradeDts = new List<GDEUpgradeData>();
        _rewardDts = new List<GDERewardData>();
        _stringDts = new List<GDEStringTableData>();
        _extraValDts = new List<GDEExtraValueData>();
        _towerGachaDts = new List<GDETowerGatchaData>();
        _shopDts = new List<GDEShopData>();
        _bldgDts = new List<GDEBldgData>();
        _skillDts = new List<GDESkillData>();
        _talentsDts = new List<GDETalentsData>();
        _talentsExpDts = new List<GDETalentsExpData>();
        _skinShopDts = new List<GDESkinShopData>();
        _stageDts = new List<GDEStageData>();
        _etcStageDts = new List<GDEEtcStageData>();
        _infinityReward = new List<GDEInfinityRewardData>();
        _needStone = new List<GDENeedStoneData>();
        _champDts = new List<GDEChampWaveData>();
        _monDropDts = new List<GDEMonDropRateData>();
        _itemDts = new List<GDEItemData>();
        _equiDts = new List<GDEEquipmentData>();
        _gemDts = new List<GDEGemData>();
        _prefixDts = new List<GDEPrefixData>();
        _suffixDts = new List<GDESuffixData>();
        _optionDts = new List<GDEOptionsData>();
        _abilDts = new List<GDEAbiltiesData>();
        _itemBoxDts = new List<GDEItemBoxData>();
        _itemEtcDts = new List<GDEEtcValuesData>();
    }

    /// <summary>
    /// Appends each element of value to copy in order without clearing copy first; an empty value
    /// adds nothing, and a null copy throws only once there is an element to add.
    /// </summary>
    public static void CopyList<T>(List<T> value, List<T> copy)
    {
        for(int i = 0; i < value.Count; i++)
        {
            copy.Add(value[i]);
        }
    }

    /// <summary>
    /// Must follow Init because it adds into the lists Init creates; calling it twice without Init
    /// in between doubles every table. Each list keeps the order GetAllItems returns, and
    /// order-sensitive lookups such as GetInfinityRewardData depend on it.
    /// </summary>
    public static void Load()
    {
        CopyList(GDEDataManager.GetAllItems<GDEGameVersionData>(), _gameVersionDts);
        CopyList(GDEDataManager.GetAllItems<GDELayerData>(), _layerDts);
        CopyList(GDEDataManager.GetAllItems<GDEBonusWPData>(), _bonusWPDts);
        CopyList(GDEDataManager.GetAllItems<GDECharacterBasicData>(), _characterBasicDts);
        CopyList(GDEDataManager.GetAllItems<GDECharacterGrowthData>(), _characterGrowthDts);
        CopyList(GDEDataManager.GetAllItems<GDEChampWaveData>(), _champWaveDts);
        CopyList(GDEDataManager.GetAllItems<GDEAutoWaveData>(), _autoWaveDts);
        CopyList(GDEDataManager.GetAllItems<GDEWavePatternData>(), _wavePtrnDts);
        CopyList(GDEDataManager.GetAllItems<GDEUpgradeData>(), _upgradeDts);
        CopyList(GDEDataManager.GetAllItems<GDERewardData>(), _rewardDts);
        CopyList(GDEDataManager.GetAllItems<GDEStringTableData>(), _stringDts);
        CopyList(GDEDataManager.GetAllItems<GDEExtraValueData>(), _extraValDts);
        CopyList(GDEDataManager.GetAllItems<GDETowerGatchaData>(), _towerGachaDts);
        CopyList(GDEDataManager.GetAllItems<GDEShopData>(), _shopDts);
        CopyList(GDEDataManager.GetAllItems<GDEBldgData>(), _bldgDts);
        CopyList(GDEDataManager.GetAllItems<GDESkillData>(), _skillDts);
        CopyList(GDEDataManager.GetAllItems<GDETalentsData>(), _talentsDts);
        CopyList(GDEDataManager.GetAllItems<GDETalentsExpData>(), _talentsExpDts);
        CopyList(GDEDataManager.GetAllItems<GDENeedStoneData>(), _needStone);
        // Same row type as the _champWaveDts load above, copied a second time into _champDts.
        CopyList(GDEDataManager.GetAllItems<GDEChampWaveData>(), _champDts);
        CopyList(GDEDataManager.GetAllItems<GDEItemData>(), _itemDts);
        CopyList(GDEDataManager.GetAllItems<GDEEquipmentData>(), _equiDts);
        CopyList(GDEDataManager.GetAllItems<GDEGemData>(), _gemDts);
        CopyList(GDEDataManager.GetAllItems<GDEPrefixData>(), _prefixDts);
        CopyList(GDEDataManager.GetAllItems<GDESuffixData>(), _suffixDts);
        CopyList(GDEDataManager.GetAllItems<GDEOptionsData>(), _optionDts);
        CopyList(GDEDataManager.GetAllItems<GDEAbiltiesData>(), _abilDts);
        CopyList(GDEDataManager.GetAllItems<GDEItemBoxData>(), _itemBoxDts);
        CopyList(GDEDataManager.GetAllItems<GDEEtcValuesData>(), _itemEtcDts);
        CopyList(GDEDataManager.GetAllItems<GDEMonDropRateData>(), _monDropDts);

        CopyList(GDEDataManager.GetAllItems<GDESkinShopData>(), _skinShopDts);
        CopyList(GDEDataManager.GetAllItems<GDEStageData>(), _stageDts);
        CopyList(GDEDataManager.GetAllItems<GDEEtcStageData>(), _etcStageDts);
        CopyList(GDEDataManager.GetAllItems<GDEInfinityRewardData>(), _infinityReward);
    }


    /// <summary>
    /// Collects every row for the stage in table order; an unknown stage yields an empty list
    /// rather than null.
    /// </summary>
    public static List<GDEChampWaveData> GetChampWaveListData(int stageIdx)
    {
        List<GDEChampWaveData> list = new List<GDEChampWaveData>();
        for(int i = 0; i < _champDts.Count; i++)
        {
            if (_champDts[i].StageIndex == stageIdx)
            {
                list.Add(_champDts[i]);
            }
        }

        return list;
    }

    public static GDEChampWaveData GetChampWaveData(int stageIdx, eDifficulty diff)
    {
        for (int i = 0; i < _champDts.Count; i++)
        {
            // Difficulty is stored as text and matched against the enum member name, so a row
            // spelled differently from the eDifficulty name never matches and the method falls
            // through to null.
            if (_champDts[i].StageIndex == stageIdx && _champDts[i].Difficulty == diff.ToString())
            {
                return _champDts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first row, in list order, whose NeedWave is strictly above wave, with waves
    /// beyond the second-to-last threshold sent straight to the last row. The table needs at least
    /// two rows, or Count - 2 is out of range and the indexer throws.
    /// </summary>
    public static GDEInfinityRewardData GetInfinityRewardData(int wave)
    {
        // Example with NeedWave 10, 20, 30: wave 35 exceeds 20 and gets the 30 row here; wave 20
        // does not, so the loop passes 10 and 20, which are not above 20, and returns the 30 row;
        // wave 5 returns the 10 row.
        if (wave > _infinityReward[_infinityReward.Count - 2].NeedWave)
        {
            return _infinityReward[_infinityReward.Count - 1];
        }
        
        for(int i = 0; i < _infinityReward.Count; i++)
        {
            if(_infinityReward[i].NeedWave > wave)
            {
                return _infinityReward[i];
            }
        }

        // Reached only when no row's NeedWave exceeds wave, for example when wave equals the
        // second-to-last threshold and the last threshold is no larger.
        return null;
    }

    /// <summary>
    /// Exact level match; a level with no row returns null, so callers must check before use.
    /// </summary>
    public static GDENeedStoneData GetNeedStoneData(int level)
    {
        for(int i = 0; i < _needStone.Count; i++)
        {
            if(_needStone[i].Level == level)
            {
                return _needStone[i];
            }
        }

        return null;
    }

    public static GDEStageData GetStageData(int stage)
    {
        for(int i = 0; i < _stageDts.Count; i++)
        {
            if(_stageDts[i].StageIndex == stage)
            {
                return _stageDts[i];
            }
        }

        return null;
    }

    public static GDESkinShopData GetSkinData(int idx)
    {
        for (int i = 0; i < _skinShopDts.Count; i++)
        {
            // Matches the Index column; the first matching skin wins and a miss gives null.
            if (_skinShopDts[i].Index == idx)
            {
                return _skinShopDts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// CostKind is compared as exact, case-sensitive text, so the key must match the table
    /// spelling.
    /// </summary>
    public static GDEUpgradeData GetUpgradeData(string costKind)
    {
        for(int i = 0; i < _upgradeDts.Count; i++)
        {
            if (_upgradeDts[i].CostKind == costKind)
            {
                return _upgradeDts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Unlike the other lookups this returns a number, and 0 when no row has the level, which a
    /// caller cannot tell apart from a row whose Exp is 0.
    /// </summary>
    public static int GetTalentsExpData(int level)
    {
        for(int i = 0; i < _talentsExpDts.Count; i++)
        {
            if(_talentsExpDts[i].LV == level)
            {
                return _talentsExpDts[i].Exp;
            }
        }

        return 0;
    }

    /// <summary>
    /// Two overloads search the same table, this one by IndexName and the next by IndexNo; each
    /// returns the first match or null.
    /// </summary>
    public static GDETalentsData GetTalentsData(string indexName)
    {
        for (int i = 0; i < _talentsDts.Count; i++)
        {
            if(_talentsDts[i].IndexName == indexName)
            {
                return _talentsDts[i];
            }
        }

        return null;
    }

    public static GDETalentsData GetTalentsData(int index)
    {
        for (int i = 0; i < _talentsDts.Count; i++)
        {
            if (_talentsDts[i].IndexNo == index)
            {
                return _talentsDts[i];
            }
        }

        return null;
    }


    /// <summary>
    /// Reads the table that only this class can reach directly; first IndexName match wins, null
    /// when absent.
    /// </summary>
    public static GDEMonDropRateData GetMonDropData(string indexName)
    {
        for(int i = 0; i < _monDropDts.Count; i++)
        {
            if(_monDropDts[i].IndexName == indexName)
            {
                return _monDropDts[i];
            }
        }


        return null;
    }

    /// <summary>
    /// Linear scan by IndexName; skill rows are found only through exact name equality.
    /// </summary>
    public static GDESkillData GetSkillData(string indexName)
    {
        for(int i = 0; i < _skillDts.Count; i++)
        {
            if(_skillDts[i].IndexName == indexName)
            {
                return _skillDts[i];
            }
        }

        return null;
    }

    public static GDECharacterBasicData GetCharacterBasicData(string indexName)
    {
        for(int i = 0; i < _characterBasicDts.Count; i++)
        {
            if(_characterBasicDts[i].IndexName == indexName)
            {
                return _characterBasicDts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// This and the lookups below match on the integer Index column with the same first-match,
    /// null-on-miss rule.
    /// </summary>
    public static GDEAbiltiesData GetAbilData(int abilIdx)
    {
        for(int i = 0; i < _abilDts.Count; i++)
        {
            if(_abilDts[i].Index == abilIdx)
            {
                return _abilDts[i];
            }
        }

        return null;
    }

    public static GDEOptionsData GetOptionData(int optionIdx)
    {
        for (int i = 0; i < _optionDts.Count; i++)
        {
            if (_optionDts[i].Index == optionIdx)
            {
                return _optionDts[i];
            }
        }

        return null;
    }

    public static GDEPrefixData GetPrefixData(int prefixIdx)
    {
        for (int i = 0; i < _prefixDts.Count; i++)
        {
            if (_prefixDts[i].Index == prefixIdx)
            {
                return _prefixDts[i];
            }
        }

        return null;
    }

    public static GDESuffixData GetSuffixData(int suffixIdx)
    {
        for (int i = 0; i < _suffixDts.Count; i++)
        {
            if (_suffixDts[i].Index == suffixIdx)
            {
                return _suffixDts[i];
            }
        }

        return null;
    }

    public static GDEItemBoxData GetItemBoxData(int boxNo)
    {
        for (int i = 0; i < _itemBoxDts.Count; i++)
        {
            if (_itemBoxDts[i].Index == boxNo)
            {
                return _itemBoxDts[i];
            }
        }

        return null;
    }

    public static GDEItemData GetItemData(int itemNo)
    {
        for (int i = 0; i < _itemDts.Count; i++)
        {
            if (_itemDts[i].Index == itemNo)
            {
                return _itemDts[i];
            }
        }
        return null;
    }

    public static GDEEquipmentData GetEquipmentData(int itemNo)
    {
        for (int i = 0; i < _equiDts.Count; i++)
        {
            if (_equiDts[i].Index == itemNo)
            {
                return _equiDts[i];
            }
        }
        return null;
    }



    public static GDEGemData GetGemData(int gemNo)
    {
        for (int i = 0; i < _gemDts.Count; i++)
        {
            if (_gemDts[i].Index == gemNo)
            {
                return _gemDts[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a list of Gem-typed items whose gem row has the given tier. Every item typed Gem
    /// needs a gem row with the same Index, because a null from GetGemData would throw when Tier is
    /// read. Each Gem item triggers a full scan of the gem table.
    /// </summary>
    public static List<GDEItemData> GetGemTierList(int tier)
    {
        List<GDEItemData> gemlist = new List<GDEItemData>();

        for(int i = 0; i < _itemDts.Count; i++)
        {
            // Type is compared as exact, case-sensitive text, so other item types are skipped
            // before any gem lookup.
            if(_itemDts[i].Type == "Gem")
            {
                if(GetGemData(_itemDts[i].Index).Tier == tier)
                {
                    gemlist.Add(_itemDts[i]);
                }
            }
        }
        
        return gemlist;
    }

    /// <summary>
    /// Same pattern for Equipment items against the equipment table, with the same requirement that
    /// each such item has an equipment row sharing its Index.
    /// </summary>
    public static List<GDEItemData> GetItemTierList(int tier)
    {
        List<GDEItemData> itemlist = new List<GDEItemData>();

        for (int i = 0; i < _itemDts.Count; i++)
        {
            if (_itemDts[i].Type == "Equipment")
            {
                if (GetEquipmentData(_itemDts[i].Index).Tier == tier)
                {
                    itemlist.Add(_itemDts[i]);
                }
            }
        }

        return itemlist;
    }

    /// <summary>
    /// Two overloads search the shop table, by Index here and by exact Name below; each returns the
    /// first match or null.
    /// </summary>
    public static GDEShopData GetShopData(int indexNo)
    {
        for(int i = 0; i < _shopDts.Count; i++)
        {
            if (_shopDts[i].Index == indexNo)
            {
                return _shopDts[i];
            }
        }

        return null;
    }

    public static GDEShopData GetShopData(string name)
    {
        for (int i = 0; i < _shopDts.Count; i++)
        {
            if (_shopDts[i].Name == name)
            {
                return _shopDts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Two overloads search the building table, by IndexName here and by Index below, with the same
    /// first-match rule.
    /// </summary>
    public static GDEBldgData GetBldgData(string indexName)
    {
        for(int i = 0; i < _bldgDts.Count; i++)
        {
            if(_bldgDts[i].IndexName == indexName)
            {
                return _bldgDts[i];
            }
        }

        return null;
    }

    public static GDEBldgData GetBldgData(int bldgNo)
    {
        for (int i = 0; i < _bldgDts.Count; i++)
        {
            if (_bldgDts[i].Index == bldgNo)
            {
                return _bldgDts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Keys each asset by the ePrefabs member named after its file name and stores it as a
    /// GameObject. A name that is not an ePrefabs member makes Enum.Parse throw ArgumentException,
    /// and an element that is not a GameObject makes the cast throw InvalidCastException; either
    /// stops the loop with earlier entries already added.
    /// </summary>
    public static void setPrefabDic(object[] files)
    {
        // Logs the asset count as a warning, then each asset name as it is processed.
        Debug.LogWarning(files.Length);

        for (int i = 0; i < files.Length; i++)
        {
            GameObject outreturn;
            Debug.Log(files[i].ToString());

            // The TryGetValue guard keeps Dictionary.Add from throwing ArgumentException when two
            // assets map to the same key; the first one registered stays. The name is parsed again
            // for the Add.
            if (Global._prefabDic.TryGetValue((ePrefabs)Enum.Parse(typeof(ePrefabs), Util.GetFileName(files[i].ToString())), out outreturn) == false)
            {
                Global._prefabDic.Add((ePrefabs)Enum.Parse(typeof(ePrefabs), Util.GetFileName(files[i].ToString())), (GameObject)files[i]);
            }
        }
    }

    /// <summary>
    /// Same first-wins registration for sprites, keyed by the file name string rather than an enum,
    /// so any name is accepted.
    /// </summary>
    public static void setSpriteDic(Sprite[] files)
    {
        for (int i = 0; i < files.Length; i++)
        {
            Sprite outreturn;

            if (Global._sprDic.TryGetValue(Util.GetFileName(files[i].ToString()), out outreturn) == false)
            {
                Global._sprDic.Add(Util.GetFileName(files[i].ToString()), files[i]);
            }
        }
    }

    /// <summary>
    /// Registers Spine skeleton data into _SSdDic with the same first-wins rule.
    /// </summary>
    public static void setSSDataAssetDic(SkeletonDataAsset[] files)
    {
        for (int i = 0; i < files.Length; i++)
        {
            SkeletonDataAsset outreturn;
            if (Global._SSdDic.TryGetValue(Util.GetFileName(files[i].ToString()), out outreturn) == false)
            {
                Global._SSdDic.Add(Util.GetFileName(files[i].ToString()), files[i]);
            }
        }
    }

    /// <summary>
    /// Same as above but into the separate _spineBldgDic, so one name can exist in both
    /// dictionaries without clashing.
    /// </summary>
    public static void setSpineBldgAssetDic(SkeletonDataAsset[] files)
    {
        for (int i = 0; i < files.Length; i++)
        {
            SkeletonDataAsset outreturn;
            if (Global._spineBldgDic.TryGetValue(Util.GetFileName(files[i].ToString()), out outreturn) == false)
            {
                Global._spineBldgDic.Add(Util.GetFileName(files[i].ToString()), files[i]);
            }
        }
    }


    /// <summary>
    /// Every character of delimStr acts as its own delimiter, not the whole string: with delimStr
    /// ",;" the input "a,b;c" gives a, b and c. Adjacent delimiters yield empty entries, so "a,,b"
    /// gives three items.
    /// </summary>
    public static string[] SplitString(string str, string delimStr)
    {
        char[] delimiter = delimStr.ToCharArray();

        return str.Split(delimiter);
    }

    /// <summary>
    /// Reinterprets the bits as unsigned, rotates them left by four, then subtracts 3918 with
    /// unsigned wraparound before casting back. Example: 1 rotates to 16, and 16 - 3918 wraps,
    /// giving -3902 as an int; 0x10000000 rotates to 1 and gives -3917.
    /// </summary>
    public static int GetInt(int value)
    {
        uint pWord = (uint)value;
        // The right shift by 28 brings the top four bits back in at the bottom, so no bits are
        // lost, and since the subtraction also wraps, distinct inputs give distinct outputs.
        return (int)(((pWord << 4) | (pWord >> 28)) - 3918);
    }

}
