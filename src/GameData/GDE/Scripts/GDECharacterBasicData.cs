/*
 * Data record for the CharacterBasic schema: a name plus the HP and attack used at level 1.
 * MyCharacterData fetches it by name through DBLoader and adds growth for each further level.
 * Loading reads the dictionary and then saved values, and SaveToDict writes the tag and the three
 * fields.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECharacterBasicData : IGDEData
    {
        private string _IndexName;
        private float _Hp;
        private float _Attack;

        public GDECharacterBasicData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public string IndexName { get { return _IndexName; } }
        /// <summary>
        /// At level 1 and enhance level 0, MyCharacterData returns these values unchanged.
        /// </summary>
        public float Hp { get { return _Hp; } }
        public float Attack { get { return _Attack; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "CharacterBasic");
            dict.Merge(true, IndexName.ToGDEDict("IndexName"));
            dict.Merge(true, Hp.ToGDEDict("Hp"));
            dict.Merge(true, Attack.ToGDEDict("Attack"));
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
                dict.TryGetFloat("Hp", out _Hp);
                dict.TryGetFloat("Attack", out _Attack);
            }
            // Saved values are read last, so they override the dictionary values.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _IndexName = GDEDataManager.GetString(_key, "IndexName", _IndexName);
            _Hp = GDEDataManager.GetFloat(_key, "Hp", _Hp);
            _Attack = GDEDataManager.GetFloat(_key, "Attack", _Attack);
        }
    }
}
