/*
 * Builds and runs one battle stage. Construction sets the spawn bounds from the main camera and
 * fills fixed-size arrays with both team bases and Team1's bowmen, towers, heroes and minions.
 * startWave or startChampWave prepares wave data and spends per-battle items through
 * setBattleReadyData. When a base falls, defeatMessage records the losing team once, shows the
 * result UI and pays rewards through waveClearReward. Update then drives checkWinTeam, which waits
 * CHANGE_SCENE_TIME seconds before it updates win/loss counters, wave progress and saved data. The
 * lobby methods (LevelUpMinion, addHero, delHero and the skin updates) change the same arrays
 * between battles.
 */
using System.Text;
using System;
using UnityEngine;

public class MGStage
{
    /// <summary>
    /// Shared scratch builder. Each user clears it with Remove(0, Length) first, so text from an
    /// earlier entity never carries into the next one.
    /// </summary>
    private StringBuilder _sb;
    /// <summary>
    /// Post-battle countdown in seconds. checkWinTeam lowers it only after a defeat has been
    /// recorded, and sets it back to CHANGE_SCENE_TIME when it expires.
    /// </summary>
    private float _changeSceneTime;

    /// <summary>
    /// Half-width of the spawn area around the camera. For example, a camera at x = 0 gives
    /// _genPos1 = -14.07 and _genPos2 = 14.07.
    /// </summary>
    public readonly float DEF_GEN_POS_X = 14.07f; // 스테이지 생성 기준 오프셋
    private readonly float CHANGE_SCENE_TIME = 2f;

    public float _remainTimer;
    /// <summary>
    /// Set by defeatMessage. It blocks a second payout and is the gate checkWinTeam waits on.
    /// </summary>
    private bool _bDefeatCheckDone; // 승패 체크
    /// <summary>
    /// Set once the delayed win/loss bookkeeping has run, so that bookkeeping happens only once per
    /// battle.
    /// </summary>
    private bool _bWinTeamDone; //승리팀이 결정이 되었는가?
    /// <summary>
    /// The losing team written by defeatMessage; it stays eTeam.None while no side has lost.
    /// </summary>
    private eTeam _defeatTeam;

    /// <summary>
    /// Indexed by (int)eTeam and filled for the team values 0 and 1 by BaseSetting.
    /// </summary>
    public CONEntity[] _baseEn; //기지(문)
    /// <summary>
    /// Nine slots, laid out by loadBowMan as three columns of three; the slot index also sets each
    /// bowman's z offset.
    /// </summary>
    public CONEntity[] _bowmanEn;
    /// <summary>
    /// Five slots, one per position returned by GetFootManPos.
    /// </summary>
    public CONEntity[] _footManEn;
    /// <summary>
    /// Two slots; slot 1 is only filled from level 2.
    /// </summary>
    public CONEntity[] _bombmanEn;
    /// <summary>
    /// Two slots; slot 1 is only filled from level 2, as with bombmen.
    /// </summary>
    public CONEntity[] _catapultEn;
    /// <summary>
    /// Indexed by tower deck slot (eTowerSlot order) through createTower.
    /// </summary>
    public CONEntity[] _equipTowerEn;
    /// <summary>
    /// addHero fills the first empty slot and delHero empties a matching one, so gaps can appear in
    /// the middle.
    /// </summary>
    public CONEntity[] _equipHeroEn;
    /// <summary>
    /// Team1's decorative gate; genBase hides the old one and replaces it whenever Team1's base is
    /// rebuilt.
    /// </summary>
    public CONCharacter _baseDeco;
    /// <summary>
    /// True when setBattleReadyData's random roll grants free auto mana; when false, a stored
    /// auto-mana charge is spent instead.
    /// </summary>
    public bool _itemAutoMana;
    /// <summary>
    /// Set true by checkWinTeam on a win; within this class only the constructor sets it back to
    /// false.
    /// </summary>
    public bool _bVictory;
    /// <summary>
    /// Rounded average monster level for the current wave. It comes either from the forest formula
    /// in startWave or from the mobLv argument.
    /// </summary>
    public int _monAverageLevel; //(현재 스테이지) 몬스터 레벨 평균값
    /// <summary>
    /// Float snapshot of _monAverageLevel taken at wave start; checkWinTeam saves it as
    /// monAvgLevel, but only after a victory.
    /// </summary>
    private float _monAvgTemp;
    private double _returnReward;
    /// <summary>
    /// Running total of gold granted by waveClearReward. Nothing in this class resets it.
    /// </summary>
    public double _rewardGoldTemp;
    /// <summary>
    /// Running total of stage-win jewels; waveClearReward passes this accumulated value to the
    /// currency UI.
    /// </summary>
    public int _victoryRewardJewel;
    
    private GameDataEditor.GDERewardData rewdDt;

    /// <summary>
    /// Requires GameSceneClass._gMGGame and its managers to exist already, because initSubStage
    /// uses them straight away.
    /// </summary>
    public MGStage()
    {
        _sb = new StringBuilder();
        _changeSceneTime = CHANGE_SCENE_TIME;
        _baseEn = new CONEntity[2];
        _bowmanEn = new CONEntity[9];
        _footManEn = new CONEntity[5];
        _bombmanEn = new CONEntity[2];
        _catapultEn = new CONEntity[2];
        _equipTowerEn = new CONEntity[6];
        _equipHeroEn = new CONEntity[5];
        _bVictory = false;

        // Must come before initSubStage, because genBase, loadBowMan and createTower place
        // entities relative to _genPos1 and _genPos2.
        loadStageData();
        initSubStage();
    }

    /// <summary>
    /// Advances only the post-battle delay, so results are not applied unless this keeps being
    /// called.
    /// </summary>
    public void Update()
    {
        checkWinTeam();
    }

    /// <summary>
    /// Instantiates the main camera prefab only when no camera transform is cached yet. It caches
    /// the transform and Camera in GameSceneClass, then centres the spawn bounds on the camera's x.
    /// </summary>
    private void loadStageData()
    {
        if (GameSceneClass._gMainCamTs == null)
        {
            Debug.Log("======= 카메라 최초 생성");

            GameSceneClass._gMainCamTs = UnityEngine.Object.Instantiate(Global._prefabDic[ePrefabs.MainCamera]).transform;
            GameSceneClass._gMainCamTs.gameObject.name = ePrefabs.MainCamera.ToString();
            GameSceneClass._mainCam = GameSceneClass._gMainCamTs.GetComponent<Camera>();
        }

        // The else branch, which centres the bounds on x = 0, is used only if the transform is
        // still null after the creation attempt.
        if (GameSceneClass._gMainCamTs != null)
        {
            Debug.Log("======= 카메라가 존재한다면 세팅");

            //카메라 위치 기준 캐릭 생성 위치 세팅
            Environments._genPos1 = GameSceneClass._gMainCamTs.position.x - DEF_GEN_POS_X;
            Environments._genPos2 = GameSceneClass._gMainCamTs.position.x + DEF_GEN_POS_X;
        }
        else
        {
            Debug.Log("======= 카메라가 없다면 세팅");

            Environments._genPos1 = -DEF_GEN_POS_X;
            Environments._genPos2 = DEF_GEN_POS_X;
        }
    }

    /// <summary>
    /// Removes base attackers, hides any previous bases, then builds new ones for both teams. The
    /// CONBoss cast below throws if genBase's prefab does not yield a CONBoss.
    /// </summary>
    public void BaseSetting()
    {
        GameSceneClass._gMGGame._gTeamManager.removeBaseAttackers();

        for (int i = 0; i < 2; ++i)
        {
            if (_baseEn[i]  != null)
            {
                _baseEn[i].setActive(false);
            }

            //양팀 요새 생성
            _baseEn[i] = genBase((eTeam)i);
        }

        // Team2's base is still created, so genBase's side effects run, and is then hidden
        // straight away; Team1's base starts at full HP.
        _baseEn[(int)eTeam.Team2].setActive(false);
        ((CONBoss)_baseEn[(int)eTeam.Team1]).restoreMyHp();
    }

    /// <summary>
    /// Full rebuild of the stage. The order matters: BaseSetting must run before loadBowMan, which
    /// reads the z of _baseEn[0]. loadMinion only fills footman, bombman and catapult slots that
    /// are still null.
    /// </summary>
    public void initSubStage()
    {
        // The global entity id counter restarts before any of the new entities below are created.
        Global._entityIdNumber = 0;
        GameSceneClass._gMGGame._gTeamManager.removeMinions(eTeam.Team1);
        GameSceneClass._gMGGame._gTeamManager.removeBaseAttackers();
        BaseSetting();
        loadBowMan();
        createTower();
        createHeros();
        loadMinion();

        _bDefeatCheckDone = false;
        _bWinTeamDone = false;
        _defeatTeam = eTeam.None;

        // Both mode flags are cleared; startWave or startChampWave sets the matching one again.
        Global._bDuringStage = false;
        Global._bDuringChampMode = false;
    }

    /// <summary>
    /// 스테이지 초기화 (자동 밸런싱)
    /// </summary>
    public void initStageByAutoBattle()
    {
        ((CONBoss)_baseEn[(int)eTeam.Team1]).restoreMyHp();
        // A lighter reset than initSubStage that keeps the existing entities. It restores Team1's
        // base HP, clears attackers, walks the footmen back to the base and shows the wave UI.
        GameSceneClass._gMGGame._gTeamManager.removeBaseAttackers();
        setFootmanToBase();
        GameSceneClass._gTopBarUiRoot.gameObject.SetActive(true);
        GameSceneClass._gTopBarUiRoot._bossHpBarObj.SetActive(false);
        GameSceneClass._gGameUiRoot._waveBarObj.SetActive(true);

        // These three resets re-arm defeatMessage and checkWinTeam for the next battle.
        _bDefeatCheckDone = false;
        _bWinTeamDone = false;
        _defeatTeam = eTeam.None;
        UserData._myAutoBalData.adsCount++;

        Global._bDuringStage = false;
    }

    /// <summary>
    /// 서브좀비 스테이지를 시작함.
    /// </summary>
    public void startWave(int loadWave = -1, int mobLv = -1, int maxCnt = -1)
    {
        // Only when all three arguments keep their -1 default does the infinite-forest path run.
        // Any other call takes the auto-balance path and uses all three values as given. For
        // example, startWave(5) sets wave idx 5, _monAverageLevel -1 and groupMaxCount -1.
        if (loadWave == -1 && mobLv == -1 && maxCnt == -1) //평소
        {
            // The level below is MonLvFreeSet plus MonLvRate times Util.GetSumNfromM(MonLvFreeSet,
            // waveIdx - IFPlusIdx - 1). Math.Round uses banker's rounding by default, so 2.5
            // becomes 2 and 3.5 becomes 4.
            Environments._WAVE_DELAY_TIME = DBLoader.extraValDts[0].IFSpawnDelay; // 무한의숲 일때 몬스터 스폰 빈도

            //무한의숲 인경우 몬스터 평균 레벨 계산
            //.IFPlusIdx 가 인게임 몬스터 레벨 수치를 늘리는 기준 구간 값
            _monAverageLevel = (int)Math.Round(DBLoader.extraValDts[0].MonLvFreeSet + (Util.GetSumNfromM(DBLoader.extraValDts[0].MonLvFreeSet, UserData._myWaveData.idx -
                               DBLoader.extraValDts[0].IFPlusIdx - 1) * DBLoader.extraValDts[0].MonLvRate));

            // SetNextWaveGroupNum runs before InitAutoWaveData on both paths, after the wave idx
            // is final.
            GameSceneClass._gMGGame._gWaveManager.SetNextWaveGroupNum();
            GameSceneClass._gMGGame._gWaveManager.InitAutoWaveData();

            Debug.LogWarning("무한의숲 몬스터 레벨 ------" + _monAverageLevel);
        }
        else //자동 밸런싱
        {
            Environments._WAVE_DELAY_TIME = DBLoader.extraValDts[0].WaveSpawnDelay; // 일반 스테이지 몬스터 스폰 빈도
            UserData._myWaveData.idx = loadWave;
            _monAverageLevel = mobLv; // 초기화된 수치를 사용
            GameSceneClass._gMGGame._gWaveManager.SetNextWaveGroupNum();
            // Assigned between the two wave-manager calls, so InitAutoWaveData runs with maxCnt in
            // place.
            UserData._myWaveData.groupMaxCount = maxCnt;
            GameSceneClass._gMGGame._gWaveManager.InitAutoWaveData();
        }
        // Kept separately so checkWinTeam can save the level used for this wave.
        _monAvgTemp = _monAverageLevel;

        //스테이지 관련 데이터 세팅
        setBattleReadyData();

        // A selected stage takes its background from the stage table; without one, a fixed default
        // background name is used.
        if (UserStageData._selectStage != null) //Stage를 도전하는 경우에만
        {
            UserStageData._mapName = DBLoader.GetStageData(UserStageData._selectStage._idx).StageBackground;
        }
        else
        {
            UserStageData._mapName = "BgStage002"; // 기본 일반 스테이지 배경
        }

        if (GameSceneClass._mgBg != null)
        {
            GameSceneClass._mgBg.setSubStageBg(UserStageData._mapName);
        }

        // Set only after all setup above has finished.
        Global._bDuringStage = true;
    }

    /// <summary>
    /// Sets up a boss (champ) battle. It uses the same battle-ready step and a fixed background,
    /// reserves the boss waves and starts the champ AI. The champ flag set at the end is what
    /// waveClearReward and checkWinTeam read to tell this mode apart.
    /// </summary>
    public void startChampWave()
    {
        setBattleReadyData();
        UserStageData._mapName = "BgStage005"; // 기본 일반 스테이지 배경
        GameSceneClass._mgBg.setSubStageBg(UserStageData._mapName);

        //보스전에 대한 웨이브 예약.
        GameSceneClass._gMGGame._gBossWaveManager.setDefaultChampWaveData();

        //챔프모드 전투 AI
        GameSceneClass._gMGChampAi.StartAi();

        // Unlike startWave, this re-arms the defeat and result flags itself.
        _bDefeatCheckDone = false;
        _bWinTeamDone = false;
        _defeatTeam = eTeam.None;

        Global._bDuringChampMode = true;
    }

    //전투 준비 데이터
    private void setBattleReadyData()
    {
        //재로딩 되는 경우도 있으니 초기화시켜줌.
        GameSceneClass._gGameUiRoot.setWinUi(eTeam.None, false);

        // Cleared every battle before the roll, so a previous battle's free mana does not carry
        // over.
        _itemAutoMana = false;

        // Range(1, 101) on ints excludes the upper bound, so the roll is 1 to 100. With
        // _itemStartAutoManaPercent = 30, rolls 1 to 30 give free mana, a 30% chance.
        int randPercent = UnityEngine.Random.Range(1, 101);
        if (randPercent <= UserItemData._itemBaseData._itemStartAutoManaPercent)
        {
            _itemAutoMana = true;
        }

        //배틀 시작시 에너지 아이템 사용
        if (_itemAutoMana == false)
        {
            // A stored charge is spent only when the free roll failed and at least one charge
            // remains.
            if (UserData._autoManaCnt > 0)
            {
                UserData.UpdateMana(-1);
            }
        }

        Debug.Log(UserData._currentSpeedRateIdx + "------------");

        //이속아이템 처리 2배 속도는 장비에서 하므로
        if (UserItemData._itemBaseData._itemGameSpeed != 2.5f && UserData._speed2Cnt > 0)
        {
            // Unless equipment already sets speed 2.5, each battle uses one speed2 charge. When
            // the last charge is gone, the speed rate index returns to 1 and is saved.
            UserData.UpdateSpeed2(-1);
            if (UserData._speed2Cnt <= 0)
            {
                UserData._currentSpeedRateIdx = 1;
                PlayerPrefEx.setInt("_currentSpeedRateIdx", UserData._currentSpeedRateIdx);
            }
        }

        //이속아이템 처리 3배속도는 따로 없으므로
        if (UserItemData._itemBaseData._itemGameSpeed != 3 && UserData._speed3Cnt > 0)
        {
            // The same rule for speed3 charges, checked against an equipment speed of 3.
            UserData.UpdateSpeed3(-1);
            if (UserData._speed3Cnt <= 0)
            {
                UserData._currentSpeedRateIdx = 1;
                PlayerPrefEx.setInt("_currentSpeedRateIdx", UserData._currentSpeedRateIdx);
            }
        }

        // Refreshed after the item counts above may have changed.
        GameSceneClass._gTopBarUiRoot._buffBarObj.refreshBuffInfo();

        // Each equipped hero is re-initialised with the level and enhance level stored under its
        // kind in UserData._myHeroData; empty slots are skipped.
        for (int i = 0; i < _equipHeroEn.Length; ++i)
        {
            if (_equipHeroEn[i] != null)
            {
                int heroLv = UserData._myHeroData[_equipHeroEn[i]._myKind]._myLv;
                int heroEnhanceLv = UserData._myHeroData[_equipHeroEn[i]._myKind]._enhanceLv;

                ((CONCharacter)GameSceneClass._gMGGame._gStageManager._equipHeroEn[i]).initChar(heroLv, heroEnhanceLv);
            }
        }

        //민병대는 바로 이동하도록
        for (int i = 0; i < _footManEn.Length; ++i)
        {
            // The cast requires every filled footman slot to hold a CONMinionHumanSword, which is
            // the only type this class puts there.
            if (_footManEn[i] != null)
            {
                ((CONMinionHumanSword)_footManEn[i]).StartMoveStatus();
            }
        }
    }

    public CONEntity getBaseEntity(eTeam inTeam)
    {
        return _baseEn[(int)inTeam];
    }

    public CONCharacter getBaseDecoEntity()
    {
        return _baseDeco;
    }

    /// <summary>
    /// The first call per battle wins and later calls return at once. The flag is set only after
    /// waveClearReward, so if that throws, a later call runs the payout again.
    /// </summary>
    public void defeatMessage(eTeam inDefeatTeam)
    {
        Debug.LogWarning("====== Call defeatMessage");
        if (_bDefeatCheckDone) //이미 패배메시지 확인함.
        {
            return;
        }

        _defeatTeam = inDefeatTeam;

        GameSceneClass._gGameUiRoot.setWinUi(inDefeatTeam, true);
        waveClearReward(inDefeatTeam);

        _bDefeatCheckDone = true;

        Global._bDuringStage = false;
    }

    /// <summary>
    /// Does nothing until defeatMessage has run. It then subtracts Time.deltaTime each call; at
    /// about 60 fps, the 2-second delay takes roughly 120 frames. When the timer runs out, the
    /// result bookkeeping runs once.
    /// </summary>
    private void checkWinTeam()
    {
        if (_bDefeatCheckDone == false)//패배팀이 결정이 안됨.
        {
            return;
        }

        _changeSceneTime -= Time.deltaTime;
        if (_changeSceneTime <= 0f)
        {
            if (_bWinTeamDone == false)
            {
                _changeSceneTime = CHANGE_SCENE_TIME;

                // Any defeated team other than Team1 counts as a player win.
                if (_defeatTeam == eTeam.Team1)
                {
                    GameSceneClass._gGameUiRoot._resultObj.SetActive(true);
                    GameSceneClass._gTopBarUiRoot.gameObject.SetActive(false);
                    // A loss raises the loss streak and clears the win streak.
                    UserData._myAutoBalData.lossCount++;
                    UserData._myAutoBalData.winCount = 0;

                    //패배 효과음
                    MGSound.instance.playEff("effect_etc_lose", 1f, false);
                }
                else
                {
                    _bVictory = true;

                    //스테이지 클리어
                    UserData._myWaveData.idx += 1;

                    // No selected stage and no champ mode means the infinite forest. Its index
                    // advances, and a new best is stored and sent to the rank request.
                    if (UserStageData._selectStage == null && !Global._bDuringChampMode)
                    {
                        //무한의 숲
                        UserStageData._ifIdx += 1;

                        if (UserStageData._ifBsetIdx < UserStageData._ifIdx)
                        {
                            UserStageData._ifBsetIdx = UserStageData._ifIdx;

                            GameSceneClass._gNetworkManager.Protocol_rank_set_wave_Req();
                        }

                        UserStageData.SaveData();
                    }

                    //저장
                    PlayerPrefEx.setClass("_myWaveData", UserData._myWaveData);

                    // Recomputed after the wave idx was raised, so the group number follows the
                    // next wave.
                    GameSceneClass._gMGGame._gWaveManager.SetNextWaveGroupNum();

                    // On a win the streaks swap roles, and the monster level snapshot is saved
                    // together with them.
                    UserData._myAutoBalData.winCount++;
                    UserData._myAutoBalData.lossCount = 0;
                    UserData._myAutoBalData.monAvgLevel = _monAvgTemp; //승리했을 때만 최신화시킴
                    PlayerPrefEx.setClass("_myAutoBalData", UserData._myAutoBalData);

                    //승리 효과음
                    MGSound.instance.playEff("effect_etc_win", 1f, false);
                }

                _bWinTeamDone = true;
            }
        }
    }

    /// <summary>
    /// 양팀 베이스(기지)
    /// </summary>
    private CONEntity genBase(eTeam inTeam)
    {
        // Places the base 5.5 units inside its team's bound. With the camera at x = 0, Team1 sits
        // at -14.07 + 5.5 = -8.57 and the other team at 8.57.
        CONEntity baseTower = null;
        CONEntity baseDeco = null;
        float xPos = 0;

        ePrefabs towerType = ePrefabs.BaseBlank;

        //TEAM1 위치 세팅
        if (inTeam == eTeam.Team1)
        {
            xPos = Environments._genPos1 + 5.5f;
        }
        else
        {
            xPos = Environments._genPos2 - 5.5f;
        }

        //성채 생성
        baseTower = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(towerType, inTeam);
        // Keeps the prefab's y and pushes the base 5 units further along z.
        baseTower._myTransform.position = new Vector3(xPos, baseTower._myTransform.position.y, baseTower._myTransform.position.z + 5f);

        //방향 체크
        ((CONBoss)baseTower).checkMyDirection();

        ((CONBoss)baseTower).initChar(UserData._GateLevel, 0);
        // The castle HP globals and the gate text take the base's HP after initChar. Both team
        // calls write them with the same _GateLevel, and the later call's values remain.
        GamePlayData._castleMaxHp = ((CONBoss)baseTower)._myCurHP;
        GamePlayData._castleCurHp = GamePlayData._castleMaxHp;
        GameSceneClass._gLobbyUiRoot._gateHpText.text = Util.GetNumberByKMBT(GamePlayData._castleMaxHp);

        // Only Team1 gets a decoration; the previous one is deactivated, not destroyed.
        if (inTeam == eTeam.Team1)
        {
            if (_baseDeco != null)
            {
                _baseDeco.setActive(false);
            }
            baseDeco = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(ePrefabs.BaseDeco, eTeam.Team1);
            // Placed 1.2 units to the right of the base at a fixed y, with z offset from the base.
            baseDeco._myTransform.position = new Vector3(xPos + 1.2f, -0.96f, baseTower._myTransform.position.z + 5f);

            _baseDeco = (CONCharacter)baseDeco;
            // The animation name is "Base_" plus the gate level capped at 45. For example, level 7
            // gives "Base_7" and level 50 gives "Base_45".
            int idx = UserData._GateLevel;
            if (idx >= 45)
            {
                idx = 45;
            }
            _sb.Remove(0, _sb.Length);
            _sb.AppendFormat("Base_{0}", idx);
            getBaseDecoEntity().changeAnimationWithBase(_sb.ToString());
        }

        return baseTower;
    }

    //[민병대]블럭 단위 상승
    public void UpdateFootManSkin()
    {
        int skinIdx = (int)Math.Ceiling(UserData._FootManData.lv / 5.0);
        skinIdx = skinIdx <= 11 ? skinIdx : 11;

        int equipNum = UserData._FootManData.lv % 5;
        if (equipNum == 0 || UserData._FootManData.lv >= 11)
        {
            equipNum = 5;
        }

        // Applies the footman skin chosen in slot 2 of UserSkinData._eqDataList to every existing
        // footman, then re-inits each one at the current level and enhance level; empty slots are
        // skipped.
        for (int i = 0; i < _footManEn.Length; ++i)
        {
            if (_footManEn[i] == null)
            {
                continue;
            }

            _sb.Remove(0, _sb.Length);

            if (i < equipNum)
            {
                _sb.AppendFormat("Level{0}", skinIdx);
            }
            else
            {
                _sb.AppendFormat("Level{0}", skinIdx - 1);
            }

            ((CONCharacter)_footManEn[i]).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[2]).SkinName);
            ((CONCharacter)_footManEn[i]).initChar(UserData._FootManData.lv, UserData._FootManData.enhanceLv);
        }
    }

    /// <summary>
    /// 미니언의 종류에 따라 레벨업!
    /// </summary>
    /// <param name="minionType"></param>
    public void LevelUpMinion(ePrefabs minionType)
    {
        // [민병대] 자기 레벨에 따라 진화함!
        if (minionType == ePrefabs.MinionHumanSword)
        {
            int minNodeNum = UserData._FootManData.lv % 5;
            if (minNodeNum == 0)
            {
                minNodeNum = 5;
            }
            // For levels 1 to 5, each level adds the footman for slot lv-1 if that slot is empty.
            // For example, reaching level 3 fills slot 2 at GetFootManPos(2). Above level 5 the
            // code only re-inits. The lv-1 index needs lv of at least 1.
            if (UserData._FootManData.lv <= 5 && _footManEn[UserData._FootManData.lv - 1] == null)
            {
                _footManEn[UserData._FootManData.lv - 1] = CreateMinion(ePrefabs.MinionHumanSword, UserData._FootManData.lv);
                Vector2 _footManPos = GetFootManPos(UserData._FootManData.lv - 1);
                // Only x and y come from GetFootManPos; the created z is kept.
                float _baseZ = _footManEn[UserData._FootManData.lv - 1].transform.position.z;
                _footManEn[UserData._FootManData.lv - 1].transform.position = new Vector3(_footManPos.x, _footManPos.y, _baseZ);
            }
            for (int i = 0; i < _footManEn.Length; ++i)
            {
                if (_footManEn[i] == null)
                {
                    continue;
                }

                ((CONCharacter)_footManEn[i]).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[2]).SkinName);
                ((CONCharacter)_footManEn[i]).initChar(UserData._FootManData.lv, UserData._FootManData.enhanceLv);
            }
        } // MinionHumanSword 일때
        // [투사] 자기 레벨 만큼 투사 대열에 합류함!
        if (minionType == ePrefabs.MinionHumanBomb)
        {
            // Reaching exactly level 2 creates the second bombman. CreateMinion treats any idx
            // other than 0 as the lower position, so idx 2 lands where idx 1 would.
            if(UserData._BombManData.lv == 2) {
                _bombmanEn[1] = CreateMinion(ePrefabs.MinionHumanBomb, 2);
            }
            for (int i = 0; i < _bombmanEn.Length; ++i)
            {
                if (_bombmanEn[i] == null)
                {
                    continue;
                }
                int skinIdx = (int)Math.Ceiling(UserData._BombManData.lv / 2f);

                if (i == 1 && UserData._BombManData.lv % 2f != 0) {
                    skinIdx--;
                }
                skinIdx = 6 >= skinIdx ? skinIdx : 6;

                ((CONCharacter)_bombmanEn[i]).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[3]).SkinName);
                ((CONCharacter)_bombmanEn[i]).initChar(UserData._BombManData.lv, UserData._BombManData.enhanceLv);
            }
        } // MinionHumanBomb 일때
        // Catapults follow the bombman rule: level 2 adds the second unit, then every existing one
        // gets the slot-4 skin and is re-inited.
        if (minionType == ePrefabs.MinionCatapult)
        {
            if (UserData._CatapultData.lv == 2)
            {
                _catapultEn[1] = CreateMinion(ePrefabs.MinionCatapult, 2);
            }
            for (int i = 0; i < _catapultEn.Length; ++i)
            {
                if (_catapultEn[i] == null)
                {
                    continue;
                }
                int skinIdx = (int)Math.Ceiling(UserData._CatapultData.lv / 2f);

                if (i == 1 && UserData._CatapultData.lv % 2f != 0)
                {
                    skinIdx--;
                }
                skinIdx = 6 >= skinIdx ? skinIdx : 6;

                ((CONCharacter)_catapultEn[i]).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[4]).SkinName);
                ((CONCharacter)_catapultEn[i]).initChar(UserData._CatapultData.lv, UserData._CatapultData.enhanceLv);
            }
        } // MinionCatapult 일때
        // [활잡이] 자기 레벨 만큼 활잡이 대열에 합류함!
        if (minionType == ePrefabs.MinionHumanBow)
        {
            // Bowmen are only re-inited here; createOneBowMan is the method that adds new ones.
            for (int i = 0; i < _bowmanEn.Length; ++i)
            {
                if (_bowmanEn[i] == null)
                {
                    continue;
                }

                ((CONCharacter)_bowmanEn[i]).initChar(UserData._BowManData.lv, UserData._BowManData.enhanceLv);
            }

            updateBowmanPowerUiInLobby();
        } // MinionHumanBow 일때

    }

    /// <summary>
    /// 새로 생성된 미니언
    /// </summary>
    private CONEntity CreateMinion(ePrefabs minionType, int idx)
    {
        //민병대
        if (minionType == ePrefabs.MinionHumanSword)
        {
            // The footman branch does not use idx; callers set the footman's position afterwards.
            CONEntity humanSword = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(ePrefabs.MinionHumanSword, eTeam.Team1);
            
                int skinLv = (int)Math.Ceiling(UserData._FootManData.lv / 5.0);
                skinLv = skinLv <= 11 ? skinLv : 11;

                ((CONCharacter)humanSword).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[2]).SkinName);

                ((CONCharacter)humanSword).initChar(UserData._FootManData.lv, UserData._FootManData.enhanceLv);

                return humanSword;

        }
        //투사
        else if (minionType == ePrefabs.MinionHumanBomb)
        {
            // Bombmen use fixed positions: idx 0 gets the upper one and any other idx the lower
            // one.
            CONEntity bombHuman = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(ePrefabs.MinionHumanBomb, eTeam.Team1);

            if (idx == 0)
            {
                bombHuman.transform.position = new Vector2(-7.39f, 8.33f);
            }
            else
            {
                bombHuman.transform.position = new Vector2(-7.39f, 1.33f);
            }

            int skinIdx = (int)Math.Ceiling(UserData._BombManData.lv / 2f);
            if (idx == 1 && UserData._BombManData.lv % 2f != 0)
            {
                skinIdx--;
            }
            skinIdx = 6 >= skinIdx ? skinIdx : 6;

            ((CONCharacter)bombHuman).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[3]).SkinName);
            ((CONCharacter)bombHuman).initChar(UserData._BombManData.lv, UserData._BombManData.enhanceLv);

            return bombHuman;
        }
        //투석기
        else if (minionType == ePrefabs.MinionCatapult)
        {
            // Catapults use the same idx rule with their own fixed positions.
            CONEntity catapultHuman = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(ePrefabs.MinionCatapult, eTeam.Team1);
            
            if (idx == 0)
            {
                catapultHuman.transform.position = new Vector2(-10.98f, 4.75f);
            }
            else
            {
                catapultHuman.transform.position = new Vector2(-10.98f, 2.79f);
            }

            int skinIdx = (int)Math.Ceiling(UserData._CatapultData.lv / 2f);

            if (idx == 1 && UserData._CatapultData.lv % 2f != 0)
            {
                skinIdx--;
            }
            skinIdx = 6 >= skinIdx ? skinIdx : 6;

            ((CONCharacter)catapultHuman).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[4]).SkinName);
            ((CONCharacter)catapultHuman).initChar(UserData._CatapultData.lv, UserData._CatapultData.enhanceLv);

            return catapultHuman;
        }
        // Any other prefab type yields null.
        return null;
    }
    /// <summary>
    /// MOVE
    /// </summary>
    public void loadMinion()
    {
        //국민의 무기 - 병사
        if (UserTownData.GetBarrackUnitCheck(ePrefabs.MinionHumanSword))
        {
            // Footmen appear only if the barracks check passes, one per level up to five. Level 3
            // fills slots 0 to 2, and level 12 fills all five. Filled slots are left alone, so
            // repeat calls add only the missing units.
            CONEntity humanSword = null;

            //병사 레벨에 따라 생성되는 병사 숫자가 다름
            int num = UserData._FootManData.lv < 5 ? UserData._FootManData.lv : 5;
            
            int equipNum = UserData._FootManData.lv % 5;
            if (equipNum == 0 || UserData._FootManData.lv >= 11)
            {
                equipNum = 5;
            }

            int skinLv = (int)Math.Ceiling(UserData._FootManData.lv / 5.0);
            skinLv = skinLv <= 11 ? skinLv : 11;
            
            for (int i = 0; i < num; ++i)
            {

                if (_footManEn[i] == null)
                {
                    humanSword = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(ePrefabs.MinionHumanSword, eTeam.Team1);

                    _sb.Remove(0, _sb.Length);

                    if (i < equipNum)
                    {
                        _sb.AppendFormat("Level{0}", skinLv);
                    }
                    else
                    {
                        _sb.AppendFormat("Level{0}", skinLv - 1);
                    }

                    ((CONCharacter)humanSword).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[2]).SkinName);

                    ((CONCharacter)humanSword).initChar(UserData._FootManData.lv, UserData._FootManData.enhanceLv);

                    //민병대 Minion에 추가
                    _footManEn[i] = humanSword;
                    // Moves the new footman to its slot position, keeping the z it was created
                    // with.
                    Vector2 _footManPos = GetFootManPos(i);
                    float _baseZ = _footManEn[i].transform.position.z;
                    _footManEn[i].transform.position = new Vector3(_footManPos.x, _footManPos.y, _baseZ);
                }
            }
        }
        //투사
        if (UserTownData.GetBarrackUnitCheck(ePrefabs.MinionHumanBomb))
        {
            // One bombman below level 2, otherwise two. The loop index becomes CreateMinion's idx,
            // so slot 0 takes the upper position.
            int num = UserData._BombManData.lv < 2 ? 1 : 2;
            
            for (int y = 0; y < num; ++y)
            {
                if (_bombmanEn[y] == null)
                {
                    _bombmanEn[y] = CreateMinion(ePrefabs.MinionHumanBomb, y);
                }
            }
        }
        //투석기
        if (UserTownData.GetBarrackUnitCheck(ePrefabs.MinionCatapult))
        {
            // Catapults use the same count rule: one below level 2, otherwise two.
            int num = UserData._CatapultData.lv < 2 ? 1 : 2;
            
            for (int y = 0; y < num; ++y)
            {
                if (_catapultEn[y] == null)
                {
                    _catapultEn[y] = CreateMinion(ePrefabs.MinionCatapult, y);
                    Debug.Log("투석기 생성" + y);
                }
            }
        }
    }
    /// <summary>
    /// 활잡이 최대 9명 첫 번째 라인이 제일 먼저 공격!
    /// </summary>
    private void loadBowMan()
    {
        // Lays bowmen out from an anchor at (_genPos1 + 7.4, 5.82). Each group of three moves the
        // column -0.65 in x, and the rows step -0.57 in y. For example, i = 4 lands at offset
        // (-0.65, -0.57).
        CONEntity bowman = null;

        //활잡이를 배치
        float xPos = Environments._genPos1 + 7.4f;
        float yPos = 5.82f;

        float xOffset = 0f;
        float yOffset = 0f;
        float thickness = 0.01f;
        // Reads _baseEn[0], so BaseSetting must have run before this.
        float oriZ = _baseEn[0]._myTransform.position.z;

        // The number of bowmen is the bow level capped at 9; level 0 creates none.
        int num = UserData._BowManData.lv;
        if(num > 9)
        {
            num = 9;
        }

        int equipNum = UserData._BowManData.lv % 9;
        if (equipNum == 0 || UserData._BowManData.lv >= 162)
        {
            equipNum = 9;
        }
        
        int skinLv = getBowmanSkinLevel(UserData._BowManData.lv);
        for (int i = 0; i < num; ++i)
        {
            if (i >= 0 && i < 3)
            {
                xOffset = 0f;
                yOffset = -0.57f * i;
            }
            else if (i >= 3 && i < 6)
            {
                xOffset = -0.65f;
                yOffset = -0.57f * (i - 3);
            }
            else if (i >= 6 && i < 9)
            {
                xOffset = -1.3f;
                yOffset = -0.57f * (i - 6);
            }

            bowman = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(ePrefabs.MinionHumanBow, eTeam.Team1);
            // Each bowman sits 0.01 lower in z than the one before it, starting 0.01 below the
            // base.
            bowman._myTransform.position = new Vector3(xPos + xOffset, yPos + yOffset, oriZ - (thickness * (i + 1)));

            _sb.Remove(0, _sb.Length);

            if (i < equipNum)
            {
                _sb.AppendFormat("Level{0}", skinLv);
            }
            else
            {
                _sb.AppendFormat("Level{0}", skinLv - 1);
            }

            ((CONCharacter)bowman).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[1]).SkinName);
            ((CONCharacter)bowman).initChar(UserData._BowManData.lv, UserData._BowManData.enhanceLv);
            // The new bowman is written into slot i whether or not that slot already held one.
            _bowmanEn[i] = bowman;
        }

        updateBowmanPowerUiInLobby();
    }

    public void createOneBowMan(int bowLv)
    {
        // Adds or updates the single bowman tied to bowLv. The slot number is bowLv % 9, with 0
        // treated as 9. For example, bowLv 4 gives slot 4, offset (-0.65, 0) and array index 3,
        // and bowLv 9 gives offset (-1.3, -1.14) and index 8.
        CONEntity bowman = null;
        
        //활잡이
        float xPos = Environments._genPos1 + 7.4f;
        float yPos = 5.82f;
        float xOffset = 0f;
        float yOffset = 0f;
        float thickness = 0.01f;
        float oriZ = _baseEn[0]._myTransform.position.z;
        
        int skinLv = getBowmanSkinLevel(bowLv);
        int equipNum = bowLv % 9;
        if (equipNum == 0)
        {
            equipNum = 9;
        }
       

        if (equipNum >= 1 && equipNum <= 3)
        {
            xOffset = 0f;
            yOffset = -0.57f * (equipNum - 1);
        }
        else if (equipNum >= 4 && equipNum <= 6)
        {
            xOffset = -0.65f;
            yOffset = -0.57f * (equipNum - 4);
        }
        else if (equipNum >= 7 && equipNum <= 9)
        {
            xOffset = -1.3f;
            yOffset = -0.57f * (equipNum - 7);
        }

        // Levels 1 to 9 (skin level 1) create a new bowman.
        if (skinLv == 1)
        {
            bowman = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(ePrefabs.MinionHumanBow, eTeam.Team1);
            bowman._myTransform.position = new Vector3(xPos + xOffset, yPos + yOffset, oriZ - (thickness * (equipNum + 1)));
            
            ((CONCharacter)bowman).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[1]).SkinName);
            ((CONCharacter)bowman).initChar(bowLv, UserData._BowManData.enhanceLv);
            _bowmanEn[equipNum - 1] = bowman;
        }
        // Higher levels re-skin and re-init the bowman already in that slot, so the slot must be
        // filled.
        if (skinLv > 1)
        {
            _sb.Remove(0, _sb.Length);
            _sb.AppendFormat("Level{0}", skinLv);
            ((CONCharacter)_bowmanEn[equipNum - 1]).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[1]).SkinName);
            ((CONCharacter)_bowmanEn[equipNum - 1]).initChar(bowLv, UserData._BowManData.enhanceLv);
        }

        updateBowmanPowerUiInLobby();
    }
    public void UpdateBowManSkin()
    {
        int skinLv = getBowmanSkinLevel(UserData._BowManData.lv);

        int equipNum = UserData._BowManData.lv % 9;
        if (equipNum == 0 || UserData._BowManData.lv >= 162)
        {
            equipNum = 9;
        }

        // Applies the bowman skin chosen in slot 1 of UserSkinData._eqDataList to every filled
        // bowman slot; null slots are skipped.
        for (int i = 0; i < _bowmanEn.Length; ++i)
        {
            _sb.Remove(0, _sb.Length);
            if (i < equipNum)
            {
                _sb.AppendFormat("Level{0}", skinLv);
            }
            else
            {
                _sb.AppendFormat("Level{0}", skinLv - 1);
            }

            if (_bowmanEn[i] == null)
            {
                continue;
            }

            ((CONCharacter)_bowmanEn[i]).changeSkin(DBLoader.GetSkinData(UserSkinData._eqDataList[1]).SkinName);
        }
    }

    private int getBowmanSkinLevel(int bowLv)
    {
        // The skin level is ceil(level / 9), held at 18 from level 162, where 162 / 9 is exactly
        // 18. For example, level 10 gives 2 and level 200 gives 18.
        double skinLv = Math.Ceiling(bowLv / 9.0);
        
        Debug.Log("============= skinLv : " + skinLv);
        if (bowLv >= 162)
        {
            skinLv = 18;
        }
        return (int)skinLv;
    }

    private int getCurBowmanNum()
    {
        // Counts filled slots anywhere in the array, not just the leading ones.
        int cnt = 0;
        for (int i = 0; i < _bowmanEn.Length; ++i)
        {
            if (_bowmanEn[i] != null)
            {
                cnt++;
            }
        }

        return cnt;
    }

    /// <summary>
    /// 활잡이 공격력 : 1은 제일 먼저 공격하는 활잡이
    /// </summary>
    private float getBowmanAttackPower(int idx)
    {
        return ((CONCharacter)_bowmanEn[idx])._myCharDt.getAttackDamage();
    }

    public float GetMinionAttackPower(ePrefabs minionType)
    {

        CONEntity[] targetMinion = null;

        // For bowmen, the loop reads slots 0 to num-1 and returns the damage of the last slot
        // read, or 0 when num is 0.
        if (minionType == ePrefabs.MinionHumanBow)
        {
            int num = getCurBowmanNum();
            if (UserData._BowManData.lv > 9)
            {
                num = 9;
            }
            float attackDamage = 0;
            for (int i = 0; i < num; ++i)
            {
                attackDamage = getBowmanAttackPower(i);
            }

            return attackDamage;
        }
        if (minionType == ePrefabs.MinionHumanSword)
        {
            targetMinion = _footManEn;
        }
        if (minionType == ePrefabs.MinionHumanBomb)
        {
            targetMinion = _bombmanEn;
        }
        if (minionType == ePrefabs.MinionCatapult)
        {
            targetMinion = _catapultEn;
        }

        // Prefab types with no minion array here return 0.
        if (targetMinion == null)
        {
            return 0f;
        }

        float attackDamage2 = 0;

        // Stops at the first empty slot and returns the damage of the last filled slot read before
        // it; an empty first slot gives 0.
        for (int i = 0; i < targetMinion.Length; ++i)
        {
            if (targetMinion[i] == null)
            {
                break;
            }
            attackDamage2 = ((CONCharacter)targetMinion[i])._myCharDt.getAttackDamage();
        }

        return attackDamage2;
    }

    /// <summary>
    /// 로비에서 활잡이 파워
    /// </summary>
    public void updateBowmanPowerUiInLobby()
    {
    }
    /// <summary>
    /// 병사의 위치
    /// </summary>
    private Vector2 GetFootManPos(int idx)
    {
        Vector2 tempVec;

        // Fixed positions for the five footman slots; any other index returns (0, 0).
        switch (idx)
        {
            case 0:
                tempVec.x = -0.57f;
                tempVec.y = 3.88f;
                break;
            case 1:
                tempVec.x = -0.96f;
                tempVec.y = 4.32f;
                break;
            case 2:
                tempVec.x = -0.96f;
                tempVec.y = 3.52f;
                break;
            case 3:
                tempVec.x = -1.71f;
                tempVec.y = 4.32f;
                break;
            case 4:
                tempVec.x = -1.71f;
                tempVec.y = 3.52f;
                break;
            default:
                tempVec.x = 0;
                tempVec.y = 0;
                break;
        }
        return tempVec;
    }

    /// <summary>
    /// Clears each footman's target, moves it to 5.5 units right of _baseEn[0] while keeping its y
    /// and z, then restarts its movement.
    /// </summary>
    private void setFootmanToBase()
    {
        for (int i = 0; i < _footManEn.Length; ++i)
        {
            if (_footManEn[i] != null)
            {
                ((CONCharacter)_footManEn[i]).clearTarget();
                _footManEn[i].setPosition(new Vector3(GameSceneClass._gMGGame._gStageManager._baseEn[0]._myTransform.position.x + 5.5f, _footManEn[i]._myTransform.position.y, _footManEn[i]._myTransform.position.z));
                ((CONMinionHumanSword)_footManEn[i]).StartMoveStatus();
            }
        }
    }
    /// <summary>
    /// 6개의 타워 생성
    /// </summary>
    private void createTower()
    {
        // Reads the six tower deck slots in order. Each non-None entry is created, inited at the
        // stored tower level and placed at that slot's fixed position with z = 11.
        CONEntity equipTower = null;
        float xPos = Environments._genPos1 + 10f;
        float oriZ = 11f;

        ePrefabs towerType;

        for (int i = 0; i < 6; ++i)
        {
            towerType = UserData._myTowerDeckList[i];

            // Slots whose deck entry is None leave their _equipTowerEn element as it was.
            if (towerType != ePrefabs.None)
            {
                equipTower = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(towerType, eTeam.Team1);
                ((CONCharacter)equipTower).initChar(UserData._myTowerData[towerType]._myLv, 0);
                switch ((eTowerSlot)i)
                {
                    //첫째주
                    case eTowerSlot.Top1:
                        equipTower._myTransform.position = new Vector3(-2.26f, 7.35f, oriZ);
                        break;
                    case eTowerSlot.Bottom1:
                        equipTower._myTransform.position = new Vector3(-2.24f, 0.73f, oriZ);
                        break;

                    //둘째주
                    case eTowerSlot.Top2:
                        equipTower._myTransform.position = new Vector3(3.28f, 7.35f, oriZ);
                        break;
                    case eTowerSlot.Bottom2:
                        equipTower._myTransform.position = new Vector3(3.36f, 0.73f, oriZ);
                        break;

                    //셋째주
                    case eTowerSlot.Top3:
                        equipTower._myTransform.position = new Vector3(8.79f, 7.35f, oriZ);
                        break;
                    case eTowerSlot.Bottom3:
                        equipTower._myTransform.position = new Vector3(8.79f, 0.73f, oriZ);
                        break;
                }

                _equipTowerEn[i] = equipTower;
            }
        }
    }

    private void createHeros()
    {
        // One hero per deck entry goes into slot i. A deck longer than the five slots would throw
        // IndexOutOfRangeException.
        int realCnt = UserData._myHeroDeckList.Count;
        Debug.LogWarning("==================== 출전 용병 수 : " + realCnt);
        for (int i = 0; i < realCnt; ++i)
        {
            _equipHeroEn[i] = GameSceneClass._gMGGame._gHeroManager.createHeroInLobby(UserData._myHeroDeckList[i], i);
        }
    }

    /// <summary>
    /// 로비에서 용병 추가
    /// </summary>
    public void addHero(ePrefabs eAddHero)
    {
        //출전한 용병 생성
        for (int i = 0; i < _equipHeroEn.Length; ++i)
        {
            // Uses the first empty slot; if all five slots are full, nothing is added.
            if (_equipHeroEn[i] == null)
            {
                _equipHeroEn[i] = GameSceneClass._gMGGame._gHeroManager.createHeroInLobby(eAddHero, i);
                break;
            }
        }
    }
    /// <summary>
    /// 로비에서 용병 삭제
    /// </summary>
    public void delHero(ePrefabs eDelHero)
    {
        for (int i = 0; i < _equipHeroEn.Length; ++i)
        {
            // Removes only the first slot whose kind matches; further matches stay.
            if (_equipHeroEn[i] != null && _equipHeroEn[i]._myKind.Equals(eDelHero))
            {
                _equipHeroEn[i].setActive(false);
                _equipHeroEn[i] = null;
                break;
            }
        }
    }

    /// <summary>
    /// 스테이지 클리어 보상
    /// </summary>
    private void waveClearReward(eTeam dTeam)
    {
        // Stage base amounts come from StageRewardMoney1 on a first clear and StageRewardMoney2
        // afterwards, as gold, jewel, stone and exp in that order. The later steps then adjust
        // them by outcome, apply item and building bonuses, and zero them in the forest.
        rewdDt = DBLoader.rewardDts[0];

        double _gold = 0;
        int _exp = 0; //특성 경험치
        int jewel = 0;
        // Starts from the item's victory stone bonus, which stays unless a stage or champ reward
        // replaces it; this happens on losses too.
        double _stone = UserItemData._itemBaseData._itemVictoryAddStone;

        if (UserStageData._selectStage != null)
        {
            if (!UserStageData._selectStage._clear)
            {
                _gold = DBLoader.GetStageData(UserStageData._selectStage._idx).StageRewardMoney1[0];
                jewel = (int)DBLoader.GetStageData(UserStageData._selectStage._idx).StageRewardMoney1[1];
                _stone = DBLoader.GetStageData(UserStageData._selectStage._idx).StageRewardMoney1[2];
                _exp = (int)DBLoader.GetStageData(UserStageData._selectStage._idx).StageRewardMoney1[3];
            }
            else
            {
                _gold = DBLoader.GetStageData(UserStageData._selectStage._idx).StageRewardMoney2[0];
                jewel = (int)DBLoader.GetStageData(UserStageData._selectStage._idx).StageRewardMoney2[1];
                _stone = DBLoader.GetStageData(UserStageData._selectStage._idx).StageRewardMoney2[2];
                _exp = (int)DBLoader.GetStageData(UserStageData._selectStage._idx).StageRewardMoney2[3];
            }
        }

        //패배했을 때
        if (dTeam == eTeam.Team1)
        {
            // On a loss, gold is multiplied by _per / 100, so a _per of 50 halves it.
            double _per = Global.GetPercentage(MGGameStatistics._instance.checkKillMonster(), GameSceneClass._gMGGame._gWaveManager.monMaxNumInWave, 2);
            _gold *= (_per / 100);
            GameSceneClass._gUiCurrency.UpdateWood(0, true, false);
            GameSceneClass._gUiCurrency.UpdateJewel(0, true, false);
        }
        else //승리할 때
        {
            // A champ win replaces all four amounts with the champ reward list and records the
            // champ index once.
            if (Global._bDuringChampMode)
            {
                _gold = UserData._selectChampData.RewardList[0];
                jewel = UserData._selectChampData.RewardList[1];
                _stone = UserData._selectChampData.RewardList[2];
                _exp = (int)UserData._selectChampData.RewardList[3];
                if (!UserStageData._champClearList.Contains(UserData._selectChampData.Index))
                {
                    UserStageData._champClearList.Add(UserData._selectChampData.Index);
                }
            }
            //스테이지일 때 황금충전기 추가 다이아 보상
            if (UserStageData._selectStage != null)
            {
                // Stage wins add the item's extra jewels and fold them into the running
                // _victoryRewardJewel.
                jewel += (int)UserItemData._itemBaseData._itemVictoryAddRes;
                _victoryRewardJewel += jewel;

                GameSceneClass._gUiCurrency.UpdateWood(_victoryRewardJewel, true, false);
                GameSceneClass._gUiCurrency.UpdateJewel(_victoryRewardJewel, true, false);
            }

            if (UserStageData._selectStage != null)
            {
                // Marking the stage cleared makes the next win pay StageRewardMoney2; the best
                // stage index only ever rises here.
                UserStageData._selectStage._clear = true;

                if (UserStageData._bestStageIdx < UserStageData._selectStage._idx)
                {
                    UserStageData._bestStageIdx = UserStageData._selectStage._idx;
                }

                UserStageData.SaveData();
            }
        }

        // Gold is scaled by 1 plus the gold-bonus percent and truncated to an int. For example,
        // 1000 gold with a bonus of 0.2 gives 1200. The next statement adds the lab building bonus
        // times its upgrade count to the stones.
        _gold = (int)((float)_gold * (1.0f + UserItemData._itemBaseData._itemVictoryAddGoldPercent));

        //연구소 추가 강화석
        _stone += DBLoader.GetBldgData("bldg_lab_01").UpgradeVal * UserTownData.GetReturnStonePlusUpgradeCnt();

        //무한의 숲 보상은 0
        if (UserStageData._selectStage == null && !Global._bDuringChampMode)
        {
            // In the forest, stone and gold are zeroed even after the bonuses above; jewels and
            // exp are kept.
            _stone = 0;
            _gold = 0;
        }

        _rewardGoldTemp += _gold;

        GameSceneClass._gUiCurrency.UpdateGold(_gold, true);
        GameSceneClass._gUiCurrency.UpdateEnhanceStone(_stone, true);
        // The stone count is truncated to an int when added to the UI counter.
        GameSceneClass._gGameUiRoot._stoneCnt += (int)_stone;

        //발견한 기술 조각 경험치
        _exp = (int)(_exp * (1.0f + ((DBLoader.GetTalentsData("TALENTS_17").IncreaseValue / 100f) * UserData.GetTalentsUpgrade("TALENTS_17"))));
        // _exp was scaled by 1 + IncreaseValue / 100 times the TALENTS_17 upgrade count and
        // truncated. For example, IncreaseValue 10 with 3 upgrades turns 100 exp into 130. The
        // result is granted and also added to _rewardExp.
        UserData.UpdateTalExp(_exp);
        UserData._rewardExp += _exp;
        Debug.Log("======== 클리어 보상 처리  특성 경험치 : " + _exp);
    }
}
