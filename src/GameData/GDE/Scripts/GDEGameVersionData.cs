/*
 * Holds one game-version record under a data key. LoadFromDict reads GameVer and BuildType from a
 * dictionary, then calls LoadFromSavedData, which asks GDEDataManager for both under the same key
 * and passes the dictionary values as fallbacks. SaveToDict writes the current values back with a
 * "GameVersion" schema tag. BuildType is the only value callers can change.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEGameVersionData : IGDEData
    {
        private string _GameVer;
        private string _BuildType;

        public GDEGameVersionData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public string GameVer { get { return _GameVer; } }
        public string BuildType
        {
            get { return _BuildType; }
            // Stores the value locally, then writes it through SetString under _key. It uses the
            // same "BuildType" field name that LoadFromSavedData reads, so the two strings must
            // stay spelled alike.
            set
            {
                _BuildType = value;
                GDEDataManager.SetString(_key, "BuildType", _BuildType);
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "GameVersion");
            dict.Merge(true, GameVer.ToGDEDict("GameVer"));
            dict.Merge(true, BuildType.ToGDEDict("BuildType"));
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
                dict.TryGetString("GameVer", out _GameVer);
                dict.TryGetString("BuildType", out _BuildType);
            }
            // This runs after the dictionary reads because it uses their results as fallbacks. It
            // then overwrites both fields with what GDEDataManager returns.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _GameVer = GDEDataManager.GetString(_key, "GameVer", _GameVer);
            _BuildType = GDEDataManager.GetString(_key, "BuildType", _BuildType);
        }
    }
}
