/*
 * Places heroes in the lobby and records which equipped heroes were sent out. Heroes are created
 * through the team manager, and lookups scan the stage's equipped-hero array.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGHeroManager
{
    public List<ePrefabs> _pushedHeroList = new List<ePrefabs>();

    public CONEntity createHeroInLobby(ePrefabs kind, int slotIdx)
    {
        CONEntity hero = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(kind, eTeam.Team1);
        // Each slot steps right by 1.2, and the height alternates: slot 0 sits at y 4.5, slot 1 at
        // 3.9, and slot 2 at 4.5 again. Depth stays at 10.
        hero._myTransform.position = new Vector3(Environments._genPos1 + 13f + (1.2f * slotIdx), 4.5f - (0.6f * (slotIdx % 2)), 10f);
        hero.initChar(UserData._myHeroData[kind]._myLv, UserData._myHeroData[kind]._enhanceLv);
        // Deck numbers are one-based, so slot 0 becomes deck 1.
        UserData._myHeroData[kind]._myDeckNum = slotIdx + 1;
        return hero;
    }

    public void sendPushed(ePrefabs kind)
    {
        pushedHero(kind, eTeam.Team1);
    }

    //용병 출전 기록
    public void pushedHero(ePrefabs kind, eTeam team)
    {
        // Only a hero found among the stage's equipped heroes is recorded. The same kind can be
        // added more than once.
        if (getHero(kind, team) != null)
        {
            _pushedHeroList.Add(kind);
        }
    }

    public CONCharacter getHero(ePrefabs kind, eTeam team)
    {
        CONEntity[] heroes = GameSceneClass._gMGGame._gStageManager._equipHeroEn;
        for (int i = 0; i < heroes.Length; i++)
        {
            if (heroes[i] != null && heroes[i]._myKind == kind && heroes[i]._myTeam == team)
            {
                return (CONCharacter)heroes[i];
            }
        }
        return null;
    }
}
