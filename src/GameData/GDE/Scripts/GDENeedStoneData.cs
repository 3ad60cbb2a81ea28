/*
 * Holds one record of four integers, Level and three stone counts, all read-only to callers.
 * LoadFromDict fills them from a dictionary and then calls LoadFromSavedData. That method asks
 * GDEDataManager for each under the same key and field name, with the current value as fallback.
 * SaveToDict writes all four plus a "NeedStone" schema tag.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDENeedStoneData : IGDEData
    {
        private int _Level;
        private int _NeedStoneCnt;
        private int _NeedStoneCnt2;
        private int _NeedStoneCnt3;

        public GDENeedStoneData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Level { get { return _Level; } }
        public int NeedStoneCnt { get { return _NeedStoneCnt; } }
        public int NeedStoneCnt2 { get { return _NeedStoneCnt2; } }
        public int NeedStoneCnt3 { get { return _NeedStoneCnt3; } }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "NeedStone");
            dict.Merge(true, Level.ToGDEDict("Level"));
            dict.Merge(true, NeedStoneCnt.ToGDEDict("NeedStoneCnt"));
            dict.Merge(true, NeedStoneCnt2.ToGDEDict("NeedStoneCnt2"));
            dict.Merge(true, NeedStoneCnt3.ToGDEDict("NeedStoneCnt3"));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dict skips these reads, so the four ints stay as they were (0 on a new
            // object). Those values are what the saved-data pass falls back on.
            if (dict != null)
            {
                dict.TryGetInt("Level", out _Level);
                dict.TryGetInt("NeedStoneCnt", out _NeedStoneCnt);
                dict.TryGetInt("NeedStoneCnt2", out _NeedStoneCnt2);
                dict.TryGetInt("NeedStoneCnt3", out _NeedStoneCnt3);
            }
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // Sets _key again so this method also works when called directly rather than through
            // LoadFromDict.
            _key = dataKey;
            _Level = GDEDataManager.GetInt(_key, "Level", _Level);
            _NeedStoneCnt = GDEDataManager.GetInt(_key, "NeedStoneCnt", _NeedStoneCnt);
            _NeedStoneCnt2 = GDEDataManager.GetInt(_key, "NeedStoneCnt2", _NeedStoneCnt2);
            _NeedStoneCnt3 = GDEDataManager.GetInt(_key, "NeedStoneCnt3", _NeedStoneCnt3);
        }
    }
}
