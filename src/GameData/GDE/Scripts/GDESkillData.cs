/*
 * Holds one skill record: a string IndexName and a float Damage. LoadFromDict reads both from a
 * dictionary and hands off to LoadFromSavedData, which fetches each from GDEDataManager under the
 * same key, using the current value as fallback. SaveToDict writes them back with a "Skill" schema
 * tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDESkillData : IGDEData
    {
        private string _IndexName;
        private float _Damage;

        public GDESkillData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public string IndexName { get { return _IndexName; } }
        public float Damage { get { return _Damage; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Skill");
            dict.Merge(true, IndexName.ToGDEDict("IndexName"));
            dict.Merge(true, Damage.ToGDEDict("Damage"));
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
                dict.TryGetString("IndexName", out _IndexName);
                // With a null dict both reads are skipped. On a fresh object _IndexName stays null
                // and _Damage stays 0f, and those are the fallbacks below.
                dict.TryGetFloat("Damage", out _Damage);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _IndexName = GDEDataManager.GetString(_key, "IndexName", _IndexName);
            _Damage = GDEDataManager.GetFloat(_key, "Damage", _Damage);
        }
    }
}
