/*
 * Holds the player's items, item boxes, storage sizes and key counters in static fields and
 * persists them in PlayerPrefs. UserData loads and saves this store along with its own fields.
 * _itemBaseData and _waveGetItem are not written by SaveData.
 */
using System.Collections.Generic;

public static class UserItemData
{
    public static ItemBaseData _itemBaseData = new ItemBaseData();
    public static List<Item> _myItemBoxList = new List<Item>();
    public static List<Item> _myItemList = new List<Item>();
    public static List<Item> _waveGetItem = new List<Item>();
    public static int _itemStorageCnt;
    public static int _gemStorageCnt;
    public static int _keyCnt;
    public static int _keyMaxUpgradeCnt;
    public static int _keyEndTime;
    public static int _tutorialStep;
    public static int _newGem;
    public static int _newItem;
    public static int _newBox;

    public static void LoadData()
    {
        _myItemBoxList = PlayerPrefEx.getList<Item>("_myItemBoxList");
        _myItemList = PlayerPrefEx.getList<Item>("_myItemList");
        // Both storage counts start at 1 for a new player.
        _itemStorageCnt = PlayerPrefEx.getInt("_itemStorageCnt", 1);
        _gemStorageCnt = PlayerPrefEx.getInt("_gemStorageCnt", 1);
        // The upgrade count is read before the key count because the key count's default comes
        // from GetKeyMaxCnt, which uses it. A new player therefore starts with a full key cap.
        _keyMaxUpgradeCnt = PlayerPrefEx.getInt("_keyMaxUpgradeCnt");
        _keyCnt = PlayerPrefEx.getInt("_keyCnt", GetKeyMaxCnt());
        _keyEndTime = PlayerPrefEx.getInt("_keyEndTime");
        _tutorialStep = PlayerPrefEx.getInt("_tutorialStep");
        _newGem = PlayerPrefEx.getInt("_newGem");
        _newItem = PlayerPrefEx.getInt("_newItem");
        _newBox = PlayerPrefEx.getInt("_newBox");
    }

    public static void SaveData()
    {
        PlayerPrefEx.setList("_myItemBoxList", _myItemBoxList);
        PlayerPrefEx.setList("_myItemList", _myItemList);
        PlayerPrefEx.setInt("_itemStorageCnt", _itemStorageCnt);
        PlayerPrefEx.setInt("_gemStorageCnt", _gemStorageCnt);
        PlayerPrefEx.setInt("_keyMaxUpgradeCnt", _keyMaxUpgradeCnt);
        PlayerPrefEx.setInt("_keyCnt", _keyCnt);
        PlayerPrefEx.setInt("_keyEndTime", _keyEndTime);
        PlayerPrefEx.setInt("_tutorialStep", _tutorialStep);
        PlayerPrefEx.setInt("_newGem", _newGem);
        PlayerPrefEx.setInt("_newItem", _newItem);
        PlayerPrefEx.setInt("_newBox", _newBox);
    }

    // each key upgrade raises the cap by KeyUpMaxCnt
    public static int GetKeyMaxCnt()
    {
        // With KeyUpMaxCnt 5, zero upgrades give a cap of 5 and two upgrades give 15.
        return (_keyMaxUpgradeCnt + 1) * DBLoader.itemEtcDts[0].KeyUpMaxCnt;
    }
}
