/*
 * Holds a single string, IndexName, for one keyed record. LoadFromDict reads it from a dictionary
 * and then defers to LoadFromSavedData, which replaces it with GDEDataManager's string for the
 * same key and field, passing the dictionary value as fallback. SaveToDict writes it back tagged
 * "MonDropRate".
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEMonDropRateData : IGDEData
    {
        private string _IndexName;

        public GDEMonDropRateData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public string IndexName { get { return _IndexName; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "MonDropRate");
            dict.Merge(true, IndexName.ToGDEDict("IndexName"));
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
                // If dict is null this read is skipped and _IndexName keeps its prior value, which
                // is null on a fresh object.
                dict.TryGetString("IndexName", out _IndexName);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _IndexName = GDEDataManager.GetString(_key, "IndexName", _IndexName);
        }
    }
}
