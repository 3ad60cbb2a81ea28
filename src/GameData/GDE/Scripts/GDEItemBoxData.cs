using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEItemBoxData : IGDEData
    {
        private int _Index;

        public GDEItemBoxData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "ItemBox");
            dict.Merge(true, Index.ToGDEDict("Index"));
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
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
        }
    }
}
