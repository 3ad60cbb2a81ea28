/*
 * Holds a single integer, NeedWave, for one keyed record. LoadFromDict reads it from a dictionary,
 * and LoadFromSavedData replaces it with GDEDataManager's value for the same key, using the
 * dictionary value as fallback. SaveToDict writes it back under the "InfinityReward" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEInfinityRewardData : IGDEData
    {
        private int _NeedWave;

        public GDEInfinityRewardData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int NeedWave { get { return _NeedWave; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "InfinityReward");
            dict.Merge(true, NeedWave.ToGDEDict("NeedWave"));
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
                dict.TryGetInt("NeedWave", out _NeedWave);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // Example: a new object loaded with a null dict still has _NeedWave at 0, so 0 is the
            // fallback handed to GetInt.
            _NeedWave = GDEDataManager.GetInt(_key, "NeedWave", _NeedWave);
        }
    }
}
