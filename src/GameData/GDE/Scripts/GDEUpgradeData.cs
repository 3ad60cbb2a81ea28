/*
 * Keeps one Upgrade record with CostKind, CostFirst and CostIncrease. The constructor registers
 * its key with GDEDataManager. LoadFromDict fills the three fields from a dict and then replaces
 * each one with what GDEDataManager returns for the same key. SaveToDict writes them back tagged
 * with the "Upgrade" schema. Outside code can read the values, but only the load methods change
 * them.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEUpgradeData : IGDEData
    {
        private string _CostKind;
        private int _CostFirst;
        private int _CostIncrease;

        public GDEUpgradeData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public string CostKind { get { return _CostKind; } }
        public int CostFirst { get { return _CostFirst; } }
        public int CostIncrease { get { return _CostIncrease; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Upgrade");
            dict.Merge(true, CostKind.ToGDEDict("CostKind"));
            dict.Merge(true, CostFirst.ToGDEDict("CostFirst"));
            dict.Merge(true, CostIncrease.ToGDEDict("CostIncrease"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With a null dict the three fields keep their earlier values, and those values are
            // what each GDEDataManager Get call in LoadFromSavedData receives as its third
            // argument.
            if (dict != null)
            {
                dict.TryGetString("CostKind", out _CostKind);
                dict.TryGetInt("CostFirst", out _CostFirst);
                dict.TryGetInt("CostIncrease", out _CostIncrease);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _CostKind = GDEDataManager.GetString(_key, "CostKind", _CostKind);
            _CostFirst = GDEDataManager.GetInt(_key, "CostFirst", _CostFirst);
            _CostIncrease = GDEDataManager.GetInt(_key, "CostIncrease", _CostIncrease);
        }
    }
}
