/*
 * Data record for the Bldg schema: a building's identity and types, its upgrade cap and
 * per-upgrade value, build time, base costs in gold, wood, jewel and stone, and three Magnify
 * factors. UITownCell copies it into a Bldg to price upgrades. Loading takes the given dictionary
 * and then overrides it with saved values, and SaveToDict writes the schema tag plus all fourteen
 * fields.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEBldgData : IGDEData
    {
        private int _Index;
        private string _IndexName;
        private string _BldgType;
        private string _Type;
        /// <summary>
        /// UITownBasePopup treats -1 here as no upgrade cap.
        /// </summary>
        private int _UpgradeCnt;
        /// <summary>
        /// UITownCell shows this value times the player's upgrade count as the current effect.
        /// </summary>
        private float _UpgradeVal;
        private int _Time;
        private int _NeedGold;
        private int _NeedWood;
        private int _NeedJewel;
        private int _NeedStone;
        /// <summary>
        /// These three float factors are loaded and saved like the other fields; this class applies
        /// none of them itself.
        /// </summary>
        private float _MagnifyGold;
        private float _MagnifyRes;
        private float _MagnifyTime;

        public GDEBldgData(string key) : base(key)
        {
            // Registers the key under this schema with GDEDataManager as soon as the record is
            // built.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        /// <summary>
        /// This is also the text key that UITownCell and UITownBasePopup pass to Global.getText,
        /// and the name that UserTownData.GetUpgradeCnt looks up.
        /// </summary>
        public string IndexName { get { return _IndexName; } }
        public string BldgType { get { return _BldgType; } }
        public string Type { get { return _Type; } }
        public int UpgradeCnt { get { return _UpgradeCnt; } }
        public float UpgradeVal { get { return _UpgradeVal; } }
        public int Time { get { return _Time; } }
        public int NeedGold { get { return _NeedGold; } }
        public int NeedWood { get { return _NeedWood; } }
        public int NeedJewel { get { return _NeedJewel; } }
        public int NeedStone { get { return _NeedStone; } }
        public float MagnifyGold { get { return _MagnifyGold; } }
        public float MagnifyRes { get { return _MagnifyRes; } }
        public float MagnifyTime { get { return _MagnifyTime; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Each entry is merged under the field's own name, matching the keys that LoadFromDict
            // reads.
            dict.Add("_gdeSchema", "Bldg");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, IndexName.ToGDEDict("IndexName"));
            dict.Merge(true, BldgType.ToGDEDict("BldgType"));
            dict.Merge(true, Type.ToGDEDict("Type"));
            dict.Merge(true, UpgradeCnt.ToGDEDict("UpgradeCnt"));
            dict.Merge(true, UpgradeVal.ToGDEDict("UpgradeVal"));
            dict.Merge(true, Time.ToGDEDict("Time"));
            dict.Merge(true, NeedGold.ToGDEDict("NeedGold"));
            dict.Merge(true, NeedWood.ToGDEDict("NeedWood"));
            dict.Merge(true, NeedJewel.ToGDEDict("NeedJewel"));
            dict.Merge(true, NeedStone.ToGDEDict("NeedStone"));
            dict.Merge(true, MagnifyGold.ToGDEDict("MagnifyGold"));
            dict.Merge(true, MagnifyRes.ToGDEDict("MagnifyRes"));
            dict.Merge(true, MagnifyTime.ToGDEDict("MagnifyTime"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // The key is stored before anything is read, so the record keeps its key even if dict
            // is null.
            _key = dataKey;
            // With a null dict, every field keeps its zero or null default until saved values are
            // applied.
            if (dict != null)
            {
                dict.TryGetInt("Index", out _Index);
                dict.TryGetString("IndexName", out _IndexName);
                dict.TryGetString("BldgType", out _BldgType);
                dict.TryGetString("Type", out _Type);
                dict.TryGetInt("UpgradeCnt", out _UpgradeCnt);
                dict.TryGetFloat("UpgradeVal", out _UpgradeVal);
                dict.TryGetInt("Time", out _Time);
                dict.TryGetInt("NeedGold", out _NeedGold);
                dict.TryGetInt("NeedWood", out _NeedWood);
                dict.TryGetInt("NeedJewel", out _NeedJewel);
                dict.TryGetInt("NeedStone", out _NeedStone);
                dict.TryGetFloat("MagnifyGold", out _MagnifyGold);
                dict.TryGetFloat("MagnifyRes", out _MagnifyRes);
                dict.TryGetFloat("MagnifyTime", out _MagnifyTime);
            }
            // Saved values override the dictionary defaults, because they are read last with those
            // defaults as the fallback.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _IndexName = GDEDataManager.GetString(_key, "IndexName", _IndexName);
            _BldgType = GDEDataManager.GetString(_key, "BldgType", _BldgType);
            _Type = GDEDataManager.GetString(_key, "Type", _Type);
            _UpgradeCnt = GDEDataManager.GetInt(_key, "UpgradeCnt", _UpgradeCnt);
            _UpgradeVal = GDEDataManager.GetFloat(_key, "UpgradeVal", _UpgradeVal);
            _Time = GDEDataManager.GetInt(_key, "Time", _Time);
            _NeedGold = GDEDataManager.GetInt(_key, "NeedGold", _NeedGold);
            _NeedWood = GDEDataManager.GetInt(_key, "NeedWood", _NeedWood);
            _NeedJewel = GDEDataManager.GetInt(_key, "NeedJewel", _NeedJewel);
            _NeedStone = GDEDataManager.GetInt(_key, "NeedStone", _NeedStone);
            _MagnifyGold = GDEDataManager.GetFloat(_key, "MagnifyGold", _MagnifyGold);
            _MagnifyRes = GDEDataManager.GetFloat(_key, "MagnifyRes", _MagnifyRes);
            _MagnifyTime = GDEDataManager.GetFloat(_key, "MagnifyTime", _MagnifyTime);
        }
    }
}
