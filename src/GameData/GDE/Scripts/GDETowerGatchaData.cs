/*
 * Represents a TowerGatcha record that carries no fields. It registers its key with GDEDataManager
 * on construction, only stores the key when loading, and saves a dict holding nothing but the
 * schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDETowerGatchaData : IGDEData
    {
        public GDETowerGatchaData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "TowerGatcha");
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
        }
    }
}
