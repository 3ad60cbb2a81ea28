/*
 * Holds one string-table record of three strings: IndexName, KOR and ENG. LoadFromDict reads them
 * from a dictionary and then calls LoadFromSavedData. That method replaces each with
 * GDEDataManager's value for the same key and field, passing the current value as fallback.
 * SaveToDict writes the three back with a "StringTable" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEStringTableData : IGDEData
    {
        private string _IndexName;
        private string _KOR;
        private string _ENG;

        public GDEStringTableData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public string IndexName { get { return _IndexName; } }
        public string KOR { get { return _KOR; } }
        public string ENG { get { return _ENG; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "StringTable");
            dict.Merge(true, IndexName.ToGDEDict("IndexName"));
            dict.Merge(true, KOR.ToGDEDict("KOR"));
            dict.Merge(true, ENG.ToGDEDict("ENG"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With a null dict these reads are skipped, so on a new object all three strings stay
            // null, and null is what the saved-data pass falls back to.
            if (dict != null)
            {
                dict.TryGetString("IndexName", out _IndexName);
                dict.TryGetString("KOR", out _KOR);
                dict.TryGetString("ENG", out _ENG);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _IndexName = GDEDataManager.GetString(_key, "IndexName", _IndexName);
            _KOR = GDEDataManager.GetString(_key, "KOR", _KOR);
            _ENG = GDEDataManager.GetString(_key, "ENG", _ENG);
        }
    }
}
