/*
 * Data record for the EtcValues schema: two storage ints, six Key-prefixed ints, an int list of
 * identity prices and a float UpgradeVal2. The scalars are read-only properties and IdentityPrice
 * is a public field. Loading reads the given dictionary, then lets saved values override each
 * field, and SaveToDict writes the schema tag and all ten fields.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEEtcValuesData : IGDEData
    {
        private int _StorageNeedGold;
        private int _StorageNeedRes;
        private int _KeyAdsPlusCnt;
        private int _KeyAdsMaxCnt;
        private int _KeyNeedStone;
        private int _KeyUpMaxCnt;
        private int _KeyMaxCnt;
        /// <summary>
        /// Stored as a plain int; this class attaches no time unit to it.
        /// </summary>
        private int _KeyCoolTime;
        /// <summary>
        /// A public field, so callers can replace or edit the list; both loading steps reassign it.
        /// </summary>
        public List<int> IdentityPrice;
        /// <summary>
        /// This is the only float here, so it uses GetFloat and TryGetFloat while the other scalars
        /// use the int readers.
        /// </summary>
        private float _UpgradeVal2;

        public GDEEtcValuesData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int StorageNeedGold { get { return _StorageNeedGold; } }
        public int StorageNeedRes { get { return _StorageNeedRes; } }
        public int KeyAdsPlusCnt { get { return _KeyAdsPlusCnt; } }
        public int KeyAdsMaxCnt { get { return _KeyAdsMaxCnt; } }
        public int KeyNeedStone { get { return _KeyNeedStone; } }
        public int KeyUpMaxCnt { get { return _KeyUpMaxCnt; } }
        public int KeyMaxCnt { get { return _KeyMaxCnt; } }
        public int KeyCoolTime { get { return _KeyCoolTime; } }
        public float UpgradeVal2 { get { return _UpgradeVal2; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "EtcValues");
            dict.Merge(true, StorageNeedGold.ToGDEDict("StorageNeedGold"));
            dict.Merge(true, StorageNeedRes.ToGDEDict("StorageNeedRes"));
            dict.Merge(true, KeyAdsPlusCnt.ToGDEDict("KeyAdsPlusCnt"));
            dict.Merge(true, KeyAdsMaxCnt.ToGDEDict("KeyAdsMaxCnt"));
            dict.Merge(true, KeyNeedStone.ToGDEDict("KeyNeedStone"));
            dict.Merge(true, KeyUpMaxCnt.ToGDEDict("KeyUpMaxCnt"));
            dict.Merge(true, KeyMaxCnt.ToGDEDict("KeyMaxCnt"));
            dict.Merge(true, KeyCoolTime.ToGDEDict("KeyCoolTime"));
            // The list is written as it stands at save time, including any edits made through the
            // public field.
            dict.Merge(true, IdentityPrice.ToGDEDict("IdentityPrice"));
            dict.Merge(true, UpgradeVal2.ToGDEDict("UpgradeVal2"));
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
                dict.TryGetInt("StorageNeedGold", out _StorageNeedGold);
                dict.TryGetInt("StorageNeedRes", out _StorageNeedRes);
                dict.TryGetInt("KeyAdsPlusCnt", out _KeyAdsPlusCnt);
                dict.TryGetInt("KeyAdsMaxCnt", out _KeyAdsMaxCnt);
                dict.TryGetInt("KeyNeedStone", out _KeyNeedStone);
                dict.TryGetInt("KeyUpMaxCnt", out _KeyUpMaxCnt);
                dict.TryGetInt("KeyMaxCnt", out _KeyMaxCnt);
                dict.TryGetInt("KeyCoolTime", out _KeyCoolTime);
                dict.TryGetIntList("IdentityPrice", out IdentityPrice);
                dict.TryGetFloat("UpgradeVal2", out _UpgradeVal2);
            }
            // Saved values are applied after the dictionary ones and use them as fallbacks.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _StorageNeedGold = GDEDataManager.GetInt(_key, "StorageNeedGold", _StorageNeedGold);
            _StorageNeedRes = GDEDataManager.GetInt(_key, "StorageNeedRes", _StorageNeedRes);
            _KeyAdsPlusCnt = GDEDataManager.GetInt(_key, "KeyAdsPlusCnt", _KeyAdsPlusCnt);
            _KeyAdsMaxCnt = GDEDataManager.GetInt(_key, "KeyAdsMaxCnt", _KeyAdsMaxCnt);
            _KeyNeedStone = GDEDataManager.GetInt(_key, "KeyNeedStone", _KeyNeedStone);
            _KeyUpMaxCnt = GDEDataManager.GetInt(_key, "KeyUpMaxCnt", _KeyUpMaxCnt);
            _KeyMaxCnt = GDEDataManager.GetInt(_key, "KeyMaxCnt", _KeyMaxCnt);
            _KeyCoolTime = GDEDataManager.GetInt(_key, "KeyCoolTime", _KeyCoolTime);
            // With no saved list, the list from LoadFromDict is kept.
            IdentityPrice = GDEDataManager.GetIntList(_key, "IdentityPrice", IdentityPrice);
            _UpgradeVal2 = GDEDataManager.GetFloat(_key, "UpgradeVal2", _UpgradeVal2);
        }
    }
}
