/*
 * Keeps the player's equipped and owned skin index lists in player prefs. LoadData must run before
 * the getters. On a first run it equips and owns the first shop skin of each of the five types.
 * SetUpgradeCnt records ownership and saves at once.
 */
using System.Collections.Generic;

public static class UserSkinData
{
    /// <summary>
    /// Slot order for _eqDataList; GetSlot maps an ePrefabs name to its position here.
    /// </summary>
    static readonly string[] _types = { "BaseBlank", "MinionHumanBow", "MinionHumanSword", "MinionHumanBomb", "MinionCatapult" };
    public static List<int> _eqDataList = new List<int>();
    static List<int> _ownList = new List<int>();

    public static void LoadData()
    {
        _eqDataList = PlayerPrefEx.getList<int>("_skinEqList");
        _ownList = PlayerPrefEx.getList<int>("_skinOwnList");
        if (_eqDataList.Count == 0)
        {
            // default skin: the first of each type
            for (int t = 0; t < _types.Length; t++)
            {
                for (int i = 0; i < DBLoader.skinShopDts.Count; i++)
                {
                    if (DBLoader.skinShopDts[i].Type == _types[t])
                    {
                        _eqDataList.Add(DBLoader.skinShopDts[i].Index);
                        _ownList.Add(DBLoader.skinShopDts[i].Index);
                        break;
                    }
                }
            }
        }
    }

    public static void SaveData()
    {
        PlayerPrefEx.setList("_skinEqList", _eqDataList);
        PlayerPrefEx.setList("_skinOwnList", _ownList);
    }

    //_eqDataList 슬롯: 0 기지, 1 활잡이, 2 민병대, 3 투사, 4 투석기 (그 외 -1)
    public static int GetSlot(ePrefabs kind)
    {
        // Returns -1 when the kind's name is not in _types; e.g. MinionHumanSword gives 2.
        return System.Array.IndexOf(_types, kind.ToString());
    }

    public static int GetUpgradeCnt(int skinIndex)
    {
        // Ownership is reported as a count of 1 or 0.
        return _ownList.Contains(skinIndex) ? 1 : 0;
    }

    public static void SetUpgradeCnt(int skinIndex)
    {
        if (!_ownList.Contains(skinIndex))
            _ownList.Add(skinIndex);
        SaveData();
    }
}
