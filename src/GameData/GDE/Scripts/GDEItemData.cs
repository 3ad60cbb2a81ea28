/*
 * Holds one item record: an integer Index and three strings, Type, NameKor and NameEng, each
 * exposed read-only. LoadFromDict reads them from a dictionary, then LoadFromSavedData asks
 * GDEDataManager for the same four field names under the record's key. It passes the current
 * values as fallbacks, so its results overwrite the dictionary ones. SaveToDict writes the four
 * fields back with an "Item" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEItemData : IGDEData
    {
        private int _Index;
        private string _Type;
        private string _NameKor;
        private string _NameEng;

        public GDEItemData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public string Type { get { return _Type; } }
        public string NameKor { get { return _NameKor; } }
        public string NameEng { get { return _NameEng; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Dictionary.Add throws on a duplicate key, but this dictionary was created on the
            // line above, so the schema tag cannot clash. The field names merged below match those
            // the two load methods read.
            dict.Add("_gdeSchema", "Item");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, Type.ToGDEDict("Type"));
            dict.Merge(true, NameKor.ToGDEDict("NameKor"));
            dict.Merge(true, NameEng.ToGDEDict("NameEng"));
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
                dict.TryGetString("Type", out _Type);
                dict.TryGetString("NameKor", out _NameKor);
                dict.TryGetString("NameEng", out _NameEng);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _Type = GDEDataManager.GetString(_key, "Type", _Type);
            _NameKor = GDEDataManager.GetString(_key, "NameKor", _NameKor);
            _NameEng = GDEDataManager.GetString(_key, "NameEng", _NameEng);
        }
    }
}
