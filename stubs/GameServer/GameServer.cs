// Stand-in for the game's server (what NetworkManager talks to): nicknames and wave ranks kept in memory.
using System.Collections.Generic;
using UnityEngine;

namespace GameServer
{
    public class RankRow
    {
        public int rank;
        public string uid;
        public string nickname;
        public int wave;
        public int lvEnhanceAvg;
    }

    public static class GameServerStandIn
    {
        static readonly Dictionary<string, string> _nicknames = new Dictionary<string, string>();
        static readonly List<RankRow> _ranks = new List<RankRow>();

        static GameServerStandIn()
        {
            EngineLoop.ResetHooks += () =>
            {
                _nicknames.Clear();
                _ranks.Clear();
            };
        }

        public static bool ClaimNickname(string uid, string nickname)
        {
            foreach (KeyValuePair<string, string> pair in _nicknames)
            {
                if (pair.Value == nickname && pair.Key != uid)
                    return false;
            }
            _nicknames[uid] = nickname;
            RankRow row = Find(uid);
            if (row != null)
                row.nickname = nickname;
            return true;
        }

        public static void SetWave(string uid, string nickname, int wave, int lvEnhanceAvg)
        {
            RankRow row = Find(uid);
            if (row == null)
                row = new RankRow { uid = uid };
            row.nickname = nickname;
            if (wave < row.wave)
                return;
            _ranks.Remove(row);
            row.wave = wave;
            row.lvEnhanceAvg = lvEnhanceAvg;
            int i = 0;
            while (i < _ranks.Count && _ranks[i].wave >= wave)
                i++;
            _ranks.Insert(i, row);
            for (int r = 0; r < _ranks.Count; r++)
                _ranks[r].rank = r + 1;
        }

        public static List<RankRow> Top(int count)
        {
            return _ranks.GetRange(0, count < _ranks.Count ? count : _ranks.Count);
        }

        public static List<RankRow> Around(string uid, int range)
        {
            RankRow row = Find(uid);
            if (row == null)
                return new List<RankRow>();
            int from = row.rank - 1 - range < 0 ? 0 : row.rank - 1 - range;
            int to = row.rank - 1 + range >= _ranks.Count ? _ranks.Count - 1 : row.rank - 1 + range;
            return _ranks.GetRange(from, to - from + 1);
        }

        static RankRow Find(string uid)
        {
            foreach (RankRow row in _ranks)
            {
                if (row.uid == uid)
                    return row;
            }
            return null;
        }
    }
}
