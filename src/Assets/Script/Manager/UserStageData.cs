/*
 * Holds stage progress, infinity and champion progress, tutorial flags and stamina as static
 * fields kept in player prefs. LoadData reads every saved key and SaveData writes the same keys
 * back, so a key added to one must be added to the other. _selectStage is set at runtime and is
 * not saved.
 */
using System.Collections.Generic;

public static class UserStageData
{
    public static StageData _selectStage;
    public static List<StageData> _stageDataList = new List<StageData>();
    public static int _bestStageIdx;
    public static string _mapName;
    public static int _ifIdx = 1;
    public static int _ifBsetIdx = 1;
    public static List<int> _champClearList = new List<int>();
    public static int _newIcon;
    public static int _champNewIcon;
    public static int _mapTutorial;
    public static int _staminaCnt;
    public static int _staminaMax = 5;
    public static int _staminaEndTime;
    public static int _staminaReloadTime = 600;

    public static void LoadData()
    {
        _stageDataList = PlayerPrefEx.getList<StageData>("_stageDataList");
        // Pads the saved list up to the stage table's size with fresh entries numbered from 1;
        // e.g. 3 saved entries and 5 stages adds _idx 4 and 5. Saved entries beyond the table are
        // kept.
        for (int i = _stageDataList.Count; i < DBLoader.stageDts.Count; i++)
        {
            StageData sd = new StageData();
            sd._idx = i + 1;
            _stageDataList.Add(sd);
        }
        _bestStageIdx = PlayerPrefEx.getInt("_bestStageIdx");
        // Both infinity indices start at 1 when they were never saved.
        _ifIdx = PlayerPrefEx.getInt("_ifIdx", 1);
        _ifBsetIdx = PlayerPrefEx.getInt("_ifBsetIdx", 1);
        _champClearList = PlayerPrefEx.getList<int>("_champClearList");
        _newIcon = PlayerPrefEx.getInt("_newIcon");
        _champNewIcon = PlayerPrefEx.getInt("_champNewIcon");
        _mapTutorial = PlayerPrefEx.getInt("_mapTutorial");
        // A player with no saved stamina starts full, at _staminaMax.
        _staminaCnt = PlayerPrefEx.getInt("_staminaCnt", _staminaMax);
        _staminaEndTime = PlayerPrefEx.getInt("_staminaEndTime");
    }

    public static void SaveData()
    {
        // The keys here must match the ones LoadData reads, or saved values are lost on the next
        // load.
        PlayerPrefEx.setList("_stageDataList", _stageDataList);
        PlayerPrefEx.setInt("_bestStageIdx", _bestStageIdx);
        PlayerPrefEx.setInt("_ifIdx", _ifIdx);
        PlayerPrefEx.setInt("_ifBsetIdx", _ifBsetIdx);
        PlayerPrefEx.setList("_champClearList", _champClearList);
        PlayerPrefEx.setInt("_newIcon", _newIcon);
        PlayerPrefEx.setInt("_champNewIcon", _champNewIcon);
        PlayerPrefEx.setInt("_mapTutorial", _mapTutorial);
        PlayerPrefEx.setInt("_staminaCnt", _staminaCnt);
        PlayerPrefEx.setInt("_staminaEndTime", _staminaEndTime);
    }
}
