/*
 * Holds one item-box record of four integers: Index, Tier, ItemCnt and GemCnt. Loading runs in two
 * passes under the same key: first from a supplied dictionary, then through GDEDataManager. Each
 * value from the first pass becomes the fallback for the second. SaveToDict emits the four fields
 * plus an "ItemBox" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEItemBoxData : IGDEData
    {
        private int _Index;
        private int _Tier;
        private int _ItemCnt;
        private int _GemCnt;

        public GDEItemBoxData(string key) : base(key)
        {
            // The base constructor runs first with the key. This line then registers the key with
            // GDEDataManager under the name SchemaName() returns for this object.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public int Tier { get { return _Tier; } }
        public int ItemCnt { get { return _ItemCnt; } }
        public int GemCnt { get { return _GemCnt; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "ItemBox");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, Tier.ToGDEDict("Tier"));
            dict.Merge(true, ItemCnt.ToGDEDict("ItemCnt"));
            dict.Merge(true, GemCnt.ToGDEDict("GemCnt"));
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
                // Each field is an out argument, so C# requires the call to assign it before
                // returning, even when the key is missing from dict.
                dict.TryGetInt("Index", out _Index);
                dict.TryGetInt("Tier", out _Tier);
                dict.TryGetInt("ItemCnt", out _ItemCnt);
                dict.TryGetInt("GemCnt", out _GemCnt);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _Tier = GDEDataManager.GetInt(_key, "Tier", _Tier);
            _ItemCnt = GDEDataManager.GetInt(_key, "ItemCnt", _ItemCnt);
            _GemCnt = GDEDataManager.GetInt(_key, "GemCnt", _GemCnt);
        }
    }
}
