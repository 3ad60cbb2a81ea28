/*
 * Static store of town progress: a UI flag, the time the player left, the worker collection time
 * and per-building upgrade counts, all persisted through PlayerPrefEx. LoadData turns a saved
 * leave time into the worker start time and then zeroes the leave time in memory, so the next save
 * stores 0. SetUpgradeCnt and SetOutTime save at once. The other getters read upgrade counts of
 * particular buildings by index name.
 */
using System.Collections.Generic;

public static class UserTownData
{
    public static int _uiActive;
    static int _outTime;
    public static int _workerTime;  //일꾼이 마지막으로 자원을 가져온 시각
    static Dictionary<string, int> _upgradeDic = new Dictionary<string, int>();

    public static void LoadData()
    {
        _uiActive = PlayerPrefEx.getInt("_uiActive");
        _outTime = PlayerPrefEx.getInt("_outTime");
        //나가 있던 시간도 일꾼이 채집 (한 번만)
        _workerTime = _outTime > 0 ? _outTime : Util.GetUnixTime();
        _outTime = 0;
        _upgradeDic = PlayerPrefEx.getDic<string, int>("_townUpgrade");
    }

    public static void SaveData()
    {
        PlayerPrefEx.setInt("_uiActive", _uiActive);
        PlayerPrefEx.setInt("_outTime", _outTime);
        PlayerPrefEx.setDic("_townUpgrade", _upgradeDic);
    }

    public static int GetUpgradeCnt(string indexName)
    {
        int cnt;
        // An unknown index name gives 0, because TryGetValue leaves the default value.
        _upgradeDic.TryGetValue(indexName, out cnt);
        return cnt;
    }

    public static void SetUpgradeCnt(string indexName, int cnt)
    {
        _upgradeDic[indexName] = cnt;
        SaveData();
    }

    public static int GetWorkerCnt()
    {
        int cnt = 0;
        for (int i = 0; i < DBLoader.bldgDts.Count; i++)
        {
            // Sums the upgrade counts of every workerhut row of type upgrade; for example, two
            // such rows at 2 and 3 give 5 workers.
            if (DBLoader.bldgDts[i].BldgType == "workerhut" && DBLoader.bldgDts[i].Type == "upgrade")
                cnt += GetUpgradeCnt(DBLoader.bldgDts[i].IndexName);
        }
        return cnt;
    }

    public static void SetHeroAttackMaxCnt(string indexName, int cnt)
    {
        SetUpgradeCnt(indexName, cnt);
    }

    public static int GetReturnStonePlusUpgradeCnt()
    {
        return GetUpgradeCnt("bldg_lab_01");
    }

    public static int GetManaHaveUpgradeCnt()
    {
        return GetUpgradeCnt("bldg_manatree_01");
    }

    // bldg_barrack_01/02/03 hire the footmen, bombmen and catapults
    public static bool GetBarrackUnitCheck(ePrefabs kind)
    {
        // The kind is offset from MinionHumanSword, so MinionHumanSword reads bldg_barrack_01 and
        // the next two enum values read 02 and 03. Those three kinds must therefore stay
        // consecutive in the enum.
        return GetUpgradeCnt("bldg_barrack_0" + (kind - ePrefabs.MinionHumanSword + 1)) > 0;
    }

    public static void SetOutTime(int unixTime)
    {
        _outTime = unixTime;
        SaveData();
    }
}
