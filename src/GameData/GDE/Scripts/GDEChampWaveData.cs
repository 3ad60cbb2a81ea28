/*
 * Data record for the ChampWave schema: an index, a stage index, a difficulty label and a list of
 * reward ints. Loading reads the given dictionary and then lets saved values override each field.
 * SaveToDict writes the schema tag and all four fields.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEChampWaveData : IGDEData
    {
        private int _Index;
        private int _StageIndex;
        private string _Difficulty;
        /// <summary>
        /// A public field rather than a read-only property, so callers can replace or edit the
        /// list; both loading steps assign it a list from the readers.
        /// </summary>
        public List<int> RewardList;

        public GDEChampWaveData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public int StageIndex { get { return _StageIndex; } }
        public string Difficulty { get { return _Difficulty; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "ChampWave");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, StageIndex.ToGDEDict("StageIndex"));
            dict.Merge(true, Difficulty.ToGDEDict("Difficulty"));
            dict.Merge(true, RewardList.ToGDEDict("RewardList"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict != null)
            {
                dict.TryGetInt("Index", out _Index);
                dict.TryGetInt("StageIndex", out _StageIndex);
                dict.TryGetString("Difficulty", out _Difficulty);
                dict.TryGetIntList("RewardList", out RewardList);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _StageIndex = GDEDataManager.GetInt(_key, "StageIndex", _StageIndex);
            _Difficulty = GDEDataManager.GetString(_key, "Difficulty", _Difficulty);
            // The list loaded from the dictionary is the fallback when no saved list exists.
            RewardList = GDEDataManager.GetIntList(_key, "RewardList", RewardList);
        }
    }
}
