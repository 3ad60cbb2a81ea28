/*
 * Keeps one TalentsExp record holding the LV and Exp ints. The constructor registers its key with
 * GDEDataManager, LoadFromDict reads both values from a dict and then from GDEDataManager, and
 * SaveToDict writes them back under the "TalentsExp" schema.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDETalentsExpData : IGDEData
    {
        private int _LV;
        private int _Exp;

        public GDETalentsExpData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int LV { get { return _LV; } }
        public int Exp { get { return _Exp; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "TalentsExp");
            dict.Merge(true, LV.ToGDEDict("LV"));
            dict.Merge(true, Exp.ToGDEDict("Exp"));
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
                dict.TryGetInt("LV", out _LV);
                dict.TryGetInt("Exp", out _Exp);
            }
            // Runs after the dict reads, so whatever GDEDataManager returns for this key becomes
            // the final LV and Exp, even when the dict was null.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _LV = GDEDataManager.GetInt(_key, "LV", _LV);
            _Exp = GDEDataManager.GetInt(_key, "Exp", _Exp);
        }
    }
}
