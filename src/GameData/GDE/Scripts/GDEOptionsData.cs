/*
 * Holds one options record: three integer indexes, an int list RequireRank and a float list
 * StatRange. Loading is a dictionary pass followed by a GDEDataManager pass under the same key.
 * Each saved-data call receives the value from the first pass as its fallback, and its result
 * replaces the field. SaveToDict writes the five field names back with an "Options" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEOptionsData : IGDEData
    {
        private int _Index;
        private int _AbilitiesIndex;
        private int _SuffixIndex;
        /// <summary>
        /// The two lists are public fields, so callers can edit or replace them. Only the load
        /// methods here reassign them, and no code in this class writes list changes through
        /// GDEDataManager.
        /// </summary>
        public List<int> RequireRank;
        public List<float> StatRange;

        public GDEOptionsData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public int AbilitiesIndex { get { return _AbilitiesIndex; } }
        public int SuffixIndex { get { return _SuffixIndex; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Options");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, AbilitiesIndex.ToGDEDict("AbilitiesIndex"));
            dict.Merge(true, SuffixIndex.ToGDEDict("SuffixIndex"));
            // The list fields are read directly, not through properties, so whatever a caller
            // stored in them is what gets saved.
            dict.Merge(true, RequireRank.ToGDEDict("RequireRank"));
            dict.Merge(true, StatRange.ToGDEDict("StatRange"));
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
                dict.TryGetInt("AbilitiesIndex", out _AbilitiesIndex);
                dict.TryGetInt("SuffixIndex", out _SuffixIndex);
                dict.TryGetIntList("RequireRank", out RequireRank);
                dict.TryGetFloatList("StatRange", out StatRange);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _AbilitiesIndex = GDEDataManager.GetInt(_key, "AbilitiesIndex", _AbilitiesIndex);
            _SuffixIndex = GDEDataManager.GetInt(_key, "SuffixIndex", _SuffixIndex);
            RequireRank = GDEDataManager.GetIntList(_key, "RequireRank", RequireRank);
            StatRange = GDEDataManager.GetFloatList(_key, "StatRange", StatRange);
        }
    }
}
