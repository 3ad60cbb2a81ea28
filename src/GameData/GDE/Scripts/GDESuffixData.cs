/*
 * Holds one suffix record: an integer Index and four strings, ItemTarget, ItemTargetEng, SuffixKor
 * and SuffixEng, all read-only to callers. Loading is two passes under the same key: a dictionary
 * read, then a GDEDataManager read that takes each first-pass value as its fallback and keeps the
 * result. SaveToDict writes the five fields back with a "Suffix" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDESuffixData : IGDEData
    {
        private int _Index;
        private string _ItemTarget;
        private string _ItemTargetEng;
        private string _SuffixKor;
        private string _SuffixEng;

        public GDESuffixData(string key) : base(key)
        {
            // Registration happens after the base constructor has taken the key, under the name
            // SchemaName() returns.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public string ItemTarget { get { return _ItemTarget; } }
        public string ItemTargetEng { get { return _ItemTargetEng; } }
        public string SuffixKor { get { return _SuffixKor; } }
        public string SuffixEng { get { return _SuffixEng; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Suffix");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, ItemTarget.ToGDEDict("ItemTarget"));
            dict.Merge(true, ItemTargetEng.ToGDEDict("ItemTargetEng"));
            dict.Merge(true, SuffixKor.ToGDEDict("SuffixKor"));
            dict.Merge(true, SuffixEng.ToGDEDict("SuffixEng"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // _key is set first; LoadFromSavedData sets it to the same dataKey again, so the two
            // assignments agree.
            _key = dataKey;
            if (dict != null)
            {
                dict.TryGetInt("Index", out _Index);
                dict.TryGetString("ItemTarget", out _ItemTarget);
                dict.TryGetString("ItemTargetEng", out _ItemTargetEng);
                dict.TryGetString("SuffixKor", out _SuffixKor);
                dict.TryGetString("SuffixEng", out _SuffixEng);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // Each line passes the field's current value as the third argument and stores whatever
            // GDEDataManager returns, so this pass has the last word over LoadFromDict.
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _ItemTarget = GDEDataManager.GetString(_key, "ItemTarget", _ItemTarget);
            _ItemTargetEng = GDEDataManager.GetString(_key, "ItemTargetEng", _ItemTargetEng);
            _SuffixKor = GDEDataManager.GetString(_key, "SuffixKor", _SuffixKor);
            _SuffixEng = GDEDataManager.GetString(_key, "SuffixEng", _SuffixEng);
        }
    }
}
