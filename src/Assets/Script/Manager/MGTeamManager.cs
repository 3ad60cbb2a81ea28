/*
 * Tracks every entity created for either team, along with the player's talent levels and item
 * bonuses. createTeamCharacter instantiates a prefab from Global._prefabDic and adds it to
 * _entityList. The removal methods walk that list backwards, deactivating matching entities and
 * pruning destroyed ones. Talent levels are copied from UserData when the manager is constructed.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGTeamManager
{
    public List<CONEntity> _entityList = new List<CONEntity>();
    public Dictionary<string, int> _myTalentsLv = new Dictionary<string, int>();
    public ItemBaseData _myItemData;

    public MGTeamManager()
    {
        InitMyTeamTalentsData();
        InitMyTeamItemData();
    }

    public CONEntity createTeamCharacter(ePrefabs kind, eTeam team)
    {
        // The indexer throws if the kind has no loaded prefab, and the prefab must carry a
        // CONEntity for the fields below to be set.
        CONEntity en = Object.Instantiate(Global._prefabDic[kind]).GetComponent<CONEntity>();
        en._myKind = kind;
        en._myTeam = team;
        _entityList.Add(en);
        return en;
    }

    //기지를 공격하는 적군 제거
    public void removeBaseAttackers()
    {
        removeEntities(eTeam.Team2, false);
    }

    public void removeMinions(eTeam team)
    {
        removeEntities(team, true);
    }

    private void removeEntities(eTeam team, bool bMinionOnly)
    {
        // Walking backwards keeps RemoveAt from shifting entries that have not yet been visited.
        for (int i = _entityList.Count - 1; i >= 0; --i)
        {
            CONEntity en = _entityList[i];
            // A destroyed Unity object compares equal to null, so it is just dropped from the
            // list.
            if (en == null)
            {
                _entityList.RemoveAt(i);
            }
            else if (en._myTeam == team && en._myKind != ePrefabs.BaseBlank && (!bMinionOnly || UserSkinData.GetSlot(en._myKind) > 0))
            {
                // This is reached only for the given team and never for BaseBlank. With
                // bMinionOnly, it is reached only for kinds whose skin slot is above 0.
                en.setActive(false);
                _entityList.RemoveAt(i);
            }
        }
    }

    public void InitMyTeamTalentsData()
    {
        _myTalentsLv.Clear();
        // Builds one entry per talent table row. A talent the player has never upgraded reads as
        // 0.
        for (int i = 0; i < DBLoader.talentsDts.Count; i++)
        {
            string idx = DBLoader.talentsDts[i].IndexName;
            _myTalentsLv[idx] = UserData.GetTalentsUpgrade(idx);
        }
    }

    //장착한 스킨을 우리팀 유닛에 적용
    public void InitMySkinData()
    {
        for (int i = 0; i < _entityList.Count; i++)
        {
            CONCharacter ch = _entityList[i] as CONCharacter;
            // Non-characters get slot -1 and are skipped. Only Team1 characters with a slot of 0
            // or more are reskinned.
            int slot = ch == null ? -1 : UserSkinData.GetSlot(ch._myKind);
            if (ch != null && ch._myTeam == eTeam.Team1 && slot >= 0)
            {
                ch.changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[slot]).SkinName);
            }
        }
    }

    public void InitMyTeamItemData()
    {
        _myItemData = UserItemData._itemBaseData;
    }
}
