/*
 * Holds one prefix record: three integer indexes, the lists RequireRank and StatRange, and the
 * strings PrefixKor and PrefixEng. LoadFromDict reads all seven from a dictionary and then calls
 * LoadFromSavedData. That method reads each again from GDEDataManager under the same key, giving
 * the current value as fallback and keeping the result. SaveToDict rebuilds a dictionary with the
 * same seven field names and a "Prefix" schema tag, matching the names LoadFromDict reads.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEPrefixData : IGDEData
    {
        private int _Index;
        private int _AbilitiesIndex;
        private int _SuffixTargetIndex;
        /// <summary>
        /// Public lists: as far as this class is concerned, edits made by callers stay in memory
        /// only, and the next LoadFromSavedData replaces both references.
        /// </summary>
        public List<int> RequireRank;
        public List<float> StatRange;
        private string _PrefixKor;
        private string _PrefixEng;

        public GDEPrefixData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public int AbilitiesIndex { get { return _AbilitiesIndex; } }
        public int SuffixTargetIndex { get { return _SuffixTargetIndex; } }
        public string PrefixKor { get { return _PrefixKor; } }
        public string PrefixEng { get { return _PrefixEng; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Prefix");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, AbilitiesIndex.ToGDEDict("AbilitiesIndex"));
            dict.Merge(true, SuffixTargetIndex.ToGDEDict("SuffixTargetIndex"));
            dict.Merge(true, RequireRank.ToGDEDict("RequireRank"));
            dict.Merge(true, StatRange.ToGDEDict("StatRange"));
            dict.Merge(true, PrefixKor.ToGDEDict("PrefixKor"));
            dict.Merge(true, PrefixEng.ToGDEDict("PrefixEng"));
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
                dict.TryGetInt("SuffixTargetIndex", out _SuffixTargetIndex);
                // The list out arguments replace the whole list reference. Any list a caller was
                // holding from before is no longer the one stored here.
                dict.TryGetIntList("RequireRank", out RequireRank);
                dict.TryGetFloatList("StatRange", out StatRange);
                dict.TryGetString("PrefixKor", out _PrefixKor);
                dict.TryGetString("PrefixEng", out _PrefixEng);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // Field names passed here must match those in LoadFromDict and SaveToDict. A mismatch
            // would make a field read or write under a different name in one path only.
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _AbilitiesIndex = GDEDataManager.GetInt(_key, "AbilitiesIndex", _AbilitiesIndex);
            _SuffixTargetIndex = GDEDataManager.GetInt(_key, "SuffixTargetIndex", _SuffixTargetIndex);
            RequireRank = GDEDataManager.GetIntList(_key, "RequireRank", RequireRank);
            StatRange = GDEDataManager.GetFloatList(_key, "StatRange", StatRange);
            _PrefixKor = GDEDataManager.GetString(_key, "PrefixKor", _PrefixKor);
            _PrefixEng = GDEDataManager.GetString(_key, "PrefixEng", _PrefixEng);
        }
    }
}
