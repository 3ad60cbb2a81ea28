/*
 * Handles ranking and nickname requests, answered at once through callbacks with results from
 * GameServerStandIn. Rows come back as RankRow lists and are converted to RankInfo, with every
 * field turned into a string. The score sent for the player is UserStageData._ifBsetIdx, paired
 * with the average enhance level of owned heroes and towers.
 */
using System;
using System.Collections.Generic;
using DataInfos;
using GameServer;
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
    private const int RANK_RANGE = 5;

    private void Awake()
    {
        GameSceneClass._gNetworkManager = this;
    }

    public void Protocol_check_nickname_Req(string nickname, Action<string> onResult)
    {
        // The callback receives the nickname when the claim succeeds and an empty string when it
        // is refused.
        onResult(GameServerStandIn.ClaimNickname(UserData._CaUId, nickname) ? nickname : string.Empty);
    }

    public void Protocol_rank_get_my_wave_Req(Action<RankInfo, RankInfo[]> onResult)
    {
        // Requests the rows around the player with a range of 5, then picks out the player's own
        // row by ID.
        RankInfo[] rangeInfos = toRankInfos(GameServerStandIn.Around(UserData._CaUId, RANK_RANGE));
        RankInfo myInfo = null;
        // If the ID appears in more than one row, the last match wins.
        for (int i = 0; i < rangeInfos.Length; i++)
        {
            if (rangeInfos[i].ca_uid == UserData._CaUId)
            {
                myInfo = rangeInfos[i];
            }
        }

        //랭킹 미등록
        if (myInfo == null)
        {
            // A player with no row gets a locally built entry with rank "0" and current values.
            // The range list is still passed on as returned.
            myInfo = new RankInfo();
            myInfo.ca_uid = UserData._CaUId;
            myInfo.nickname = UserData._nickName;
            myInfo.score = UserStageData._ifBsetIdx.ToString();
            myInfo.lv_enhance_avg = getLvEnhanceAvg().ToString();
            myInfo.rank = "0";
        }
        onResult(myInfo, rangeInfos);
    }

    public void Protocol_rank_get_top_wave_Req(Action<RankInfo[]> onResult)
    {
        // Asks for the top 100 rows.
        onResult(toRankInfos(GameServerStandIn.Top(100)));
    }

    public void Protocol_rank_set_wave_Req()
    {
        GameServerStandIn.SetWave(UserData._CaUId, UserData._nickName, UserStageData._ifBsetIdx, getLvEnhanceAvg());
    }

    private RankInfo[] toRankInfos(List<RankRow> rows)
    {
        RankInfo[] infos = new RankInfo[rows.Count];
        for (int i = 0; i < rows.Count; i++)
        {
            infos[i] = new RankInfo();
            infos[i].ca_uid = rows[i].uid;
            infos[i].nickname = rows[i].nickname;
            infos[i].score = rows[i].wave.ToString();
            infos[i].lv_enhance_avg = rows[i].lvEnhanceAvg.ToString();
            infos[i].rank = rows[i].rank.ToString();
        }
        return infos;
    }

    //보유한 용병과 타워의 평균 강화 단계
    private int getLvEnhanceAvg()
    {
        // Takes an integer average that truncates: enhance levels 3, 4 and 4 give 11 / 3 = 3. With
        // nothing owned, it returns 0 rather than dividing by zero.
        int sum = 0;
        int cnt = 0;
        foreach (HeroData hd in UserData._myHeroData.Values)
        {
            if (hd._bOwned)
            {
                sum += hd._enhanceLv;
                cnt++;
            }
        }
        foreach (TowerData td in UserData._myTowerData.Values)
        {
            if (td._bOwned)
            {
                sum += td._enhanceLv;
                cnt++;
            }
        }
        return cnt > 0 ? sum / cnt : 0;
    }
}
