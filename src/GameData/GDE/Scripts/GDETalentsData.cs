/*
 * Holds one Talents record for GDE. The constructor registers the record's key with GDEDataManager
 * under the schema name. LoadFromDict copies the seven fields from a dict and then hands over to
 * LoadFromSavedData, which takes each field from GDEDataManager for the same key. SaveToDict turns
 * the fields back into a dict tagged with the "Talents" schema. Every property is get-only, so the
 * fields change only through the two load methods.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDETalentsData : IGDEData
    {
        private int _IndexNo;
        private string _IndexName;
        private string _Type;
        private int _MaxCnt;
        private float _IncreaseValue;
        private string _DescKOR;
        private string _DescENG;

        public GDETalentsData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int IndexNo { get { return _IndexNo; } }
        public string IndexName { get { return _IndexName; } }
        public string Type { get { return _Type; } }
        public int MaxCnt { get { return _MaxCnt; } }
        public float IncreaseValue { get { return _IncreaseValue; } }
        public string DescKOR { get { return _DescKOR; } }
        public string DescENG { get { return _DescENG; } }

        /// <summary>
        /// The "_gdeSchema" entry goes in first, and then each field is merged in under its own
        /// name, the same names that LoadFromDict reads back.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Talents");
            dict.Merge(true, IndexNo.ToGDEDict("IndexNo"));
            dict.Merge(true, IndexName.ToGDEDict("IndexName"));
            dict.Merge(true, Type.ToGDEDict("Type"));
            dict.Merge(true, MaxCnt.ToGDEDict("MaxCnt"));
            dict.Merge(true, IncreaseValue.ToGDEDict("IncreaseValue"));
            dict.Merge(true, DescKOR.ToGDEDict("DescKOR"));
            dict.Merge(true, DescENG.ToGDEDict("DescENG"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dict skips these reads, so the fields keep their earlier values, and those
            // values then go to LoadFromSavedData.
            if (dict != null)
            {
                dict.TryGetInt("IndexNo", out _IndexNo);
                dict.TryGetString("IndexName", out _IndexName);
                dict.TryGetString("Type", out _Type);
                dict.TryGetInt("MaxCnt", out _MaxCnt);
                dict.TryGetFloat("IncreaseValue", out _IncreaseValue);
                dict.TryGetString("DescKOR", out _DescKOR);
                dict.TryGetString("DescENG", out _DescENG);
            }
            // Called last, so each field ends up with whatever GDEDataManager returns for this
            // key; the value just read from the dict serves only as the third argument of that Get
            // call.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _IndexNo = GDEDataManager.GetInt(_key, "IndexNo", _IndexNo);
            _IndexName = GDEDataManager.GetString(_key, "IndexName", _IndexName);
            _Type = GDEDataManager.GetString(_key, "Type", _Type);
            _MaxCnt = GDEDataManager.GetInt(_key, "MaxCnt", _MaxCnt);
            _IncreaseValue = GDEDataManager.GetFloat(_key, "IncreaseValue", _IncreaseValue);
            _DescKOR = GDEDataManager.GetString(_key, "DescKOR", _DescKOR);
            _DescENG = GDEDataManager.GetString(_key, "DescENG", _DescENG);
        }
    }
}
