/*
 * Holds one skin-shop record of fourteen read-only values: ints, strings and two floats, several
 * in numbered pairs. LoadFromDict reads every field from a dictionary and then calls
 * LoadFromSavedData. That method asks GDEDataManager for the same fourteen names under the
 * record's key, passing each current value as fallback and keeping the result. SaveToDict writes
 * the fourteen fields back with a "SkinShop" schema tag. Each field name appears in all three
 * methods, so adding or renaming a field means editing all three plus the property list.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDESkinShopData : IGDEData
    {
        private int _Index;
        private string _Type;
        private string _NameKor;
        private string _NameEng;
        private string _SpineName;
        private string _SkinName;
        private int _NeedIndex;
        private int _NeedValue;
        /// <summary>
        /// The numbered fields come in pairs, a 1 and a 2 copy. The two AbilitiesValue fields are
        /// floats while the index fields are ints, and the load and save methods use the matching
        /// float or int readers for each.
        /// </summary>
        private int _AbilitiesIndex1;
        private int _AbilitiesIndex2;
        private int _SuffixIndex1;
        private int _SuffixIndex2;
        private float _AbilitiesValue1;
        private float _AbilitiesValue2;

        public GDESkinShopData(string key) : base(key)
        {
            // Registers this record's key with GDEDataManager under the name SchemaName() gives.
            // The base constructor has already run with the same key.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public string Type { get { return _Type; } }
        public string NameKor { get { return _NameKor; } }
        public string NameEng { get { return _NameEng; } }
        public string SpineName { get { return _SpineName; } }
        public string SkinName { get { return _SkinName; } }
        public int NeedIndex { get { return _NeedIndex; } }
        public int NeedValue { get { return _NeedValue; } }
        public int AbilitiesIndex1 { get { return _AbilitiesIndex1; } }
        public int AbilitiesIndex2 { get { return _AbilitiesIndex2; } }
        public int SuffixIndex1 { get { return _SuffixIndex1; } }
        public int SuffixIndex2 { get { return _SuffixIndex2; } }
        public float AbilitiesValue1 { get { return _AbilitiesValue1; } }
        public float AbilitiesValue2 { get { return _AbilitiesValue2; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Dictionary.Add would throw on a duplicate key, but the dictionary was created on the
            // line above, so the schema tag is its first entry.
            dict.Add("_gdeSchema", "SkinShop");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, Type.ToGDEDict("Type"));
            dict.Merge(true, NameKor.ToGDEDict("NameKor"));
            dict.Merge(true, NameEng.ToGDEDict("NameEng"));
            dict.Merge(true, SpineName.ToGDEDict("SpineName"));
            dict.Merge(true, SkinName.ToGDEDict("SkinName"));
            dict.Merge(true, NeedIndex.ToGDEDict("NeedIndex"));
            dict.Merge(true, NeedValue.ToGDEDict("NeedValue"));
            dict.Merge(true, AbilitiesIndex1.ToGDEDict("AbilitiesIndex1"));
            dict.Merge(true, AbilitiesIndex2.ToGDEDict("AbilitiesIndex2"));
            dict.Merge(true, SuffixIndex1.ToGDEDict("SuffixIndex1"));
            dict.Merge(true, SuffixIndex2.ToGDEDict("SuffixIndex2"));
            dict.Merge(true, AbilitiesValue1.ToGDEDict("AbilitiesValue1"));
            dict.Merge(true, AbilitiesValue2.ToGDEDict("AbilitiesValue2"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // If dict is null, none of the fourteen reads happen and every field keeps its
            // previous value: 0, 0f or null on a new object. For example, a fresh record loaded
            // with a null dict passes NeedValue 0 and SkinName null as fallbacks below.
            if (dict != null)
            {
                dict.TryGetInt("Index", out _Index);
                dict.TryGetString("Type", out _Type);
                dict.TryGetString("NameKor", out _NameKor);
                dict.TryGetString("NameEng", out _NameEng);
                dict.TryGetString("SpineName", out _SpineName);
                dict.TryGetString("SkinName", out _SkinName);
                dict.TryGetInt("NeedIndex", out _NeedIndex);
                dict.TryGetInt("NeedValue", out _NeedValue);
                dict.TryGetInt("AbilitiesIndex1", out _AbilitiesIndex1);
                dict.TryGetInt("AbilitiesIndex2", out _AbilitiesIndex2);
                dict.TryGetInt("SuffixIndex1", out _SuffixIndex1);
                dict.TryGetInt("SuffixIndex2", out _SuffixIndex2);
                dict.TryGetFloat("AbilitiesValue1", out _AbilitiesValue1);
                dict.TryGetFloat("AbilitiesValue2", out _AbilitiesValue2);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // _key is set again so this method works on its own. Each of the fourteen lines below
            // overwrites its field with GDEDataManager's answer.
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _Type = GDEDataManager.GetString(_key, "Type", _Type);
            _NameKor = GDEDataManager.GetString(_key, "NameKor", _NameKor);
            _NameEng = GDEDataManager.GetString(_key, "NameEng", _NameEng);
            _SpineName = GDEDataManager.GetString(_key, "SpineName", _SpineName);
            _SkinName = GDEDataManager.GetString(_key, "SkinName", _SkinName);
            _NeedIndex = GDEDataManager.GetInt(_key, "NeedIndex", _NeedIndex);
            _NeedValue = GDEDataManager.GetInt(_key, "NeedValue", _NeedValue);
            _AbilitiesIndex1 = GDEDataManager.GetInt(_key, "AbilitiesIndex1", _AbilitiesIndex1);
            _AbilitiesIndex2 = GDEDataManager.GetInt(_key, "AbilitiesIndex2", _AbilitiesIndex2);
            _SuffixIndex1 = GDEDataManager.GetInt(_key, "SuffixIndex1", _SuffixIndex1);
            _SuffixIndex2 = GDEDataManager.GetInt(_key, "SuffixIndex2", _SuffixIndex2);
            _AbilitiesValue1 = GDEDataManager.GetFloat(_key, "AbilitiesValue1", _AbilitiesValue1);
            _AbilitiesValue2 = GDEDataManager.GetFloat(_key, "AbilitiesValue2", _AbilitiesValue2);
        }
    }
}
