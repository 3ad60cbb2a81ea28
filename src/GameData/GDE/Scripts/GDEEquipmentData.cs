/*
 * Data record for the Equipment schema: index, tier, an abilities index, a price, an upgrade cap
 * and per-upgrade value, plus three int lists. The scalars are read-only properties while the
 * lists are public fields. Loading reads the given dictionary, then lets saved values override
 * each field, and SaveToDict writes the schema tag and all nine fields.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEEquipmentData : IGDEData
    {
        private int _Index;
        private int _Tier;
        /// <summary>
        /// An int index, not a reference to another record; resolving it is left to the caller.
        /// </summary>
        private int _AbilitiesIndex;
        private int _NeedPrice;
        private int _UpgradeMaxCnt;
        private float _UpgradeValue;
        /// <summary>
        /// The three lists are public, so any holder of this record can replace or change them, and
        /// SaveToDict writes whatever it finds.
        /// </summary>
        public List<int> RankRange;
        public List<int> OptionCount;
        public List<int> SuffixIdxList;

        public GDEEquipmentData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public int Tier { get { return _Tier; } }
        public int AbilitiesIndex { get { return _AbilitiesIndex; } }
        public int NeedPrice { get { return _NeedPrice; } }
        public int UpgradeMaxCnt { get { return _UpgradeMaxCnt; } }
        public float UpgradeValue { get { return _UpgradeValue; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Equipment");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, Tier.ToGDEDict("Tier"));
            dict.Merge(true, AbilitiesIndex.ToGDEDict("AbilitiesIndex"));
            dict.Merge(true, NeedPrice.ToGDEDict("NeedPrice"));
            dict.Merge(true, UpgradeMaxCnt.ToGDEDict("UpgradeMaxCnt"));
            dict.Merge(true, UpgradeValue.ToGDEDict("UpgradeValue"));
            dict.Merge(true, RankRange.ToGDEDict("RankRange"));
            dict.Merge(true, OptionCount.ToGDEDict("OptionCount"));
            dict.Merge(true, SuffixIdxList.ToGDEDict("SuffixIdxList"));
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
                dict.TryGetInt("Tier", out _Tier);
                dict.TryGetInt("AbilitiesIndex", out _AbilitiesIndex);
                dict.TryGetInt("NeedPrice", out _NeedPrice);
                dict.TryGetInt("UpgradeMaxCnt", out _UpgradeMaxCnt);
                dict.TryGetFloat("UpgradeValue", out _UpgradeValue);
                // Passing the list fields as out lets the readers assign them directly; the out
                // parameter guarantees that each is assigned by the call.
                dict.TryGetIntList("RankRange", out RankRange);
                dict.TryGetIntList("OptionCount", out OptionCount);
                dict.TryGetIntList("SuffixIdxList", out SuffixIdxList);
            }
            // This runs regardless of dict, so a null dict still gets saved values.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _Tier = GDEDataManager.GetInt(_key, "Tier", _Tier);
            _AbilitiesIndex = GDEDataManager.GetInt(_key, "AbilitiesIndex", _AbilitiesIndex);
            _NeedPrice = GDEDataManager.GetInt(_key, "NeedPrice", _NeedPrice);
            _UpgradeMaxCnt = GDEDataManager.GetInt(_key, "UpgradeMaxCnt", _UpgradeMaxCnt);
            _UpgradeValue = GDEDataManager.GetFloat(_key, "UpgradeValue", _UpgradeValue);
            // Each list falls back to what LoadFromDict assigned when nothing is saved for it.
            RankRange = GDEDataManager.GetIntList(_key, "RankRange", RankRange);
            OptionCount = GDEDataManager.GetIntList(_key, "OptionCount", OptionCount);
            SuffixIdxList = GDEDataManager.GetIntList(_key, "SuffixIdxList", SuffixIdxList);
        }
    }
}
