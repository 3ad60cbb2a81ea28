using UnityEngine;
using GameDataEditor;
using System;
using DarkTonic.MasterAudio;
using JsonFx.Json;

[System.Serializable]
public class HeroData
{
    public ePrefabs _myKind;    //호부장 종류
    public bool _bOwned;    //보유여부
    public int _myLv;   //호부장 레벨
    public int[] _skillLv;  //스킬별 레벨
    public int _myDeckNum;  //덱 번호
    public int _levelUpCost;    //호부장 레벨업에 필요 골드
    public int _enhanceLv;  //강화단계
    public int _enhanceNeedNum; //필요 강화단계 갯수

    /// <summary>
    /// Leaves every field at its default (level 0, not owned) apart from allocating the three skill
    /// slots.
    /// </summary>
    public HeroData()
    {
        _skillLv = new int[3];
    }

    public HeroData(ePrefabs inKind)
    {
        _bOwned = false;
        _skillLv = new int[3];


        _myKind = inKind;
        _myLv = 1;
        _myDeckNum = 0;
        _enhanceLv = 0;
        _enhanceNeedNum = 1;

        // Cost is CostFirst + (level - 1) * CostIncrease, so at level 1 it is CostFirst. For
        // example, CostFirst 100 and CostIncrease 50 give 200 at level 3. Upgrade row 5 is read by
        // position, so DBLoader must already hold at least six upgrade rows in table order.
        _levelUpCost = DBLoader.upgradeDts[5].CostFirst + ((_myLv - 1) * DBLoader.upgradeDts[5].CostIncrease);
        // The first two skills start at level 1 and the third at 0.
        for (int i = 0; i < 3; i++)
        {
            _skillLv[i] = 1;
            if (i == 2)
                _skillLv[2] = 0;
        }

    }
}

public class HeroUIData : HeroData
{
    public Sprite[] _faceSpr;

    public HeroUIData()
    {
    }

}

[System.Serializable]
public class TowerData
{
    public bool _bOwned;    //보유여부    
    public ePrefabs _myKind;    //종류
    public int _myLv;   //레벨    
    public int _starGrade;  //등급
    public int _upgradeCost;    //업그레이드 비용
    public int _obtainNum;  //획득개수
    public int _myDeckNum;  //덱넘버
    public int _enhanceLv;      //강화단계
    public int _reinforce1Lv;      //강화단계
    public int _reinforce2Lv;      //강화단계
    public int _enhanceNeedNum; //강화에 필요한 수량
    public int _accumulatedStone;   //누적 스톤

    public TowerData(ePrefabs inKind)
    {
        _bOwned = false;
        _myKind = inKind;
        _myLv = 1;
        //등급 저장
        string kindName = _myKind.ToString();
        // The star grade is the last character of the kind name, so every kind passed here must
        // end in a digit, or Convert.ToInt32 throws. A name ending in "3" gives grade 3, and only
        // grades 0 to 9 can be expressed.
        _starGrade = System.Convert.ToInt32(kindName.Substring(kindName.Length - 1));
        // Same formula as the hero cost, read from upgrade row 6 by position, which needs at least
        // seven rows.
        _upgradeCost = DBLoader.upgradeDts[6].CostFirst + ((_myLv - 1) * DBLoader.upgradeDts[6].CostIncrease);
        _obtainNum = 0;
        _myDeckNum = 0;
        _enhanceLv = 0;
        _reinforce1Lv = 0;
        _reinforce2Lv = 0;
        _enhanceNeedNum = 1;
        _accumulatedStone = 0;
    }
}


[System.Serializable]
public class WaveData
{
    public int idx; //번호
    public int groupMaxCount;   //그룹최대수
    public int groupPtrnType;   //그룹패턴종류
    public int monSpwanType;    //몬스터소환종류
    public int monLevel;        //몹 레벨
    public int oldReturnStone;  //보상스톤

    public bool _bWaveSkip;
    public int _myBestWaveIdx = 1;   //최고기록 웨이브, 기본값 1
    public WaveData()
    {

    }
}

[System.Serializable]
public class GateData
{
    public int lv;  //레벨
    public int enhanceLv;      //강화단계
    public int enhanceNeedNum; //강화에 필요한 수량    

    public GateData()
    {

    }
}

[System.Serializable]
public class MinionData
{
    public int lv;  //레벨
    public int enhanceLv;      //강화단계
    public int enhanceNeedNum; //강화에 필요한 수량

    public MinionData()
    {

    }
}

[System.Serializable]
public class BowmanData
{
    public int statLv;  //레벨
    public BowmanData()
    {

    }
}
[System.Serializable]
public class AutoBalanceData
{
    public int playCount; //플레이 횟수
    public int winCount;    //승리한 횟수
    public int lossCount;   //패배한 횟수
    public float monAvgLevel; //몬스터 평균레벨
    public int adsCount; //광고 본 횟수
    public AutoBalanceData()
    {

    }
}
