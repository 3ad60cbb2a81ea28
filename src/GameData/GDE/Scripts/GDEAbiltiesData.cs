/*
 * Data record for the Abilties schema, holding an index, two name strings and a description. The
 * constructor registers the key with GDEDataManager. LoadFromDict first takes values from the
 * given dictionary, then LoadFromSavedData overrides each field with any saved value, using the
 * current field as the fallback. SaveToDict writes the schema tag and every field back.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEAbiltiesData : IGDEData
    {
        private int _Index;
        private string _Abilties;
        private string _AbiltiesENG;
        private string _Desc;

        public GDEAbiltiesData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Index { get { return _Index; } }
        public string Abilties { get { return _Abilties; } }
        public string AbiltiesENG { get { return _AbiltiesENG; } }
        public string Desc { get { return _Desc; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Abilties");
            dict.Merge(true, Index.ToGDEDict("Index"));
            dict.Merge(true, Abilties.ToGDEDict("Abilties"));
            dict.Merge(true, AbiltiesENG.ToGDEDict("AbiltiesENG"));
            dict.Merge(true, Desc.ToGDEDict("Desc"));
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
                dict.TryGetString("Abilties", out _Abilties);
                dict.TryGetString("AbiltiesENG", out _AbiltiesENG);
                dict.TryGetString("Desc", out _Desc);
            }
            // This runs even when dict is null, so saved values still apply over the zero or null
            // defaults.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // Each getter receives the current value as its default, so a missing saved entry
            // keeps what LoadFromDict read.
            _Index = GDEDataManager.GetInt(_key, "Index", _Index);
            _Abilties = GDEDataManager.GetString(_key, "Abilties", _Abilties);
            _AbiltiesENG = GDEDataManager.GetString(_key, "AbiltiesENG", _AbiltiesENG);
            _Desc = GDEDataManager.GetString(_key, "Desc", _Desc);
        }
    }
}
