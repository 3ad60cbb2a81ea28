/*
 * Data record for the EtcStage schema with a single int, IfStoneReward. It is loaded first from
 * the given dictionary, then from saved values, and SaveToDict writes it back with its schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEEtcStageData : IGDEData
    {
        private int _IfStoneReward;

        public GDEEtcStageData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int IfStoneReward { get { return _IfStoneReward; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "EtcStage");
            dict.Merge(true, IfStoneReward.ToGDEDict("IfStoneReward"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // The key is set before the null check, so the record keeps its key even with no
            // dictionary.
            _key = dataKey;
            if (dict != null)
            {
                dict.TryGetInt("IfStoneReward", out _IfStoneReward);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The dictionary value is the fallback, so a saved value wins.
            _IfStoneReward = GDEDataManager.GetInt(_key, "IfStoneReward", _IfStoneReward);
        }
    }
}
