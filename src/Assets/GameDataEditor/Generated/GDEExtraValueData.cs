/*
 * Holds one keyed item of the "ExtraValue" schema: fifteen ints, nine floats, one string and one
 * int list, kept in serialized fields and exposed through change-checked properties. Values come
 * in through LoadFromDict, which reads a dictionary and then has LoadFromSavedData read the same
 * names from GDEDataManager for the item key. Values go out through SaveToDict, or through the
 * property setters, which push each real change to GDEDataManager at once. The string in _key,
 * assigned by the load methods, is the item key passed to every GDEDataManager call. The Reset_
 * methods and ResetAll ask GDEDataManager to restore defaults and then reread the affected fields,
 * and ShallowClone builds a copy under a fresh GUID key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
/// <summary>
/// Marks the class serializable so Unity can store the [SerializeField] private fields below along
/// with the public list; Unity does not serialize the properties, only their backing fields.
/// </summary>
[System.Serializable]
    public class GDEExtraValueData : IGDEData
    {
        /// <summary>
        /// Backing field for IFPlusIdx. The load and reset methods write it directly, bypassing the
        /// setter, so those writes never call GDEDataManager.SetInt; only the property setter
        /// reports a change.
        /// </summary>
        [SerializeField]
        private int _IFPlusIdx;
        [SerializeField]
        private int _MonGroupMax;
        [SerializeField]
        private int _MonLvFreeSet;
        [SerializeField]
        private int _BossIdNum;
        [SerializeField]
        private int _ReturnWave;
        [SerializeField]
        private int _WorkerTime;
        [SerializeField]
        private int _WorkerGetCnt;
        [SerializeField]
        private int _StorageCnt;
        [SerializeField]
        private int _ShopActive;
        [SerializeField]
        private int _TalResetStone;
        [SerializeField]
        private int _AutoWave;
        [SerializeField]
        private int _ShopOpenWave;
        [SerializeField]
        private int _ItemOpenWave;
        [SerializeField]
        private int _AutoSkillGold;
        [SerializeField]
        private int _StoneUpWave;
        /// <summary>
        /// First of the nine float fields. They are read with TryGetFloat and GetFloat and written
        /// with SetFloat, so moving one into the int group would mean changing each of those calls
        /// together.
        /// </summary>
        [SerializeField]
        private float _IFSpawnDelay;
        [SerializeField]
        private float _MonLvRate;
        [SerializeField]
        private float _WaveSpawnDelay;
        [SerializeField]
        private float _WpRateTime;
        [SerializeField]
        private float _MonEnhanceAtkVal;
        [SerializeField]
        private float _MonEnhanceHpVal;
        [SerializeField]
        private float _UnitEnhanceVal;
        [SerializeField]
        private float _MinionEnhanceVal;
        [SerializeField]
        private float _GateEnhanceVal;
        /// <summary>
        /// The only string field. A freshly constructed instance holds null here, and the setter's
        /// != test treats null as an ordinary value.
        /// </summary>
        [SerializeField]
        private string _LangCode;
        /// <summary>
        /// Unlike the other values, this list is a public field with no property. Assigning it or
        /// editing its elements changes nothing in GDEDataManager until Set_TalExpRange is called.
        /// </summary>
        [SerializeField]
        public List<int> TalExpRange;

        /// <summary>
        /// Passes key to the base class and registers this item's schema name and key with
        /// GDEDataManager, so each new instance, clones included, is announced to the manager as it
        /// is created.
        /// </summary>
        public GDEExtraValueData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }
        /// <summary>
        /// Public access to _IFPlusIdx. The getter is a plain read, and the setter is the only path
        /// by which a change to this value reaches GDEDataManager; the other int properties below
        /// follow the same shape with their own key.
        /// </summary>
        public int IFPlusIdx
        {
            get
            {
                return _IFPlusIdx;
            }
            set
            {
                // Writes and reports only when the value actually differs, so reassigning the
                // current value makes no GDEDataManager call. For example, with _IFPlusIdx at 3,
                // setting 3 does nothing, while setting 4 stores 4 and calls SetInt once.
                if (_IFPlusIdx != value) {
                    _IFPlusIdx = value;
                    // The pair of _key and IFPlusIdxKey names the entry, and LoadFromSavedData
                    // reads the same pair back with GetInt.
                    GDEDataManager.SetInt(_key, IFPlusIdxKey, _IFPlusIdx);
                }
            }
        }
        public int MonGroupMax
        {
            get
            {
                return _MonGroupMax;
            }
            set
            {
                if (_MonGroupMax != value) {
                    _MonGroupMax = value;
                    GDEDataManager.SetInt(_key, MonGroupMaxKey, _MonGroupMax);
                }
            }
        }
        public int MonLvFreeSet
        {
            get
            {
                return _MonLvFreeSet;
            }
            set
            {
                if (_MonLvFreeSet != value) {
                    _MonLvFreeSet = value;
                    GDEDataManager.SetInt(_key, MonLvFreeSetKey, _MonLvFreeSet);
                }
            }
        }
        public int BossIdNum
        {
            get
            {
                return _BossIdNum;
            }
            set
            {
                if (_BossIdNum != value) {
                    _BossIdNum = value;
                    GDEDataManager.SetInt(_key, BossIdNumKey, _BossIdNum);
                }
            }
        }
        public int ReturnWave
        {
            get
            {
                return _ReturnWave;
            }
            set
            {
                if (_ReturnWave != value) {
                    _ReturnWave = value;
                    GDEDataManager.SetInt(_key, ReturnWaveKey, _ReturnWave);
                }
            }
        }
        public int WorkerTime
        {
            get
            {
                return _WorkerTime;
            }
            set
            {
                if (_WorkerTime != value) {
                    _WorkerTime = value;
                    GDEDataManager.SetInt(_key, WorkerTimeKey, _WorkerTime);
                }
            }
        }
        public int WorkerGetCnt
        {
            get
            {
                return _WorkerGetCnt;
            }
            set
            {
                if (_WorkerGetCnt != value) {
                    _WorkerGetCnt = value;
                    GDEDataManager.SetInt(_key, WorkerGetCntKey, _WorkerGetCnt);
                }
            }
        }
        public int StorageCnt
        {
            get
            {
                return _StorageCnt;
            }
            set
            {
                if (_StorageCnt != value) {
                    _StorageCnt = value;
                    GDEDataManager.SetInt(_key, StorageCntKey, _StorageCnt);
                }
            }
        }
        public int ShopActive
        {
            get
            {
                return _ShopActive;
            }
            set
            {
                if (_ShopActive != value) {
                    _ShopActive = value;
                    GDEDataManager.SetInt(_key, ShopActiveKey, _ShopActive);
                }
            }
        }
        public int TalResetStone
        {
            get
            {
                return _TalResetStone;
            }
            set
            {
                if (_TalResetStone != value) {
                    _TalResetStone = value;
                    GDEDataManager.SetInt(_key, TalResetStoneKey, _TalResetStone);
                }
            }
        }
        public int AutoWave
        {
            get
            {
                return _AutoWave;
            }
            set
            {
                if (_AutoWave != value) {
                    _AutoWave = value;
                    GDEDataManager.SetInt(_key, AutoWaveKey, _AutoWave);
                }
            }
        }
        public int ShopOpenWave
        {
            get
            {
                return _ShopOpenWave;
            }
            set
            {
                if (_ShopOpenWave != value) {
                    _ShopOpenWave = value;
                    GDEDataManager.SetInt(_key, ShopOpenWaveKey, _ShopOpenWave);
                }
            }
        }
        public int ItemOpenWave
        {
            get
            {
                return _ItemOpenWave;
            }
            set
            {
                if (_ItemOpenWave != value) {
                    _ItemOpenWave = value;
                    GDEDataManager.SetInt(_key, ItemOpenWaveKey, _ItemOpenWave);
                }
            }
        }
        public int AutoSkillGold
        {
            get
            {
                return _AutoSkillGold;
            }
            set
            {
                if (_AutoSkillGold != value) {
                    _AutoSkillGold = value;
                    GDEDataManager.SetInt(_key, AutoSkillGoldKey, _AutoSkillGold);
                }
            }
        }
        public int StoneUpWave
        {
            get
            {
                return _StoneUpWave;
            }
            set
            {
                if (_StoneUpWave != value) {
                    _StoneUpWave = value;
                    GDEDataManager.SetInt(_key, StoneUpWaveKey, _StoneUpWave);
                }
            }
        }
        /// <summary>
        /// Float properties follow the same pattern but persist through SetFloat.
        /// </summary>
        public float IFSpawnDelay
        {
            get
            {
                return _IFSpawnDelay;
            }
            set
            {
                // The float != test is exact. Any tiny difference counts as a change, NaN != NaN
                // is true so assigning NaN calls SetFloat every time, and 0f and -0f compare equal
                // so switching between them makes no call.
                if (_IFSpawnDelay != value) {
                    _IFSpawnDelay = value;
                    GDEDataManager.SetFloat(_key, IFSpawnDelayKey, _IFSpawnDelay);
                }
            }
        }
        public float MonLvRate
        {
            get
            {
                return _MonLvRate;
            }
            set
            {
                if (_MonLvRate != value) {
                    _MonLvRate = value;
                    GDEDataManager.SetFloat(_key, MonLvRateKey, _MonLvRate);
                }
            }
        }
        public float WaveSpawnDelay
        {
            get
            {
                return _WaveSpawnDelay;
            }
            set
            {
                if (_WaveSpawnDelay != value) {
                    _WaveSpawnDelay = value;
                    GDEDataManager.SetFloat(_key, WaveSpawnDelayKey, _WaveSpawnDelay);
                }
            }
        }
        public float WpRateTime
        {
            get
            {
                return _WpRateTime;
            }
            set
            {
                if (_WpRateTime != value) {
                    _WpRateTime = value;
                    GDEDataManager.SetFloat(_key, WpRateTimeKey, _WpRateTime);
                }
            }
        }
        public float MonEnhanceAtkVal
        {
            get
            {
                return _MonEnhanceAtkVal;
            }
            set
            {
                if (_MonEnhanceAtkVal != value) {
                    _MonEnhanceAtkVal = value;
                    GDEDataManager.SetFloat(_key, MonEnhanceAtkValKey, _MonEnhanceAtkVal);
                }
            }
        }
        public float MonEnhanceHpVal
        {
            get
            {
                return _MonEnhanceHpVal;
            }
            set
            {
                if (_MonEnhanceHpVal != value) {
                    _MonEnhanceHpVal = value;
                    GDEDataManager.SetFloat(_key, MonEnhanceHpValKey, _MonEnhanceHpVal);
                }
            }
        }
        public float UnitEnhanceVal
        {
            get
            {
                return _UnitEnhanceVal;
            }
            set
            {
                if (_UnitEnhanceVal != value) {
                    _UnitEnhanceVal = value;
                    GDEDataManager.SetFloat(_key, UnitEnhanceValKey, _UnitEnhanceVal);
                }
            }
        }
        public float MinionEnhanceVal
        {
            get
            {
                return _MinionEnhanceVal;
            }
            set
            {
                if (_MinionEnhanceVal != value) {
                    _MinionEnhanceVal = value;
                    GDEDataManager.SetFloat(_key, MinionEnhanceValKey, _MinionEnhanceVal);
                }
            }
        }
        public float GateEnhanceVal
        {
            get
            {
                return _GateEnhanceVal;
            }
            set
            {
                if (_GateEnhanceVal != value) {
                    _GateEnhanceVal = value;
                    GDEDataManager.SetFloat(_key, GateEnhanceValKey, _GateEnhanceVal);
                }
            }
        }
        /// <summary>
        /// Same pattern for the string value, persisted through SetString.
        /// </summary>
        public string LangCode
        {
            get
            {
                return _LangCode;
            }
            set
            {
                // String != in C# compares contents, not references, so assigning an equal string
                // built elsewhere makes no call. Null to null also makes none, while null to an
                // empty string counts as a change.
                if (_LangCode != value) {
                    _LangCode = value;
                    GDEDataManager.SetString(_key, LangCodeKey, _LangCode);
                }
            }
        }
    
        /// <summary>
        /// These names are the lookup keys for both the dictionary and GDEDataManager. If one of
        /// these strings is changed, data already stored under the old name is no longer read by
        /// these calls.
        /// </summary>
        private static string IFPlusIdxKey = "IFPlusIdx";
        private static string MonGroupMaxKey = "MonGroupMax";
        private static string MonLvFreeSetKey = "MonLvFreeSet";
        private static string BossIdNumKey = "BossIdNum";
        private static string ReturnWaveKey = "ReturnWave";
        private static string WorkerTimeKey = "WorkerTime";
        private static string WorkerGetCntKey = "WorkerGetCnt";
        private static string StorageCntKey = "StorageCnt";
        private static string ShopActiveKey = "ShopActive";
        private static string TalResetStoneKey = "TalResetStone";
        private static string AutoWaveKey = "AutoWave";
        private static string ShopOpenWaveKey = "ShopOpenWave";
        private static string ItemOpenWaveKey = "ItemOpenWave";
        private static string AutoSkillGoldKey = "AutoSkillGold";
        private static string StoneUpWaveKey = "StoneUpWave";
        private static string IFSpawnDelayKey = "IFSpawnDelay";
        private static string MonLvRateKey = "MonLvRate";
        private static string WaveSpawnDelayKey = "WaveSpawnDelay";
        private static string WpRateTimeKey = "WpRateTime";
        private static string MonEnhanceAtkValKey = "MonEnhanceAtkVal";
        private static string MonEnhanceHpValKey = "MonEnhanceHpVal";
        private static string UnitEnhanceValKey = "UnitEnhanceVal";
        private static string MinionEnhanceValKey = "MinionEnhanceVal";
        private static string GateEnhanceValKey = "GateEnhanceVal";
        private static string LangCodeKey = "LangCode";
        /// <summary>
        /// Used only by Set_TalExpRange, SaveToDict, the two loaders and the two resets, since the
        /// list has no property setter to use it.
        /// </summary>
        private static string TalExpRangeKey = "TalExpRange";
		
        /// <summary>
        /// Pushes the current list to GDEDataManager under TalExpRangeKey. Call it after editing
        /// TalExpRange or replacing it; ShallowClone does so for its copy, because assigning the
        /// field alone stores nothing.
        /// </summary>
        public void Set_TalExpRange()
        {
            GDEDataManager.SetIntList(_key, TalExpRangeKey, TalExpRange);
        }
		
        /// <summary>
        /// Builds a fresh dictionary holding every value of this item. It reads them through the
        /// property getters, which only return the fields and so trigger no SetInt, SetFloat or
        /// SetString calls.
        /// </summary>
        public override Dictionary<string,object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Tags the dictionary with the schema name "ExtraValue" under "_gdeSchema", beside the
            // 26 value entries merged below, each under its own key name.
            dict.Add("_gdeSchema", "ExtraValue");
            dict.Merge(IFPlusIdx.ToGDEDict(IFPlusIdxKey));
            dict.Merge(MonGroupMax.ToGDEDict(MonGroupMaxKey));
            dict.Merge(MonLvFreeSet.ToGDEDict(MonLvFreeSetKey));
            dict.Merge(BossIdNum.ToGDEDict(BossIdNumKey));
            dict.Merge(ReturnWave.ToGDEDict(ReturnWaveKey));
            dict.Merge(WorkerTime.ToGDEDict(WorkerTimeKey));
            dict.Merge(WorkerGetCnt.ToGDEDict(WorkerGetCntKey));
            dict.Merge(StorageCnt.ToGDEDict(StorageCntKey));
            dict.Merge(ShopActive.ToGDEDict(ShopActiveKey));
            dict.Merge(TalResetStone.ToGDEDict(TalResetStoneKey));
            dict.Merge(AutoWave.ToGDEDict(AutoWaveKey));
            dict.Merge(ShopOpenWave.ToGDEDict(ShopOpenWaveKey));
            dict.Merge(ItemOpenWave.ToGDEDict(ItemOpenWaveKey));
            dict.Merge(AutoSkillGold.ToGDEDict(AutoSkillGoldKey));
            dict.Merge(StoneUpWave.ToGDEDict(StoneUpWaveKey));
            dict.Merge(IFSpawnDelay.ToGDEDict(IFSpawnDelayKey));
            dict.Merge(MonLvRate.ToGDEDict(MonLvRateKey));
            dict.Merge(WaveSpawnDelay.ToGDEDict(WaveSpawnDelayKey));
            dict.Merge(WpRateTime.ToGDEDict(WpRateTimeKey));
            dict.Merge(MonEnhanceAtkVal.ToGDEDict(MonEnhanceAtkValKey));
            dict.Merge(MonEnhanceHpVal.ToGDEDict(MonEnhanceHpValKey));
            dict.Merge(UnitEnhanceVal.ToGDEDict(UnitEnhanceValKey));
            dict.Merge(MinionEnhanceVal.ToGDEDict(MinionEnhanceValKey));
            dict.Merge(GateEnhanceVal.ToGDEDict(GateEnhanceValKey));
            dict.Merge(LangCode.ToGDEDict(LangCodeKey));
            dict.Merge(TalExpRange.ToGDEDict(TalExpRangeKey));
            return dict;
        }
		
        /// <summary>
        /// Left empty. Every field here is an int, float, string or int list, and none refers to
        /// another data item that would need updating.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }
		
        public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
        {
            // Set first, because LoadFromSavedData and every later setter, set and reset call use
            // it.
            _key = dataKey;
            if (dict == null)
            {
                // With no dictionary, the load goes straight to saved data, and the fields'
                // current values are what LoadFromSavedData passes as the third argument of each
                // Get call.
                LoadFromSavedData(dataKey);
                // Returning here keeps the dictionary reads below from running with a null
                // dictionary.
                return;
            }

            // Each out argument obliges the helper to assign the field before it returns. A value
            // held before this call is therefore replaced even when the key is absent, and the
            // dictionary, not the earlier field, supplies what LoadFromSavedData receives next.
            dict.TryGetInt(IFPlusIdxKey, out _IFPlusIdx);
            dict.TryGetInt(MonGroupMaxKey, out _MonGroupMax);
            dict.TryGetInt(MonLvFreeSetKey, out _MonLvFreeSet);
            dict.TryGetInt(BossIdNumKey, out _BossIdNum);
            dict.TryGetInt(ReturnWaveKey, out _ReturnWave);
            dict.TryGetInt(WorkerTimeKey, out _WorkerTime);
            dict.TryGetInt(WorkerGetCntKey, out _WorkerGetCnt);
            dict.TryGetInt(StorageCntKey, out _StorageCnt);
            dict.TryGetInt(ShopActiveKey, out _ShopActive);
            dict.TryGetInt(TalResetStoneKey, out _TalResetStone);
            dict.TryGetInt(AutoWaveKey, out _AutoWave);
            dict.TryGetInt(ShopOpenWaveKey, out _ShopOpenWave);
            dict.TryGetInt(ItemOpenWaveKey, out _ItemOpenWave);
            dict.TryGetInt(AutoSkillGoldKey, out _AutoSkillGold);
            dict.TryGetInt(StoneUpWaveKey, out _StoneUpWave);
            dict.TryGetFloat(IFSpawnDelayKey, out _IFSpawnDelay);
            dict.TryGetFloat(MonLvRateKey, out _MonLvRate);
            dict.TryGetFloat(WaveSpawnDelayKey, out _WaveSpawnDelay);
            dict.TryGetFloat(WpRateTimeKey, out _WpRateTime);
            dict.TryGetFloat(MonEnhanceAtkValKey, out _MonEnhanceAtkVal);
            dict.TryGetFloat(MonEnhanceHpValKey, out _MonEnhanceHpVal);
            dict.TryGetFloat(UnitEnhanceValKey, out _UnitEnhanceVal);
            dict.TryGetFloat(MinionEnhanceValKey, out _MinionEnhanceVal);
            dict.TryGetFloat(GateEnhanceValKey, out _GateEnhanceVal);
            dict.TryGetString(LangCodeKey, out _LangCode);
            // The list field is reassigned through out, so code that kept the previous list
            // reference should read TalExpRange again after a load.
            dict.TryGetIntList(TalExpRangeKey, out TalExpRange);
            // Runs after the dictionary reads, so the values GDEDataManager returns for this key
            // are written last; swapping the order would let the dictionary overwrite them.
            LoadFromSavedData(dataKey);
        }
		
        /// <summary>
        /// Reads every field back from GDEDataManager under dataKey. Each GetInt, GetFloat,
        /// GetString or GetIntList call gets the field's present value as its third argument:
        /// called alone it uses whatever the fields hold, and called from LoadFromDict it uses the
        /// values just read from the dictionary.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            // Set again here because this method can be called directly, without LoadFromDict
            // first.
            _key = dataKey;
            _IFPlusIdx = GDEDataManager.GetInt(_key, IFPlusIdxKey,  _IFPlusIdx);
            _MonGroupMax = GDEDataManager.GetInt(_key, MonGroupMaxKey,  _MonGroupMax);
            _MonLvFreeSet = GDEDataManager.GetInt(_key, MonLvFreeSetKey,  _MonLvFreeSet);
            _BossIdNum = GDEDataManager.GetInt(_key, BossIdNumKey,  _BossIdNum);
            _ReturnWave = GDEDataManager.GetInt(_key, ReturnWaveKey,  _ReturnWave);
            _WorkerTime = GDEDataManager.GetInt(_key, WorkerTimeKey,  _WorkerTime);
            _WorkerGetCnt = GDEDataManager.GetInt(_key, WorkerGetCntKey,  _WorkerGetCnt);
            _StorageCnt = GDEDataManager.GetInt(_key, StorageCntKey,  _StorageCnt);
            _ShopActive = GDEDataManager.GetInt(_key, ShopActiveKey,  _ShopActive);
            _TalResetStone = GDEDataManager.GetInt(_key, TalResetStoneKey,  _TalResetStone);
            _AutoWave = GDEDataManager.GetInt(_key, AutoWaveKey,  _AutoWave);
            _ShopOpenWave = GDEDataManager.GetInt(_key, ShopOpenWaveKey,  _ShopOpenWave);
            _ItemOpenWave = GDEDataManager.GetInt(_key, ItemOpenWaveKey,  _ItemOpenWave);
            _AutoSkillGold = GDEDataManager.GetInt(_key, AutoSkillGoldKey,  _AutoSkillGold);
            _StoneUpWave = GDEDataManager.GetInt(_key, StoneUpWaveKey,  _StoneUpWave);
            _IFSpawnDelay = GDEDataManager.GetFloat(_key, IFSpawnDelayKey,  _IFSpawnDelay);
            _MonLvRate = GDEDataManager.GetFloat(_key, MonLvRateKey,  _MonLvRate);
            _WaveSpawnDelay = GDEDataManager.GetFloat(_key, WaveSpawnDelayKey,  _WaveSpawnDelay);
            _WpRateTime = GDEDataManager.GetFloat(_key, WpRateTimeKey,  _WpRateTime);
            _MonEnhanceAtkVal = GDEDataManager.GetFloat(_key, MonEnhanceAtkValKey,  _MonEnhanceAtkVal);
            _MonEnhanceHpVal = GDEDataManager.GetFloat(_key, MonEnhanceHpValKey,  _MonEnhanceHpVal);
            _UnitEnhanceVal = GDEDataManager.GetFloat(_key, UnitEnhanceValKey,  _UnitEnhanceVal);
            _MinionEnhanceVal = GDEDataManager.GetFloat(_key, MinionEnhanceValKey,  _MinionEnhanceVal);
            _GateEnhanceVal = GDEDataManager.GetFloat(_key, GateEnhanceValKey,  _GateEnhanceVal);
            _LangCode = GDEDataManager.GetString(_key, LangCodeKey,  _LangCode);
            // The list is assigned from the return value here, rather than through out as in
            // LoadFromDict.
            TalExpRange = GDEDataManager.GetIntList(_key, TalExpRangeKey, TalExpRange);
        }

        /// <summary>
        /// Creates a new item under a random GUID key, so its GDEDataManager entries are separate
        /// from the source's, and copies each value through the clone's setters.
        /// </summary>
        public GDEExtraValueData ShallowClone()
        {
		    // Guid.NewGuid gives a new key on each call, so cloning twice yields two distinct
		    // items.
		    var key = System.Guid.NewGuid().ToString();
            var clone = new GDEExtraValueData(key);
            // The clone's fields start at 0, 0f and null, so each setter calls GDEDataManager only
            // when the source value differs. Copying IFPlusIdx 0 makes no SetInt call, while
            // copying 5 makes one.
            clone.IFPlusIdx = IFPlusIdx;
            clone.MonGroupMax = MonGroupMax;
            clone.MonLvFreeSet = MonLvFreeSet;
            clone.BossIdNum = BossIdNum;
            clone.ReturnWave = ReturnWave;
            clone.WorkerTime = WorkerTime;
            clone.WorkerGetCnt = WorkerGetCnt;
            clone.StorageCnt = StorageCnt;
            clone.ShopActive = ShopActive;
            clone.TalResetStone = TalResetStone;
            clone.AutoWave = AutoWave;
            clone.ShopOpenWave = ShopOpenWave;
            clone.ItemOpenWave = ItemOpenWave;
            clone.AutoSkillGold = AutoSkillGold;
            clone.StoneUpWave = StoneUpWave;
            clone.IFSpawnDelay = IFSpawnDelay;
            clone.MonLvRate = MonLvRate;
            clone.WaveSpawnDelay = WaveSpawnDelay;
            clone.WpRateTime = WpRateTime;
            clone.MonEnhanceAtkVal = MonEnhanceAtkVal;
            clone.MonEnhanceHpVal = MonEnhanceHpVal;
            clone.UnitEnhanceVal = UnitEnhanceVal;
            clone.MinionEnhanceVal = MinionEnhanceVal;
            clone.GateEnhanceVal = GateEnhanceVal;
            clone.LangCode = LangCode;
            // Copies the elements into a new list so later edits to either list do not affect the
            // other. The List<int> constructor throws ArgumentNullException if TalExpRange is
            // null.
            clone.TalExpRange = new List<int>(TalExpRange);
            // Needed because the field assignment above does not reach GDEDataManager, unlike the
            // property setters used for the other values.
            clone.Set_TalExpRange();
			
            return clone;
        }
		
        /// <summary>
        /// Returns ShallowClone's result unchanged. That copy already gives the clone its own list,
        /// and every other field is a value type or a string, which C# cannot modify in place, so
        /// no mutable object is left shared.
        /// </summary>
        public GDEExtraValueData DeepClone()
        {
            GDEExtraValueData clone = ShallowClone();

            return clone;
        }
		
        // Reset methods
        public void Reset_IFPlusIdx()
        {
            // Asks GDEDataManager to restore the default for this one key, then fetches the item's
            // dictionary and rereads only _IFPlusIdx from it, leaving every other field as it was.
            // The reset comes before the fetch so the reread follows it.
            GDEDataManager.ResetToDefault(_key, IFPlusIdxKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Writes the backing field directly, so unlike the setter this makes no SetInt call
            // after the reset.
            dict.TryGetInt(IFPlusIdxKey, out _IFPlusIdx);
        }
        public void Reset_MonGroupMax()
        {
            GDEDataManager.ResetToDefault(_key, MonGroupMaxKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(MonGroupMaxKey, out _MonGroupMax);
        }
        public void Reset_MonLvFreeSet()
        {
            GDEDataManager.ResetToDefault(_key, MonLvFreeSetKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(MonLvFreeSetKey, out _MonLvFreeSet);
        }
        public void Reset_BossIdNum()
        {
            GDEDataManager.ResetToDefault(_key, BossIdNumKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(BossIdNumKey, out _BossIdNum);
        }
        public void Reset_ReturnWave()
        {
            GDEDataManager.ResetToDefault(_key, ReturnWaveKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(ReturnWaveKey, out _ReturnWave);
        }
        public void Reset_WorkerTime()
        {
            GDEDataManager.ResetToDefault(_key, WorkerTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(WorkerTimeKey, out _WorkerTime);
        }
        public void Reset_WorkerGetCnt()
        {
            GDEDataManager.ResetToDefault(_key, WorkerGetCntKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(WorkerGetCntKey, out _WorkerGetCnt);
        }
        public void Reset_StorageCnt()
        {
            GDEDataManager.ResetToDefault(_key, StorageCntKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(StorageCntKey, out _StorageCnt);
        }
        public void Reset_ShopActive()
        {
            GDEDataManager.ResetToDefault(_key, ShopActiveKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(ShopActiveKey, out _ShopActive);
        }
        public void Reset_TalResetStone()
        {
            GDEDataManager.ResetToDefault(_key, TalResetStoneKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(TalResetStoneKey, out _TalResetStone);
        }
        public void Reset_AutoWave()
        {
            GDEDataManager.ResetToDefault(_key, AutoWaveKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(AutoWaveKey, out _AutoWave);
        }
        public void Reset_ShopOpenWave()
        {
            GDEDataManager.ResetToDefault(_key, ShopOpenWaveKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(ShopOpenWaveKey, out _ShopOpenWave);
        }
        public void Reset_ItemOpenWave()
        {
            GDEDataManager.ResetToDefault(_key, ItemOpenWaveKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(ItemOpenWaveKey, out _ItemOpenWave);
        }
        public void Reset_AutoSkillGold()
        {
            GDEDataManager.ResetToDefault(_key, AutoSkillGoldKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(AutoSkillGoldKey, out _AutoSkillGold);
        }
        public void Reset_StoneUpWave()
        {
            GDEDataManager.ResetToDefault(_key, StoneUpWaveKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(StoneUpWaveKey, out _StoneUpWave);
        }
        public void Reset_IFSpawnDelay()
        {
            GDEDataManager.ResetToDefault(_key, IFSpawnDelayKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Float resets follow the same steps with TryGetFloat. The typed helper must match the
            // field type of the key being reset.
            dict.TryGetFloat(IFSpawnDelayKey, out _IFSpawnDelay);
        }
        public void Reset_MonLvRate()
        {
            GDEDataManager.ResetToDefault(_key, MonLvRateKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(MonLvRateKey, out _MonLvRate);
        }
        public void Reset_WaveSpawnDelay()
        {
            GDEDataManager.ResetToDefault(_key, WaveSpawnDelayKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(WaveSpawnDelayKey, out _WaveSpawnDelay);
        }
        public void Reset_WpRateTime()
        {
            GDEDataManager.ResetToDefault(_key, WpRateTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(WpRateTimeKey, out _WpRateTime);
        }
        public void Reset_MonEnhanceAtkVal()
        {
            GDEDataManager.ResetToDefault(_key, MonEnhanceAtkValKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(MonEnhanceAtkValKey, out _MonEnhanceAtkVal);
        }
        public void Reset_MonEnhanceHpVal()
        {
            GDEDataManager.ResetToDefault(_key, MonEnhanceHpValKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(MonEnhanceHpValKey, out _MonEnhanceHpVal);
        }
        public void Reset_UnitEnhanceVal()
        {
            GDEDataManager.ResetToDefault(_key, UnitEnhanceValKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(UnitEnhanceValKey, out _UnitEnhanceVal);
        }
        public void Reset_MinionEnhanceVal()
        {
            GDEDataManager.ResetToDefault(_key, MinionEnhanceValKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(MinionEnhanceValKey, out _MinionEnhanceVal);
        }
        public void Reset_GateEnhanceVal()
        {
            GDEDataManager.ResetToDefault(_key, GateEnhanceValKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(GateEnhanceValKey, out _GateEnhanceVal);
        }
        public void Reset_LangCode()
        {
            GDEDataManager.ResetToDefault(_key, LangCodeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // The string reset rereads through TryGetString, which assigns _LangCode through out
            // just as the numeric helpers do.
            dict.TryGetString(LangCodeKey, out _LangCode);
        }
        public void Reset_TalExpRange()
        {
            GDEDataManager.ResetToDefault(_key, TalExpRangeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Rereads the list from the fetched dictionary; unlike Set_TalExpRange, nothing here
            // writes the list back to GDEDataManager.
            dict.TryGetIntList(TalExpRangeKey, out TalExpRange);
        }
        public void ResetAll()
        {
            // Restores defaults for all 26 keys, one per field, in an order that differs from the
            // field declarations. A new field's key must be added here as well as to the load,
            // save and clone code, or ResetAll will leave it untouched.
            GDEDataManager.ResetToDefault(_key, IFSpawnDelayKey);
            GDEDataManager.ResetToDefault(_key, IFPlusIdxKey);
            GDEDataManager.ResetToDefault(_key, MonGroupMaxKey);
            GDEDataManager.ResetToDefault(_key, MonLvFreeSetKey);
            GDEDataManager.ResetToDefault(_key, MonLvRateKey);
            GDEDataManager.ResetToDefault(_key, WaveSpawnDelayKey);
            GDEDataManager.ResetToDefault(_key, BossIdNumKey);
            GDEDataManager.ResetToDefault(_key, WpRateTimeKey);
            GDEDataManager.ResetToDefault(_key, LangCodeKey);
            GDEDataManager.ResetToDefault(_key, MonEnhanceAtkValKey);
            GDEDataManager.ResetToDefault(_key, MonEnhanceHpValKey);
            GDEDataManager.ResetToDefault(_key, UnitEnhanceValKey);
            GDEDataManager.ResetToDefault(_key, MinionEnhanceValKey);
            GDEDataManager.ResetToDefault(_key, GateEnhanceValKey);
            GDEDataManager.ResetToDefault(_key, ReturnWaveKey);
            GDEDataManager.ResetToDefault(_key, WorkerTimeKey);
            GDEDataManager.ResetToDefault(_key, WorkerGetCntKey);
            GDEDataManager.ResetToDefault(_key, StorageCntKey);
            GDEDataManager.ResetToDefault(_key, ShopActiveKey);
            GDEDataManager.ResetToDefault(_key, TalExpRangeKey);
            GDEDataManager.ResetToDefault(_key, TalResetStoneKey);
            GDEDataManager.ResetToDefault(_key, AutoWaveKey);
            GDEDataManager.ResetToDefault(_key, ShopOpenWaveKey);
            GDEDataManager.ResetToDefault(_key, ItemOpenWaveKey);
            GDEDataManager.ResetToDefault(_key, AutoSkillGoldKey);
            GDEDataManager.ResetToDefault(_key, StoneUpWaveKey);

            Dictionary<string, object> dict;
            // Fetches the item's dictionary once for all fields, rather than once per field as the
            // single resets do.
            GDEDataManager.Get(_key, out dict);
            // LoadFromDict rereads every field from the fetched dictionary and then reads
            // GDEDataManager's values through LoadFromSavedData. If Get leaves dict null, the
            // dictionary reads are skipped and LoadFromSavedData is passed the fields' pre-reset
            // values.
            LoadFromDict(_key, dict);
        }
    }
}
