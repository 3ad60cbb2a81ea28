/*
 * Ranking row with every field, including score and rank, held as a string.
 */
namespace DataInfos
{
    public class RankInfo
    {
        public string ca_uid;
        public string nickname;
        public string score;
        public string lv_enhance_avg;
        public string rank;
    }
}
