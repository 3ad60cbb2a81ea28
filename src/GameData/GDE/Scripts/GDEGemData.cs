/*
 * Holds one gem record: three ints, two lists and two description strings. Everything is read-only
 * except the public list fields. LoadFromDict fills the fields from a dictionary and then calls
 * LoadFromSavedData. That method re-reads each field from GDEDataManager under the same key, with
 * the current value as fallback, so the saved-data pass decides the final values. SaveToDict
 * writes the same seven field names back out under the "Gem" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEGemData : IGDEData
    {
        private int _Index;
        private int _Tier;
        private int _AbilitiesIndex;
        /// <summary>
        /// These are public fields rather than properties, so callers may swap or edit the lists.
        /// Nothing in this class sends such edits to GDEDataManager, and the next LoadFromSavedData
        /// reassigns both.
        /// </summary>
        public List<int> SuffixIndex;
        public List<float> StatRange;
        private string _DescKOR;
        private string _DescENG;

        public GDEGemData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public int Tier { get { return _Tier; } }
        public int AbilitiesIndex { get { return _AbilitiesIndex; } }
        public string DescKOR { get { return _DescKOR; } }
        public string DescENG { get { return _DescENG; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Gem");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, Tier.ToGDEDict("Tier"));
            dict.Merge(true, AbilitiesIndex.ToGDEDict("AbilitiesIndex"));
            dict.Merge(true, SuffixIndex.ToGDEDict("SuffixIndex"));
            dict.Merge(true, StatRange.ToGDEDict("StatRange"));
            dict.Merge(true, DescKOR.ToGDEDict("DescKOR"));
            dict.Merge(true, DescENG.ToGDEDict("DescENG"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With a null dict the dictionary step is skipped and the fields keep their current
            // values. On a fresh object those are 0 for the ints and null for the strings and
            // lists, and they become the fallbacks below.
            if (dict != null)
            {
                dict.TryGetInt("Index", out _Index);
                dict.TryGetInt("Tier", out _Tier);
                dict.TryGetInt("AbilitiesIndex", out _AbilitiesIndex);
                dict.TryGetIntList("SuffixIndex", out SuffixIndex);
                dict.TryGetFloatList("StatRange", out StatRange);
                dict.TryGetString("DescKOR", out _DescKOR);
                dict.TryGetString("DescENG", out _DescENG);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _Tier = GDEDataManager.GetInt(_key, "Tier", _Tier);
            _AbilitiesIndex = GDEDataManager.GetInt(_key, "AbilitiesIndex", _AbilitiesIndex);
            SuffixIndex = GDEDataManager.GetIntList(_key, "SuffixIndex", SuffixIndex);
            StatRange = GDEDataManager.GetFloatList(_key, "StatRange", StatRange);
            _DescKOR = GDEDataManager.GetString(_key, "DescKOR", _DescKOR);
            _DescENG = GDEDataManager.GetString(_key, "DescENG", _DescENG);
        }
    }
}
