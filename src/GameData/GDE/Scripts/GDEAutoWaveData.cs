/*
 * Data record for the AutoWave schema, holding a wave number, a group count and a monster count as
 * read-only properties. Loading reads the given dictionary first and then lets saved values
 * override each field. SaveToDict writes the schema tag and all three fields.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEAutoWaveData : IGDEData
    {
        private int _Wave;
        private int _GroupCount;
        private int _MonCount;

        public GDEAutoWaveData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Wave { get { return _Wave; } }
        public int GroupCount { get { return _GroupCount; } }
        public int MonCount { get { return _MonCount; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "AutoWave");
            dict.Merge(true, Wave.ToGDEDict("Wave"));
            dict.Merge(true, GroupCount.ToGDEDict("GroupCount"));
            dict.Merge(true, MonCount.ToGDEDict("MonCount"));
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
                dict.TryGetInt("Wave", out _Wave);
                dict.TryGetInt("GroupCount", out _GroupCount);
                dict.TryGetInt("MonCount", out _MonCount);
            }
            // Saved values are applied last, so they win over the dictionary values.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // _key is set again so this method also works when it is called on its own.
            _key = dataKey;
            _Wave = GDEDataManager.GetInt(_key, "Wave", _Wave);
            _GroupCount = GDEDataManager.GetInt(_key, "GroupCount", _GroupCount);
            _MonCount = GDEDataManager.GetInt(_key, "MonCount", _MonCount);
        }
    }
}
