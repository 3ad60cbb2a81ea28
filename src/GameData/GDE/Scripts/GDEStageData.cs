/*
 * Holds one stage record: an integer StageIndex, five strings including StageBackground,
 * StageRewardHero and Tutoial, and two float lists, StageRewardMoney1 and StageRewardMoney2.
 * LoadFromDict reads all eight from a dictionary and then calls LoadFromSavedData. That method
 * reads each again from GDEDataManager under the same key, with the current value as fallback.
 * SaveToDict writes the eight names back with a "Stage" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEStageData : IGDEData
    {
        private int _StageIndex;
        private string _StageIndexKOR;
        private string _StageIndexENG;
        private string _StageBackground;
        private string _StageRewardHero;
        private string _Tutoial;
        /// <summary>
        /// These are public float lists, unlike the read-only properties, so callers can change
        /// them in place. The load methods replace both references, and nothing here writes caller
        /// edits back through GDEDataManager.
        /// </summary>
        public List<float> StageRewardMoney1;
        public List<float> StageRewardMoney2;

        public GDEStageData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int StageIndex { get { return _StageIndex; } }
        public string StageIndexKOR { get { return _StageIndexKOR; } }
        public string StageIndexENG { get { return _StageIndexENG; } }
        public string StageBackground { get { return _StageBackground; } }
        public string StageRewardHero { get { return _StageRewardHero; } }
        public string Tutoial { get { return _Tutoial; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Stage");
            dict.Merge(true, StageIndex.ToGDEDict("StageIndex"));
            dict.Merge(true, StageIndexKOR.ToGDEDict("StageIndexKOR"));
            dict.Merge(true, StageIndexENG.ToGDEDict("StageIndexENG"));
            dict.Merge(true, StageBackground.ToGDEDict("StageBackground"));
            dict.Merge(true, StageRewardHero.ToGDEDict("StageRewardHero"));
            dict.Merge(true, Tutoial.ToGDEDict("Tutoial"));
            // The two reward lists are read as fields, so any list a caller assigned to them is
            // what ends up in the saved dictionary.
            dict.Merge(true, StageRewardMoney1.ToGDEDict("StageRewardMoney1"));
            dict.Merge(true, StageRewardMoney2.ToGDEDict("StageRewardMoney2"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dict skips all eight reads. A fresh object then carries 0 for StageIndex and
            // null for the strings and both lists into LoadFromSavedData as fallbacks.
            if (dict != null)
            {
                dict.TryGetInt("StageIndex", out _StageIndex);
                dict.TryGetString("StageIndexKOR", out _StageIndexKOR);
                dict.TryGetString("StageIndexENG", out _StageIndexENG);
                dict.TryGetString("StageBackground", out _StageBackground);
                dict.TryGetString("StageRewardHero", out _StageRewardHero);
                dict.TryGetString("Tutoial", out _Tutoial);
                dict.TryGetFloatList("StageRewardMoney1", out StageRewardMoney1);
                dict.TryGetFloatList("StageRewardMoney2", out StageRewardMoney2);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _StageIndex = GDEDataManager.GetInt(_key, "StageIndex", _StageIndex);
            _StageIndexKOR = GDEDataManager.GetString(_key, "StageIndexKOR", _StageIndexKOR);
            _StageIndexENG = GDEDataManager.GetString(_key, "StageIndexENG", _StageIndexENG);
            _StageBackground = GDEDataManager.GetString(_key, "StageBackground", _StageBackground);
            _StageRewardHero = GDEDataManager.GetString(_key, "StageRewardHero", _StageRewardHero);
            // The field name "Tutoial" must be spelled the same here, in LoadFromDict and in
            // SaveToDict, since all three look the field up by this string.
            _Tutoial = GDEDataManager.GetString(_key, "Tutoial", _Tutoial);
            StageRewardMoney1 = GDEDataManager.GetFloatList(_key, "StageRewardMoney1", StageRewardMoney1);
            StageRewardMoney2 = GDEDataManager.GetFloatList(_key, "StageRewardMoney2", StageRewardMoney2);
        }
    }
}
