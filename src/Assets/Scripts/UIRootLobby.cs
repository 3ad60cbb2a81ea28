/*
 * Runs the lobby screen. Awake registers this object as GameSceneClass._gLobbyUiRoot, wires the
 * tab toggles and the _myButtons array to handlers, builds the hero and tower grids from UserData,
 * and then refreshes the castle prices. OnEnable places the main frame, and Start applies
 * tutorial, unlock and first-reward state, so Start always sees data that Awake has already built.
 * All tab toggles go through moveMainFrameUi, which uses beforeTabId and bMainFrameHide to decide
 * whether setAniMainFrmUi slides the frame in or out. Each button's index in _myButtons is mapped
 * to an eLobbyButtons value for dispatch in btnClickType. Gate level-ups spend gold, rebuild the
 * base entity's HP, unlock tower slots and persist through PlayerPrefEx.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Text;
using Assets.SimpleAndroidNotifications;
using Stores;

public class UIRootLobby : MonoBehaviour
{
    StringBuilder _sb;
    /// <summary>
    /// Awake moves the main frame to this x. OnEnable then adds MAINFRM_OPEN_POS, giving -150 +
    /// -495 = -645. The slide tweens in setAniMainFrmUi use their own targets (490 and -5), not
    /// these two values.
    /// </summary>
    readonly float MAINFRM_INIT_POS = -150;
    readonly float MAINFRM_OPEN_POS = -495;

    //===========================================
    //Lobby Ui Etc Data
    //===========================================
    public UILobbyMinionCell[] _minionCellList;
    public enum eLobbyBoard
    {
        CastleBoard,
        HeroBoard,
        TowerBoard,
        ShopBoard
    };
    /// <summary>
    /// The integer value of each member is used as an index into _myButtons, both through btnNames
    /// and through casts such as _myButtons[(int)eLobbyButtons.Return]. The values run from Battle
    /// = 0 to TowerRemove = 15. Inserting, removing or reordering members therefore changes which
    /// inspector button triggers which action, and it breaks the direct index lookups.
    /// </summary>
    public enum eLobbyButtons
    {
        Battle,
        /***************** Board 1. *****************/
        UpgradeGate,
        UpgradeBowman, //불필요해짐
        /***************** Board 2. *****************/
        /***************** Board 3. *****************/
        TowerPickClose,
        PickTop1,
        PickBottom1,
        PickTop2,
        PickBottom2,
        PickTop3,
        PickBottom3,
        PickGate,
        /***************** Board 4. *****************/

        /***************** Etc *****************/
        TowerBuild,
        TowerSort,
        Return,
        GateEnhance,
        TowerRemove,

    };

    /// <summary>
    /// Gets one entry for each hero button that createHeroInGrid instantiates. refreshHeroBtnText
    /// walks this list to refresh every button.
    /// </summary>
    public List<UIShowHeroBtn> _heroBtnList = new List<UIShowHeroBtn>();

    /// <summary>
    /// Must be ordered like eLobbyButtons. Element i is handled as (eLobbyButtons)i.
    /// </summary>
    public Button[] _myButtons;
    public UIBoard[] _lobbyBoards; //0:canstle, 1:hunter, 2:tower, 3:shop
    
    /// <summary>
    /// Parallel to _myButtons: element i holds (eLobbyButtons)i. An element past the last enum
    /// member casts to an unnamed value, and btnClickType's default case ignores it.
    /// </summary>
    eLobbyButtons[] btnNames;

    RectTransform _heroTrm;
    RectTransform _deckTrm;


    //===========================================
    //Value and Component
    //===========================================
    
    
    //Battle Board Ui
    Text btnBattleTitleText;
    Text btnBattleWaveText;

    //Upgrade Board Ui
    public Text _upgradeGateText;
    public Text _upgradeBowmanText;
    public Text _gateLevelText;
    public Text _bowmanLevelText;
    public Text _gateHpText;
    public Text _bowmanDamageText;
    /// <summary>
    /// Recomputed from upgrade table row 0 on each use as CostFirst + CostIncrease * (GateLevel -
    /// 1). For example, CostFirst 100, CostIncrease 20 and level 3 give 140.
    /// </summary>
    int _gateUpgradeGold;
    int _bowmanUpgradeGold;
    int _bombUpgradeGold;
    int _towerBuildJewel;

    //성 레벨 업 관련 UI
    //===========================================
    public Text _baseEnhanceLvText;//강화 Lv
    public Text _baseEnhanceNeedNumText;//강화 비용
    int needOldNum;//내가 가지고 있는 retrunStone
    int enhanceNeedNum;//강화가  때 필요한 retrunStone
    //===========================================

    public static eTempMenuState _tempMenuState;
    public enum eTempMenuState
    {
        None,
        FromStart,
        FromDeck
    }


    public GameObject popupCloseScreenObj;
    public GameObject subPopupShadowObj;

    public GameObject mainFrameObj;
    /// <summary>
    /// True means the frame has been tweened to its hidden x of 490. setAniMainFrmUi is the only
    /// place that changes it after startup.
    /// </summary>
    public bool bMainFrameHide = false;
    RectTransform mainFrmTrm;

    public GameObject tabBtnBaseObj;
    public GameObject tabBtnHeroObj;
    public GameObject tabBtnTowerObj;
    public GameObject tabBtnShopObj;
    public GameObject tabBtnItemObj;
    public GameObject _returnLockBtn;
    public GameObject _tabLockHeroObj;
    public GameObject _tabLockTowerObj;
    public GameObject _tabLockShopObj;
    public GameObject _tabLockItemObj;

    public Toggle tglBase;
    public Toggle tglHero;
    public Toggle tglTower;
    public Toggle tglShop;
    public Toggle tglItem;

    /// <summary>
    /// Holds the last tab id given to moveMainFrameUi: 1 base, 2 hero, 3 tower, 4 shop, 5 item.
    /// btnClickMaintabClose replays it, which toggles the frame for the tab last shown.
    /// </summary>
    int beforeTabId = 1;

    public GameObject subPopupObj;//영웅&건축&상세창 감싸는 부모 Obj


    public ToggleGroup heroTglGrpObj;
    Transform[] heroCards;
    Toggle[] tglHeros;
    public GameObject heroDetailPopupObj;
    public GameObject towerDetailPopupObj;
    public Image[] heroFaceImgObjs;

    public GameObject _gridTowerObj;
    public GameObject _gridHeroObj;
    [System.NonSerialized]
    public UIBtnConTowerView towerConViewObj;
    public UIBtnConHeroView heroConViewObj;

    public GameObject _towerEquipShadowObj;
    public GameObject _clickBtnGroup1;
    public GameObject _clickBtnGroup2;
    public Spine.Unity.SkeletonGraphic _pickTowerImg;

    [Header("Popup UI Elements")]
    public UIPopupTowerBuild _towerBuildPopupObj;
    public UIPopupHeroGet _heroGetPopupObj;
    public UIPopupAds _adsPopupObj;
    public UIPopupNotify _notifyPopupObj;
    public GameObject _firstRewardPopupObj;
    public GameObject _returnPopupObj;
    public GameObject _towerRemovePopupObj;
    public UIPopupShop _shopPopupObj;
    public UIPopupPurchased _purchasedPopupObj;
    public UIPopupNickEdit _nickEditPopupObj;

    public GameObject _waveTestObj;
    public InputField _testCntInput;

    public Vector3 _baseLocalPosition;

    public GameObject _goSaleIcon;
    public GameObject _goNewItemIcon;
    public GameObject _goNewTalIcon;//빌트 게스트 표시
    public GameObject _goTabTalNew;
    public GameObject _goNewTowerBuild1;
    public GameObject _goNewTowerBuild2;
    public GameObject _goReturnLock;//회귀 아이콘 워닝표시, 회귀 닫기버튼
    public GameObject _goReturnParicle;
    /// <summary>
    /// Incremented on each single gate upgrade and reset to 0 by OnCallBackEnd.
    /// </summary>
    int _castleBtnCnt = 0;
    //inifinite champ
    public Text _txtReturnWave;
    public Text saveDataText;
    //Lock Text
    public Text _txtLockTower;
    public Text _txtLockShop;
    public Text _txtLockItem;
    public Text _txtIfWave;
    public Text _txtIflock;
    public Text _txtChamplock;
    //Infinite champ Btn
    public GameObject _btnBoss;
    public GameObject _btnIf;
    public GameObject _btnIfLock;
    public GameObject _btnIfNew;
    public GameObject _btnChampLock;
    public GameObject _btnChampNew;
    //===========================================
    //Unity Life Cycle Method
    //===========================================
    private void Awake()
    {
        // Caps desktop builds at 60 fps. Other device types keep the platform default.
        if (SystemInfo.deviceType == DeviceType.Desktop)
            Application.targetFrameRate = 60;

        _sb = new StringBuilder();
        // Registers this instance first, because several handlers reach back through
        // GameSceneClass._gLobbyUiRoot.
        GameSceneClass._gLobbyUiRoot = this;

        if (popupCloseScreenObj != null)
        {
            // Clears any listeners assigned in the inspector before adding this one, so a tap on
            // the close screen runs btnClickMaintabClose exactly once.
            popupCloseScreenObj.GetComponent<Button>().onClick.RemoveAllListeners();
            popupCloseScreenObj.GetComponent<Button>().onClick.AddListener(() => { btnClickMaintabClose(); });
        }
        if (subPopupShadowObj != null)
        {
            subPopupShadowObj.GetComponent<Button>().onClick.RemoveAllListeners();
            subPopupShadowObj.GetComponent<Button>().onClick.AddListener(() => { btnClickSubPopupShadow(); });
        }


        if (mainFrameObj != null)
        {
            // Sets a starting position and state. OnEnable, which runs after Awake, overwrites the
            // position and bMainFrameHide.
            mainFrmTrm = mainFrameObj.transform.GetComponent<RectTransform>();
            mainFrmTrm.localPosition = new Vector3(MAINFRM_INIT_POS, 0,0);
            bMainFrameHide = true;
            beforeTabId = 1;
        }
        if (tabBtnBaseObj != null)
        {
            tglBase = tabBtnBaseObj.GetComponent<Toggle>();
            tglBase.onValueChanged.RemoveAllListeners();
            tglBase.onValueChanged.AddListener((bool value) => { tglBaseFunc(value); });
        }
        if (tabBtnHeroObj != null)
        {
            tglHero = tabBtnHeroObj.GetComponent<Toggle>();
            tglHero.onValueChanged.RemoveAllListeners();
            // onValueChanged fires on both on and off, so switching into or out of the hero or
            // tower tab closes subPopupObj before the tab handler runs.
            tglHero.onValueChanged.AddListener((bool value) => {
                subPopupObj.SetActive(false);
                tglHeroFunc(value);
            });
        }
        if (tabBtnTowerObj != null)
        {
            tglTower = tabBtnTowerObj.GetComponent<Toggle>();
            tglTower.onValueChanged.RemoveAllListeners();
            tglTower.onValueChanged.AddListener((bool value) => {
                subPopupObj.SetActive(false);
                tglTowerFunc(value);
            });
        }
        if (tabBtnShopObj != null)
        {
            tglShop = tabBtnShopObj.GetComponent<Toggle>();
            tglShop.onValueChanged.RemoveAllListeners();
            tglShop.onValueChanged.AddListener((bool value) => { tglShopFunc(value); });
        }
        if (tabBtnItemObj != null)
        {
            tglItem = tabBtnItemObj.GetComponent<Toggle>();
            tglItem.onValueChanged.RemoveAllListeners();
            tglItem.onValueChanged.AddListener((bool value) => { tglItemFunc(value); });
        }

        if (_myButtons != null)
        {
            foreach (Button button in _myButtons)
            {
                if (button != null)
                {
                    // Captures the button's own GameObject for each loop pass. btnClick later
                    // finds that object's index to resolve its action.
                    GameObject btnObj = button.gameObject;

                    button.GetComponent<Button>().onClick.RemoveAllListeners();
                    button.GetComponent<Button>().onClick.AddListener(() => { btnClick(btnObj); });
                }
            }

            // Builds the index-to-action table used by btnClick. It is sized to the inspector
            // array, not to the enum.
            btnNames = new eLobbyButtons[_myButtons.Length];
            for (int i = 0; i < btnNames.Length; i++)
            {
                btnNames[i] = (eLobbyButtons)i;
            }
        }
        
        if (_gridTowerObj != null)
        {
            towerConViewObj = _gridTowerObj.GetComponent<UIBtnConTowerView>();
        }
        if (_gridHeroObj != null)
        {
            heroConViewObj = _gridHeroObj.GetComponent<UIBtnConHeroView>();
        }
        // Shows the wave at which Return unlocks, taken from the first extraValDts row.
        _txtReturnWave.text = "WAVE" + DBLoader.extraValDts[0].ReturnWave;

        // Order matters here. Slot buttons and price texts depend only on _GateLevel and saved
        // data. InitLobbyData then builds the grids and may grant heroes.
        checkTowerSlots();
        refreshUpgradePrice();
        InitLobbyData();
        ShopSaleActive();
    }

    private void InitLobbyData()
    {
        Debug.Log("========== Init Set Lobby UI ");
        //보유 영웅 제작.
        createHeroInGrid(ePrefabs.Paladin);
        createHeroInGrid(ePrefabs.Hunter);
        createHeroInGrid(ePrefabs.Warrior);
        createHeroInGrid(ePrefabs.Monk);
        createHeroInGrid(ePrefabs.Archer);
        createHeroInGrid(ePrefabs.FrostMage);
        // Once the wave index reaches 1, Paladin is granted for free. It is added to the deck, the
        // deck is saved, and its face is shown in the next free slot.
        if (UserData._myWaveData.idx >= 1 && UserData._myHeroData[ePrefabs.Paladin]._bOwned == false)
        {
            UserData._myHeroData[ePrefabs.Paladin]._bOwned = true;
            UserData._myHeroDeckList.Add(ePrefabs.Paladin);
            PlayerPrefEx.setList("_myHeroDeckList", UserData._myHeroDeckList);
            SetHeroFaceCut(ePrefabs.Paladin.ToString(), true);
        }
        // For each stage with a reward hero that is cleared but not yet rewarded, the stage is
        // marked rewarded and saved first. The loop breaks only when a hero is newly obtained, so
        // at most one hero popup appears per call. Stages after that point stay unrewarded until
        // the next call.
        for (int i = 0; i < UserStageData._stageDataList.Count; i++)
        {
            if (DBLoader.GetStageData(UserStageData._stageDataList[i]._idx).StageRewardHero.Length != 0)
            {
                if (UserStageData._stageDataList[i]._clear && !UserStageData._stageDataList[i]._rewarded)
                {
                    UserStageData._stageDataList[i]._rewarded = true;
                    UserStageData.SaveData();
                    // StageRewardHero must match an ePrefabs member name exactly, or Enum.Parse
                    // throws.
                    ePrefabs ePrf = (ePrefabs)System.Enum.Parse(typeof(ePrefabs), DBLoader.GetStageData(UserStageData._stageDataList[i]._idx).StageRewardHero);
                    if (UserData._myHeroData[ePrf]._bOwned == false)
                    {
                        notifyHeroGetPopup(ePrf);
                        // The reward hero joins the deck only while the deck has fewer than 5
                        // entries. Otherwise it is owned but not placed in the deck.
                        if (UserData._myHeroDeckList.Count < 5)
                        {
                            UserData._myHeroDeckList.Add(ePrf);
                            PlayerPrefEx.setList("_myHeroDeckList", UserData._myHeroDeckList);
                            SetHeroFaceCut(ePrf.ToString(), true);
                        }
                        break;
                    }
                }
            }
        }

        // InitHerosUiData reloads the deck from PlayerPrefs. The additions above are saved with
        // setList before this call, so they survive the reload.
        InitHerosUiData();
        //보유 타워 제작.
        for (int i = (int)ePrefabs.Castle + 1; i < (int)ePrefabs.towerMax; i++)
        {
            ePrefabs eTowerKind = (ePrefabs)i;
            if (UserData._myTowerData.ContainsKey(eTowerKind))
            {
                if (UserData._myTowerData[eTowerKind]._bOwned == true)
                {
                    createTowerInGrid(eTowerKind);
                }
            }
        }

        // Resets the loading-screen type and restores normal play speed (1x) when entering the
        // lobby.
        UIRootLoading._gLoadingType = 0;
        PlaySpeedChanger.Set(1f);

        MGSound.instance.playBgm("BGM_Lobby");
        
        NewItemCheck();
    }

    public void NewItemCheck()
    {
        // The new-item badge shows when any of the gem, item or box flags equals 1.
        _goNewItemIcon.SetActive(UserItemData._newGem == 1 || UserItemData._newItem == 1 ||UserItemData._newBox == 1);
    }

    public void InitHerosUiData()
    {
        //UiData 초기화
        UserData._myHeroDeckList.Clear();
        // The in-memory deck is cleared and then reassigned from the saved "_myHeroDeckList"
        // entry. After this call the saved list is what the lobby shows.
        UserData._myHeroDeckList = PlayerPrefEx.getList<ePrefabs>("_myHeroDeckList");

        int i = (int)ePrefabs.heroStart + 1;
        // For every hero kind between heroStart and heroMax that exists in _myHeroData, builds a
        // pair of face sprites: index 0 uses the kind's name and index 1 uses the name plus "Off".
        for (i = (int)ePrefabs.heroStart + 1; i < (int)ePrefabs.heroMax; i++)
        {
            ePrefabs eHeroKind = (ePrefabs)i;

            if (UserData._myHeroData.ContainsKey(eHeroKind) == false)
                continue;

            HeroUIData _HUD = new HeroUIData();
            _HUD._faceSpr = new Sprite[2];
            _HUD._faceSpr[0] = Global._sprDic["" + eHeroKind.ToString()];
            _HUD._faceSpr[1] = Global._sprDic["" + eHeroKind.ToString() + "Off"];
            HeroUIData _checkData;
            // Adds the UI data only when the kind has no entry yet, so existing HeroUIData objects
            // are kept.
            if (UserData._myHeroUiData.TryGetValue(eHeroKind, out _checkData) == false && _checkData == null)
            {
                UserData._myHeroUiData.Add(eHeroKind, _HUD);
            }
        }

        //초기화
        for (i = 0; i < heroFaceImgObjs.Length; i++)
        {
            heroFaceImgObjs[i].gameObject.SetActive(false);
        }
        string name = string.Empty;
        for (i = 0; i < UserData._myHeroDeckList.Count; i++)
        {
            print("" + ": test" + i);
            name = "FaceCut_" + UserData._myHeroDeckList[i].ToString();
            heroFaceImgObjs[i].sprite = Global._sprDic[name];
            // The slot's GameObject is named after its sprite key. SetHeroFaceCut finds the slot
            // to hide by this name.
            heroFaceImgObjs[i].gameObject.name = name;
            heroFaceImgObjs[i].gameObject.SetActive(true);

        }
    }


    /// <summary>
    /// With bOnOff true, fills the first inactive slot; if every slot is active, nothing changes.
    /// With false, hides the first slot whose name matches. For example, with slots 0 and 1 active,
    /// SetHeroFaceCut("Hunter", true) fills slot 2 as "FaceCut_Hunter". Hiding a middle slot leaves
    /// a gap that the next add refills, so the slot order can differ from the deck order.
    /// </summary>
    public void SetHeroFaceCut(string eHeroName, bool bOnOff)
    {
        string imgName = "FaceCut_" + eHeroName;

        int i = 0;
        if (bOnOff)
        {
            for (i = 0; i < heroFaceImgObjs.Length; i++)
            {
                if (heroFaceImgObjs[i].gameObject.activeSelf == false)
                {
                    heroFaceImgObjs[i].sprite = Global._sprDic[imgName];
                    heroFaceImgObjs[i].gameObject.name = imgName;
                    heroFaceImgObjs[i].gameObject.SetActive(true);
                    break;
                }
            }
        }
        else
        {
            for (i = 0; i < heroFaceImgObjs.Length; i++)
            {
                if (imgName.Equals(heroFaceImgObjs[i].gameObject.name))
                {
                    heroFaceImgObjs[i].gameObject.SetActive(false);
                    break;
                }
            }

        }
    }

    private void ShopSaleActive()
    {
        // Only hides the sale icon when ShopActive is 0. It never turns the icon on.
        if (DBLoader.extraValDts[0].ShopActive == 0)
        {
            _goSaleIcon.SetActive(false);
        }
    }

    private void Start()
    {
        // The wave test panel appears only when the first gameVersionDts row has BuildType "TEST".
        if (DBLoader.gameVersionDts[0].BuildType.Equals("TEST")) _waveTestObj.SetActive(true);

        // Start runs after Awake and OnEnable, so gold, levels and grids are already set up when
        // the unlock and tutorial checks below run.
        CheckMinon();
        checkTabOpen();
        GameSceneClass._gTopBarUiRoot._topSubOption.SetActive(true);
        
        NewTowerCheck();

        checkTutorial(-1);

        //Infinite Material
        _txtIfWave.text = "WAVE " + UserStageData._ifIdx;

        // After the first Return, the infinite and champion buttons are unlocked regardless of
        // stage clears. Each "new" badge is turned on while its seen flag is still 0.
        if (UserData._FirstReturn > 0)
        {
            _btnIfLock.SetActive(false);
            _btnChampLock.SetActive(false);
            if (UserStageData._champNewIcon == 0)
            {
                _btnChampNew.SetActive(true);
            }
            if (UserStageData._newIcon == 0)
            {
                _btnIfNew.SetActive(true);
            }
        }
        else
        {
            // Before the first Return, the locks follow whether _stageDataList entries 49 and 21
            // are cleared, so that list must hold at least 50 entries. Each "new" badge is set on
            // or off explicitly here, and it shows only for an unlocked button whose seen flag is
            // 0.
            _btnChampLock.SetActive(!UserStageData._stageDataList[49]._clear);
            _btnIfLock.SetActive(!UserStageData._stageDataList[21]._clear);

            if (UserStageData._newIcon == 0 && !_btnIfLock.activeSelf)
            {
                _btnIfNew.SetActive(true);
            }
            else
            {
                _btnIfNew.SetActive(false);
            }

            if (UserStageData._champNewIcon == 0 && !_btnChampLock.activeSelf)
            {
                _btnChampNew.SetActive(true);
            }
            else
            {
                _btnChampNew.SetActive(false);
            }
        }
        // The lock labels use the stage's Korean index name when the system language is "KOR", and
        // the English name otherwise.
        if (Util.GetSystemLanguage() == "KOR")
        {
            _txtIflock.text = string.Format(Global.getText("UI_Stage_09"), DBLoader.GetStageData(22).StageIndexKOR);
            _txtChamplock.text = string.Format(Global.getText("UI_Stage_09"), DBLoader.GetStageData(50).StageIndexKOR);
        }
        else
        {
            _txtIflock.text = string.Format(Global.getText("UI_Stage_09"), DBLoader.GetStageData(22).StageIndexENG);
            _txtChamplock.text = string.Format(Global.getText("UI_Stage_09"), DBLoader.GetStageData(50).StageIndexENG);
        }
        print("왜 안돼!!!!!!");
        // Both talent badges show whenever unspent talent points are nonzero.
        if (UserData._talPoint != 0)
        {
            _goNewTalIcon.SetActive(true);
            _goTabTalNew.SetActive(true);
        }
        else
        {
            _goNewTalIcon.SetActive(false);
            _goTabTalNew.SetActive(false);
        }

        // Setting alpha to 0 makes the battle UI's black panel fully transparent, so it does not
        // cover the lobby.
        if (GameSceneClass._gUiRoot != null)
            GameSceneClass._gUiRoot._blackPannel.color = new Color(0f,0f,0f,0f);

        // On the very first lobby visit, the first map tutorial starts and the map tutorial step
        // is saved as 1. The one-time first reward grants gold, wood and jewel from
        // FirstRewards[0..2], guarded by the persisted _FirstReward flag. refreshUpgradePrice then
        // recolors the costs for the new gold amount.
        if (UserStageData._mapTutorial == 0)
        {
            createMapTutorial(eMapTutorial.First);
            UserStageData._mapTutorial = 1;
            UserStageData.SaveData();
            if (UserData._FirstReward == 0)
            {
                GameSceneClass._gUiCurrency.UpdateGold(DBLoader.rewardDts[0].FirstRewards[0]);
                GameSceneClass._gUiCurrency.UpdateWood(DBLoader.rewardDts[0].FirstRewards[1]);
                GameSceneClass._gUiCurrency.UpdateJewel(DBLoader.rewardDts[0].FirstRewards[2]);
                UserData._FirstReward = 1;
                PlayerPrefEx.setInt("_FirstReward", UserData._FirstReward);
            }
            refreshUpgradePrice();
        }
    }

    public void NewTowerCheck()
    {
        // Switches the icons off first, so they stay off when the build-tower UI does not exist.
        NewTowerIconActive(false);
        if (GameSceneClass._gUIBuildTower != null)
        {
            if (GameSceneClass._gUIBuildTower.NewTowerCheck())
            {
                NewTowerIconActive(true);
            }
            else
            {
                NewTowerIconActive(false);
            }
        }
    }

    public void NewTowerIconActive(bool active)
    {
        _goNewTowerBuild1.SetActive(active);
        _goNewTowerBuild2.SetActive(active);
    }

    private void OnEnable()
    {
        // Runs on every enable, including right after Awake, so this position (-645) and
        // bMainFrameHide = false replace Awake's values.
        Global._nowGameMode = eNowGameMode.GateLobby;
        bMainFrameHide = false;
        mainFrmTrm.localPosition = new Vector3(MAINFRM_INIT_POS + MAINFRM_OPEN_POS, 0, 0);
        popupCloseScreenObj.SetActive(true);

        // Once the wave index reaches ReturnWave, the lock visuals are removed and the Return
        // button becomes interactable. Nothing in this method locks them again.
        if (UserData._myWaveData.idx >= DBLoader.extraValDts[0].ReturnWave)
        {
            _goReturnLock.SetActive(false);
            _returnLockBtn.SetActive(false);
            _goReturnParicle.SetActive(true);
            
            _myButtons[(int)eLobbyButtons.Return].interactable = true;
        }

        // Shows the ads popup on every even, nonzero play count (2, 4, 6 and so on).
        if (UserData._myAutoBalData.playCount > 0 && UserData._myAutoBalData.playCount%2 == 0)
        {
            print("========================== UserData._myAutoBalData.playCount : " + UserData._myAutoBalData.playCount);
            _adsPopupObj.gameObject.SetActive(true);
        }

        // Subscribing here and unsubscribing in OnDisable keeps one handler for each enabled
        // period, so a reward is not credited twice.
        NiobiumStudios.TimedRewards.onClaimPrize += OnClaimPrizeTimedRewards;
        Util.CallStopAllCoroutine(this);
    }

    private void OnDisable()
    {
        NiobiumStudios.TimedRewards.onClaimPrize -= OnClaimPrizeTimedRewards;
    }

    /// <summary>
    /// Each tab handler acts only when its toggle turns on, passing its fixed tab id to
    /// moveMainFrameUi.
    /// </summary>
    public void tglBaseFunc(bool value)
    {
        if (value)
        {
            moveMainFrameUi(1);
        }
    }

    public void tglHeroFunc(bool value)
    {
        if (value)
        {
            moveMainFrameUi(2);
            
        }
    }

    public void tglTowerFunc(bool value)
    {
        if (value)
        {
            moveMainFrameUi(3);
        }
    }

    public void tglShopFunc(bool value)
    {
        if (value)
        {
            moveMainFrameUi(4);
        }
    }

    public void tglItemFunc(bool value)
    {
        // The item badge clears on any change of the item toggle, on or off.
        _goNewItemIcon.SetActive(false);
        if (value)
        {
            moveMainFrameUi(5);
        }
    }

    public void heroTabTglOn()
    {
        tglHero.isOn = true;
    }

    public void towerTabTglOn()
    {
        // Inverting isOn fires tglTower's onValueChanged. That closes subPopupObj and, when the
        // toggle turns on, runs tglTowerFunc.
        if (tglTower.isOn)
        {
            tglTower.isOn = false;
        }
        else
        {
            tglTower.isOn = true;
        }
    }

    /// <summary>
    /// Example: with the frame shown on tab 2, tapping tab 3 only records 3 and leaves the frame in
    /// place. Tapping tab 3 again matches the id and slides the frame out. With the frame hidden,
    /// any tab slides it back in.
    /// </summary>
    private void moveMainFrameUi(int tabId)
    {
        MGSound._instance.playEff("fx_click_02", 1f, false);
        //열린 상태에서 다른 탭을 터치했으면 탭 번호만 바꿈
        //같은 탭을 터치했으면 Boolean 체크 후 올리거나 내림
        if (beforeTabId != tabId && bMainFrameHide == false)
        {
            beforeTabId = tabId;
            return;
        }

        beforeTabId = tabId;
        if (bMainFrameHide)
        {
            setAniMainFrmUi(false);
            popupCloseScreenObj.SetActive(true);
            GameSceneClass._gTopBarUiRoot.OffMoreBtn();
        }
        else
        {
            setAniMainFrmUi(true);
            popupCloseScreenObj.SetActive(false);
            GameSceneClass._gTopBarUiRoot.OffMoreBtn();
        }
    }

    public void setAniMainFrmUi(bool bInOut)
    {
        // Refreshes the active board's text colors before every slide.
        RefreshBoardTextColor();
        // true slides to x 490 over 0.1 s and counts as hidden; false slides to x -5 and counts as
        // shown. The flag flips immediately, before the tween ends.
        if (bInOut)
        {
            subPopupObj.SetActive(false);
            popupCloseScreenObj.SetActive(false);
            mainFrmTrm.DOLocalMoveX(490f, 0.1f).SetEase(Ease.OutFlash);
        }
        else
        {
            subPopupObj.SetActive(false);
            popupCloseScreenObj.SetActive(true);
            mainFrmTrm.DOLocalMoveX(-5, 0.1f).SetEase(Ease.InFlash);
        }
        bMainFrameHide = bInOut;
    }


    //===========================================
    //Button Method
    //===========================================
    public void btnClickType(eLobbyButtons btnType)
    {
        switch (btnType)
        {
            case eLobbyButtons.Battle:
                // Creates the map UI the first time and only reactivates it afterwards. The first
                // SetParent passes false so the map takes local layout under the UI root. The
                // reparent under the lobby keeps its world position, and the sibling index right
                // after mainFrameObj makes it draw above the frame.
                if (GameSceneClass._gUIMap == null)
                {
                    GameObject go = Instantiate(Global._prefabDic[ePrefabs.UIMap]);
                    go.transform.SetParent(MGScene.instance._uiRootTransform, false);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = new Vector3(1f, 1f, 1f);
                    go.transform.SetParent(GameSceneClass._gLobbyUiRoot.transform);
                    go.transform.SetSiblingIndex(mainFrameObj.transform.GetSiblingIndex() + 1);
                }
                else
                {
                    GameSceneClass._gUIMap.gameObject.SetActive(true);
                }

                MGSound._instance.playEff("fx_click_02", 1f, false);
                break;
            case eLobbyButtons.Return:
                _returnPopupObj.SetActive(true);
                break;
            case eLobbyButtons.UpgradeGate:
                // Util.GetStageLimitIdx(true) is the level ceiling. At or above it the click does
                // nothing.
                if (UserData._GateLevel >= Util.GetStageLimitIdx(true))
                    return;
                _gateUpgradeGold = (DBLoader.upgradeDts[0].CostFirst + (DBLoader.upgradeDts[0].CostIncrease * (UserData._GateLevel - 1)));
                // When gold is short, the click is ignored without a sound or a message.
                if (UserData._myRealGold >= _gateUpgradeGold)
                {
                    _castleBtnCnt++;
                    GameSceneClass._gUiCurrency.UpdateGold(-_gateUpgradeGold);
                    UserData._GateLevel++;
                    // The bulk level-up button is offered only while below the cap, and it is
                    // closed as soon as the cap is reached.
                    if (UserData._GateLevel < Util.GetStageLimitIdx(true))
                    {
                        ShowCastleLvUp();
                    }
                    if (UserData._GateLevel >= Util.GetStageLimitIdx(true))
                    {
                        GameSceneClass._gLevelUpBtn.OnClose();
                    }
                    // The base art index stops at 45, so level 50 shows "Base_45". _sb is cleared
                    // first because it is reused.
                    int num = UserData._GateLevel;
                    if (num >= 45)
                        num = 45;

                    _sb.Remove(0, _sb.Length);
                    _sb.AppendFormat("Base_{0}", num);
                    GameSceneClass._gMGGame._gStageManager.getBaseDecoEntity().changeAnimationWithBase(_sb.ToString());

                    // _baseEn[0] must be a CONBoss, or the cast throws. The base is rebuilt for
                    // the new level and enhancement HP is re-applied. Current HP is then reset to
                    // the full value, which also becomes _castleMaxHp.
                    CONCharacter _baseCon = (CONBoss)GameSceneClass._gMGGame._gStageManager._baseEn[0];
                    _baseCon.initChar(UserData._GateLevel);


                    _baseCon._myCharDt.initEnhanceHp(UserData._myGateData.enhanceLv);

                    _baseCon._myCurHP = _baseCon._myCharDt.getHP();
                    GamePlayData._castleMaxHp = _baseCon._myCurHP;
                    _gateHpText.text = Util.GetNumberByKMBT(GamePlayData._castleMaxHp);

                    // A new level can unlock tower slots and change every cost label. The level is
                    // persisted last.
                    checkTowerSlots();
                    refreshUpgradePrice();
                    PlayerPrefEx.setInt("_GateLevel", UserData._GateLevel);

                    MGSound.instance.playEff("effect_etc_coin", 1, false);
                }
                break;
            case eLobbyButtons.GateEnhance:
                {
                    // The enhancement cap is Util.GetStageLimitIdx(false).
                    if (UserData._myGateData.enhanceLv >= Util.GetStageLimitIdx(false))
                        return;
                    double baseCnt = DBLoader.GetNeedStoneData(UserData._myGateData.enhanceLv).NeedStoneCnt;
                    // Stone cost is the base count for the current enhancement level, times 1 +
                    // (lab_05 upgrade count * UpgradeVal), rounded up. For example, base 15, count
                    // 1 and UpgradeVal 0.5 give ceil(22.5) = 23. refreshUpdateCastle uses the same
                    // formula, so the two must change together.
                    double changeCnt = System.Math.Ceiling(baseCnt * (1 + (UserTownData.GetUpgradeCnt(eBldgID.bldg_lab_05) * DBLoader.GetBldgData(eBldgID.bldg_lab_05).UpgradeVal)));

                    if (UserData._myRealEnhanceStone >= changeCnt)
                    {
                        UserData._myGateData.enhanceLv++;

                        GameSceneClass._gUiCurrency.UpdateEnhanceStone(-changeCnt);
                        UserData._myGateData.enhanceNeedNum = enhanceNeedNum;


                        // Unlike a gate upgrade, initChar is not called here. Only the enhancement
                        // HP is recomputed on top of the current level.
                        CONCharacter _baseCon = (CONCharacter)GameSceneClass._gMGGame._gStageManager._baseEn[0];
                        _baseCon._myCharDt.initEnhanceHp(UserData._myGateData.enhanceLv);
                        _baseCon._myCurHP = _baseCon._myCharDt.getHP();
                        GamePlayData._castleMaxHp = _baseCon._myCurHP;
                        _gateHpText.text = Util.GetNumberByKMBT(GamePlayData._castleMaxHp);

                        refreshUpgradePrice();

                        // Persists the whole gate data object, including the new enhancement
                        // level.
                        PlayerPrefEx.setClass("_myGateData", UserData._myGateData);

                        MGSound._instance.playEff("gt_sfx_main_levelup", 1f, false);

                    }
                }
                break;
            case eLobbyButtons.UpgradeBowman:
                break;
            case eLobbyButtons.TowerBuild:
                // Opens the build view and closes both detail popups and their parent, so none
                // stays over the build view.
                GameSceneClass._gUIBuildTower.Init();
                GameSceneClass._gLobbyUiRoot.heroDetailPopupObj.SetActive(false);
                GameSceneClass._gLobbyUiRoot.towerDetailPopupObj.SetActive(false);
                subPopupObj.SetActive(false);
                break;
            case eLobbyButtons.TowerSort:
                towerConViewObj.sortTowerListByEquip();
                // Sort mode cycles 0, 1, 2, then back to 0.
                towerConViewObj._sortMode++;
                if (towerConViewObj._sortMode > 2)
                    towerConViewObj._sortMode = 0;
                MGSound._instance.playEff("fx_click_02", 1f, false);
                break;
            case eLobbyButtons.TowerRemove:
                _towerRemovePopupObj.SetActive(true);
                MGSound._instance.playEff("fx_click_02", 1f, false);
                break;
            case eLobbyButtons.TowerPickClose:
                backToTheMainTab();
                break;
            // PickTop1 through PickBottom3 map to slots 0 to 5, in the eTowerSlot order that
            // equipTower uses.
            case eLobbyButtons.PickTop1:
                equipTower(0);
                break;
            case eLobbyButtons.PickBottom1:
                equipTower(1);
                break;
            case eLobbyButtons.PickTop2:
                equipTower(2);
                break;
            case eLobbyButtons.PickBottom2:
                equipTower(3);
                break;
            case eLobbyButtons.PickTop3:
                equipTower(4);
                break;
            case eLobbyButtons.PickBottom3:
                equipTower(5);
                break;
            case eLobbyButtons.PickGate:
                // When the base toggle is already on, setting isOn again fires no event. The
                // direct call then makes sure a hidden frame still slides in. When the toggle was
                // off, its listener has already shown the frame, and bMainFrameHide is false.
                tglBase.isOn = true;
                if (GameSceneClass._gLobbyUiRoot.bMainFrameHide)
                    GameSceneClass._gLobbyUiRoot.tglBaseFunc(true);
                break;
            default:
                break;
        }
    }

    void btnClick(GameObject inGo)
    {
        // Finds the clicked object's index by a linear search and dispatches the matching enum
        // value.
        for (int i = 0; i < _myButtons.Length; i++)
        {
            if (inGo == _myButtons[i].gameObject)
            {
                btnClickType(btnNames[i]);
            }
        }
    }

    //===========================================
    //Grid Method
    //===========================================
    void createHeroInGrid(ePrefabs eHeroKind)
    {
        // Priest and kinds missing from _myHeroData are skipped. A child already named after the
        // kind also blocks creation, so repeated calls do not duplicate buttons.
        if (UserData._myHeroData.ContainsKey(eHeroKind) == false || eHeroKind.Equals(ePrefabs.Priest)) return;
        if (_gridHeroObj.transform.Find(eHeroKind.ToString()) == null)
        {
            int temLv = UserData._myHeroData[eHeroKind]._myLv;
            int baseCost = DBLoader.upgradeDts[5].CostFirst;
            int plusIncrease = DBLoader.upgradeDts[5].CostIncrease;
            // Hero level-up cost comes from upgrade table row 5 as CostFirst + (level - 1) *
            // CostIncrease. A level 1 hero costs CostFirst. It is stored before the button
            // initializes.
            UserData._myHeroData[eHeroKind]._levelUpCost = baseCost + (temLv - 1) * plusIncrease;

            GameObject go = Instantiate(Global._prefabDic[ePrefabs.NewHeroUx]);
            go.name = eHeroKind.ToString();
            go.transform.SetParent(_gridHeroObj.transform, false);
            go.GetComponent<UIShowHeroBtn>().InitHeroData(eHeroKind);
            _heroBtnList.Add(go.GetComponent<UIShowHeroBtn>());
        }
    }

    void createTowerInGrid(ePrefabs eTowerKind)
    {
        // Unlike heroes, there is no duplicate check here. The cost uses upgrade table row 6 with
        // the same CostFirst + (level - 1) * CostIncrease formula.
        int temLv = UserData._myTowerData[eTowerKind]._myLv;
        int baseCost = DBLoader.upgradeDts[6].CostFirst;
        int plusIncrease = DBLoader.upgradeDts[6].CostIncrease;
        UserData._myTowerData[eTowerKind]._upgradeCost = baseCost + (temLv - 1) * plusIncrease;

        GameObject go = Instantiate(Global._prefabDic[ePrefabs.NewTowerUx]);
        go.name = eTowerKind.ToString();
        go.transform.SetParent(_gridTowerObj.transform, false);
        go.GetComponent<UIShowTowerBtn>().InitTowerData(eTowerKind);
    }

    public void buildTower(ePrefabs tower)
    {
        // Marks the tower owned with one obtained, adds its grid button, refreshes the view, then
        // persists the tower data.
        UserData._myTowerData[tower]._bOwned = true;
        UserData._myTowerData[tower]._obtainNum = 1;
        createTowerInGrid(tower);
        towerConViewObj.initTowerView();
        towerConViewObj.updateTowerGrid();
        PlayerPrefEx.setDic("_myTowerData", UserData._myTowerData);
    }

    void equipTower(int slotNum)
    {
        // Outside pick mode, the shadow is inactive: the slot tap opens the tower tab, shows the
        // frame and returns. Pick mode begins in btnClickBackShadowWindow.
        if (!_towerEquipShadowObj.activeSelf)
        {
            tglTower.isOn = true;
            if (bMainFrameHide)
            {
                setAniMainFrmUi(false);
                popupCloseScreenObj.SetActive(true);
            }
            return;
        }

        // An occupied slot is emptied first: the old tower's deck number resets to 0 and its
        // entity gets setActive(false).
        if (!UserData._myTowerDeckList[slotNum].Equals(ePrefabs.None))
        {
            ePrefabs oldTower = UserData._myTowerDeckList[slotNum];
            UserData._myTowerData[oldTower]._myDeckNum = 0;
            towerConViewObj.refreshDeckCheckUi();
            UserData._myTowerDeckList[slotNum] = ePrefabs.None;
            GameSceneClass._gMGGame._gStageManager._equipTowerEn[slotNum].setActive(false);
        }

        // Spawns the picked tower for Team1 and initializes it with its level, enhancement and
        // both reinforcement levels.
        CONEntity _inTowerCon = GameSceneClass._gMGGame._gTeamManager.createTeamCharacter(UICursorData._pickTowerName, eTeam.Team1);

        TowerData td = UserData._myTowerData[UICursorData._pickTowerName];
        ((CONCharacter)_inTowerCon).initTower(td._myLv, td._enhanceLv, td._reinforce1Lv, td._reinforce2Lv);

        float posZ = 11f;

        // Fixed world positions at z 11. The top row uses y 7.35 and the bottom row y 0.73, in
        // three columns at x about -2.25, 3.3 and 8.79.
        switch ((eTowerSlot)slotNum)
        {
            case eTowerSlot.Top1:
                _inTowerCon._myTransform.position = new Vector3(-2.26f, 7.35f, posZ);
                break;
            case eTowerSlot.Bottom1:
                _inTowerCon._myTransform.position = new Vector3(-2.24f, 0.73f, posZ);
                break;
            case eTowerSlot.Top2:
                _inTowerCon._myTransform.position = new Vector3(3.28f, 7.35f, posZ);
                break;
            case eTowerSlot.Bottom2:
                _inTowerCon._myTransform.position = new Vector3(3.36f, 0.73f, posZ);
                break;
            case eTowerSlot.Top3:
                _inTowerCon._myTransform.position = new Vector3(8.79f, 7.35f, posZ);
                break;
            case eTowerSlot.Bottom3:
                _inTowerCon._myTransform.position = new Vector3(8.79f, 0.73f, posZ);
                break;
        }

        
        GameSceneClass._gMGGame._gStageManager._equipTowerEn[slotNum] = _inTowerCon;
        UserData._myTowerDeckList[slotNum] = UICursorData._pickTowerName;
        // Deck number is stored as slotNum + 1, so 0 means "not equipped". removeTower subtracts 1
        // to recover the slot.
        UserData._myTowerData[UICursorData._pickTowerName]._myDeckNum = slotNum + 1;

        // Persists both the tower data and the deck list, then leaves pick mode.
        PlayerPrefEx.setDic("_myTowerData", UserData._myTowerData);
        PlayerPrefEx.setList("_myTowerDeckList", UserData._myTowerDeckList);
        towerConViewObj.updateTowerGrid();
        backToTheMainTab();
    }

    public void removeTower()
    {
        // The picked tower must be equipped: _myDeckNum must be at least 1, or the slot index
        // becomes -1.
        TowerData td = UserData._myTowerData[UICursorData._pickTowerName];
        print(UICursorData._pickTowerName+","+ td._myDeckNum);
        UserData._myTowerDeckList[td._myDeckNum - 1] = ePrefabs.None;
        // The entity gets setActive(false) but stays in _equipTowerEn until equipTower replaces
        // it.
        GameSceneClass._gMGGame._gStageManager._equipTowerEn[td._myDeckNum - 1].setActive(false);
        td._myDeckNum = 0;

        UserData._myTowerData[UICursorData._pickTowerName]._myDeckNum = 0;

        PlayerPrefEx.setDic("_myTowerData", UserData._myTowerData);
        PlayerPrefEx.setList("_myTowerDeckList", UserData._myTowerDeckList);
        towerConViewObj.updateTowerGrid();
    }

    public void btnClickBackShadowWindow()
    {
        // Enters pick mode. The frame slides out, the shadow appears with the picked tower's Spine
        // skeleton looping "Attack", and the first button group hides. The frame moves to sibling
        // index 3 in the draw order.
        setAniMainFrmUi(true);
        _towerEquipShadowObj.SetActive(true);
        _pickTowerImg.skeletonDataAsset = Global._SSdDic[UICursorData._pickTowerName.ToString()];
        _pickTowerImg.startingAnimation = "Attack";
        _pickTowerImg.startingLoop = true;
        _pickTowerImg.Initialize(true);
        _clickBtnGroup1.SetActive(false);
        mainFrameObj.transform.SetSiblingIndex(3);
    }

    public void backToTheMainTab()
    {
        _towerEquipShadowObj.SetActive(false);
        // Tab 3 with the frame hidden slides the frame back in on the tower tab. Sibling index 9
        // and bringing the top bar last restore the normal draw order.
        moveMainFrameUi(3);
        _clickBtnGroup1.SetActive(true);
        GameSceneClass._gTopBarUiRoot.transform.SetAsLastSibling();
        mainFrameObj.transform.SetSiblingIndex(9);
    }

    void btnClickMaintabClose()
    {
        // Replaying the same tab id takes the same-tab path of moveMainFrameUi, which toggles the
        // frame's current shown or hidden state.
        moveMainFrameUi(beforeTabId); //본래의 탭 보이게

        if(GameSceneClass._gUIItemBoard != null)
            GameSceneClass._gUIItemBoard.StoragePopupActive(false);
    }

    void btnClickSubPopupShadow()
    {
        GameSceneClass._gLobbyUiRoot.heroDetailPopupObj.SetActive(false);
        GameSceneClass._gLobbyUiRoot.towerDetailPopupObj.SetActive(false);
        GameSceneClass._gTopBarUiRoot.transform.SetAsLastSibling();
        subPopupObj.SetActive(false);
        GameSceneClass._gTopBarUiRoot.OffMoreBtn();
    }

    public void btnClickPost()
    {
        if (GameSceneClass._gUIPostPopup != null)
        {
            GameSceneClass._gUIPostPopup.Init();
        }
    }

    public void RefreshBoardTextColor()
    {
        // Returns early while the lobby is inactive.
        if(!GameSceneClass._gLobbyUiRoot.gameObject.activeSelf)
        {
            print("RefreshBoardTextColor(); 오류:_gLobbyUiRoot 액티브 꺼져있음");
            return;
        }

        // Only the first active board is refreshed.
        for (int i = 0; i < _lobbyBoards.Length; i++)
        {
            if (_lobbyBoards[i].gameObject.activeSelf)
            {
                _lobbyBoards[i].RefreshTextColor();
                break;
            }
        }
    }

    /// <summary>
    /// Makes two checks per stage. Any stage with a tutorial tag sets the matching lock label to
    /// name that stage. A cleared tagged stage then unlocks its tab and, the first time only,
    /// launches its tutorial.
    /// </summary>
    public void checkTutorial(int idx = 1)
    {
        bool bOpen = false;
        for (int i = 0; i < UserStageData._stageDataList.Count; i++)
        {
            StageData sd = UserStageData._stageDataList[i];
            GameDataEditor.GDEStageData stageDt = DBLoader.GetStageData(sd._idx);

            if (stageDt.Tutoial.Length > 0)
            {
                switch (stageDt.Tutoial)
                {
                    case "Item":
                        _txtLockItem.text = string.Format(Global.getText("UI_Stage_09"), Util.GetSystemLanguage() == "KOR" ? stageDt.StageIndexKOR : stageDt.StageIndexENG);
                        break;
                    case "Shop":
                        _txtLockShop.text = string.Format(Global.getText("UI_Stage_09"), Util.GetSystemLanguage() == "KOR" ? stageDt.StageIndexKOR : stageDt.StageIndexENG);
                        break;
                    case "Tower":
                        _txtLockTower.text = string.Format(Global.getText("UI_Stage_09"), Util.GetSystemLanguage() == "KOR" ? stageDt.StageIndexKOR : stageDt.StageIndexENG);
                        break;
                }
            }
            if (stageDt.Tutoial.Length > 0 && sd._clear)
            {
                switch (stageDt.Tutoial)
                {
                    case "Tower":
                        // The first time (stage not rewarded and the tower tutorial flag at 0),
                        // this unlocks the tab and spawns the tower tutorial. Later visits only
                        // unlock.
                        if (sd._rewarded == false && UserData._towerTutorial == 0)
                        {
                            _tabLockTowerObj.SetActive(false);
                            tglTower.interactable = true;
                            bOpen = true;
                            GameObject UITowerTuto1 = Instantiate(Global._prefabDic[ePrefabs.UITowerTutorial]);
                            Transform tr = UITowerTuto1.transform;
                            tr.SetParent(MGScene.instance._uiRootTransform, false);
                            tr.localPosition = Vector3.zero;
                            tr.localScale = new Vector3(1, 1, 1);
                        }
                        else
                        {
                            _tabLockTowerObj.SetActive(false);
                            tglTower.interactable = true;
                        }
                        break;
                    case "Item":
                        // The first item unlock also raises the new-box flag, saves it and spawns
                        // the item tutorial.
                        if (sd._rewarded == false && UserItemData._tutorialStep == 0)
                        {
                            _tabLockItemObj.SetActive(false);
                            tglItem.interactable = true;
                            _goNewItemIcon.SetActive(true);
                            UserItemData._newBox = 1;
                            UserItemData.SaveData();
                            GameObject UIItemTuto = Instantiate(Global._prefabDic[ePrefabs.UIItemTutorial]);
                            Transform tr = UIItemTuto.transform;
                            tr.SetParent(MGScene.instance._uiRootTransform, false);
                            tr.localPosition = Vector3.zero;
                            tr.localScale = new Vector3(1, 1, 1);
                            bOpen = true;
                        }
                        else
                        {
                            _tabLockItemObj.SetActive(false);
                            tglItem.interactable = true;
                        }
                        break;
                    // For Town and Shop, bOpen is assigned rather than accumulated, so the last
                    // such cleared stage in the list decides its value.
                    case "Town":
                        if (sd._rewarded == false)
                            bOpen = true;
                        else
                            bOpen = false;
                        townTutorial();
                        tglTower.interactable = true;
                        break;
                    case "Shop":
                        if(sd._rewarded == false)
                            bOpen = true;
                        else
                            bOpen = false;
                        tglShop.interactable = true;
                        _tabLockShopObj.SetActive(false);
                        break;
                    default:
                        break;
                }

                // Every cleared tagged stage is marked rewarded and saved, including unknown tags.
                // Each first-time tutorial therefore runs once.
                sd._rewarded = true;
                UserStageData.SaveData();
            }
        }

        // Any first-time unlock suppresses the ads popup that OnEnable may have opened.
        if (bOpen == true)
        {
            _adsPopupObj.gameObject.SetActive(false);
        }

        // The bowman map tutorial runs when the map tutorial step is 1 and the best wave index is
        // exactly 1. Otherwise, if nothing opened this time and a stage is selected outside
        // champion mode, the battle map opens automatically.
        if (UserStageData._mapTutorial == 1 && UserData._myWaveData._myBestWaveIdx == 1)
        {
            createMapTutorial(eMapTutorial.BowMan);
            UserStageData._mapTutorial = 2;
            UserStageData.SaveData();
            _adsPopupObj.gameObject.SetActive(false);
        }
        else if (!bOpen)
        {
            if (UserStageData._selectStage != null && Global._bDuringChampMode == false)
            {
                btnClickType(eLobbyButtons.Battle);
            }
        }

    }

    public void createMapTutorial(eMapTutorial type)
    {
        // Reuses an existing map tutorial when present. Otherwise it instantiates one under the UI
        // root at zero position and unit scale.
        if (GameSceneClass._gUIMapTutorial != null)
        {
            GameSceneClass._gUIMapTutorial.Init(type);
        }
        else
        {
            GameObject UIMapTuto = Instantiate(Global._prefabDic[ePrefabs.UIMapTutorial]);
            Transform tr = UIMapTuto.transform;
            tr.SetParent(MGScene.instance._uiRootTransform, false);
            tr.localPosition = Vector3.zero;
            tr.localScale = new Vector3(1, 1, 1);
            UIMapTutorial UM = tr.GetComponent<UIMapTutorial>();
            UM.Init(type);
        }
    }

    void townTutorial()
    {
        // _TownOpen 0 starts the town tutorial at step 0, and 1 resumes at step 3. Both also
        // reveal the town. At 2 the town is revealed without a tutorial, and higher values change
        // nothing.
        if (UserData._TownOpen <= 1)
        {
            GameSceneClass._gTownSubUi._townText.SetActive(true);
            GameSceneClass._gTownSubUi._townLock.SetActive(false);
            if (UserData._TownOpen == 1)
            {
                GameSceneClass._gTownUiRoot.InitTutorial(3);
            }
            else
            {
                GameSceneClass._gTownUiRoot.InitTutorial(0);
            }
        }
        else if (UserData._TownOpen == 2)
        {
            GameSceneClass._gTownSubUi._townText.SetActive(true);
            GameSceneClass._gTownSubUi._townLock.SetActive(false);
        }
    }

    void checkTabOpen()
    {
        // The hero tab is always unlocked. Shop and item share the item tutorial flag, and tower
        // uses its own flag. This runs before checkTutorial, which may unlock more tabs.
        tglHero.interactable = true;
        _tabLockHeroObj.SetActive(false);
        _goReturnLock.SetActive(false);

        if (UserItemData._tutorialStep == 0)
        {
            _tabLockShopObj.SetActive(true);
            tglShop.interactable = false;
        }
        else
        {
            _tabLockShopObj.SetActive(false);
            tglShop.interactable = true;
        }

        if (UserData._towerTutorial == 0)
        {
            _tabLockTowerObj.SetActive(true);
            tglTower.interactable = false;
        }
        else
        {
            _tabLockTowerObj.SetActive(false);
            tglTower.interactable = true;
        }

        if (UserItemData._tutorialStep == 0)
        {
            tglItem.interactable = false;
            _tabLockItemObj.SetActive(true);
        }
        else
        {
            tglItem.interactable = true;
            _tabLockItemObj.SetActive(false);
        }

        if (UserData._TownOpen == 2)
        {
            GameSceneClass._gTownSubUi._townText.SetActive(true);
            GameSceneClass._gTownSubUi._townLock.SetActive(false);
        }

    }

    //===========================================
    //Custom Method
    //===========================================
    public void CheckMinon()
    {
        _gateUpgradeGold = (DBLoader.upgradeDts[0].CostFirst + (DBLoader.upgradeDts[0].CostIncrease * (UserData._GateLevel - 1)));
        _upgradeGateText.text = Util.GetThousandCommaText(_gateUpgradeGold);
        // Green means the player can afford the upgrade and the level is below the cap. Otherwise
        // the button is gray with red text, and "MAX" replaces the price at the cap.
        if (UserData._myRealGold >= _gateUpgradeGold && UserData._GateLevel < Util.GetStageLimitIdx(true))
        {
            _myButtons[(int)eLobbyButtons.UpgradeGate].image.sprite = MGRes.instance._greenBtn;
            _upgradeGateText.color = Color.white;
        }
        else
        {
            _myButtons[(int)eLobbyButtons.UpgradeGate].image.sprite = MGRes.instance._grayBtn;
            _upgradeGateText.color = Color.red;
            if (UserData._GateLevel >= Util.GetStageLimitIdx(true))
            {
                _upgradeGateText.text = "MAX";
            }
        }

        _gateLevelText.text = UserData._GateLevel.ToString();

        //lobby changed
        if(_lobbyBoards[0].gameObject.activeSelf)
        {
            for (int i = 0; i < _minionCellList.Length; i++)
            {
                _minionCellList[i].CheckLock();
            }
        }
    }

    void checkTowerSlots()
    {
        // Only activates slot buttons and never hides them. Level 2 opens the first pair, and each
        // level from 3 to 6 opens one more. At level 4 the buttons are PickTop1, PickBottom1,
        // PickTop2 and PickBottom2.
        if (UserData._GateLevel >= 2)
        {
            _myButtons[(int)eLobbyButtons.PickTop1].gameObject.SetActive(true);
            _myButtons[(int)eLobbyButtons.PickBottom1].gameObject.SetActive(true);
        }
        if (UserData._GateLevel >= 3)
        {
            _myButtons[(int)eLobbyButtons.PickTop2].gameObject.SetActive(true);
        }
        if (UserData._GateLevel >= 4)
        {
            _myButtons[(int)eLobbyButtons.PickBottom2].gameObject.SetActive(true);
        }
        if (UserData._GateLevel >= 5)
        {
            _myButtons[(int)eLobbyButtons.PickTop3].gameObject.SetActive(true);
        }
        if (UserData._GateLevel >= 6)
        {
            _myButtons[(int)eLobbyButtons.PickBottom3].gameObject.SetActive(true);
        }
    }

    //영웅 데이터가 초기화 되었을 경우 호출
    public void refreshHeroBtnText()
    {
        for (int i = 0; i < _heroBtnList.Count; i++)
        {
            _heroBtnList[i].updateHeroData2();
            _heroBtnList[i].updateHeroData();
        }
    }

    public void refreshGate()
    {
        // Rebuilds the base HP the same way as a gate upgrade, without spending anything or
        // changing the level.
        CONCharacter _baseCon = (CONBoss)GameSceneClass._gMGGame._gStageManager._baseEn[0];
        _baseCon.initChar(UserData._GateLevel);
        _baseCon._myCharDt.initEnhanceHp(UserData._myGateData.enhanceLv);

        _baseCon._myCurHP = _baseCon._myCharDt.getHP();
        GamePlayData._castleMaxHp = _baseCon._myCurHP;
        _gateHpText.text = Util.GetNumberByKMBT(GamePlayData._castleMaxHp);
    }

    public void refreshUpgradePrice()
    {
        // Updates the level and enhancement labels, then the stone cost, then the gold cost and
        // button state through CheckMinon.
        _gateUpgradeGold = (DBLoader.upgradeDts[0].CostFirst + (DBLoader.upgradeDts[0].CostIncrease * (UserData._GateLevel - 1)));

        _gateLevelText.text = UserData._GateLevel.ToString();
        //성 강화 부분 성 숫자 표시
        _baseEnhanceLvText.gameObject.SetActive(true);
        _baseEnhanceLvText.text = UserData._myGateData.enhanceLv.ToString();

        refreshUpdateCastle();

        CheckMinon();
    }

    //성 강화 재료 정상화
    public void refreshUpdateCastle()
    {
        double baseCnt = DBLoader.GetNeedStoneData(UserData._myGateData.enhanceLv).NeedStoneCnt;
        double changeCnt = System.Math.Ceiling(baseCnt * (1 + (UserTownData.GetUpgradeCnt(eBldgID.bldg_lab_05) * DBLoader.GetBldgData(eBldgID.bldg_lab_05).UpgradeVal)));

        _baseEnhanceNeedNumText.text = Util.GetNumberByKMBT(changeCnt);
        // The cap is checked first, so "MAX" overrides the cost text even when enough stones are
        // held.
        if (UserData._myGateData.enhanceLv >= Util.GetStageLimitIdx(false))
        {
            _myButtons[(int)eLobbyButtons.GateEnhance].GetComponent<Image>().sprite = MGRes.instance._grayBtn;
            _baseEnhanceNeedNumText.color = Color.red;
            _baseEnhanceNeedNumText.text = "MAX";
        }
        else if (UserData._myRealEnhanceStone >= changeCnt)
        {
            _myButtons[(int)eLobbyButtons.GateEnhance].GetComponent<Image>().sprite = MGRes.instance._enhanceBtn;
            _baseEnhanceNeedNumText.color = Color.white;
        }
        else
        {
            _myButtons[(int)eLobbyButtons.GateEnhance].GetComponent<Image>().sprite = MGRes.instance._grayBtn;
            _baseEnhanceNeedNumText.color = Color.red;
        }
    }

    void notifyHeroGetPopup(ePrefabs eHero)
    {
        // The popup shows only for a hero that was not owned. Ownership is then set and saved in
        // either case.
        if (UserData._myHeroData[eHero]._bOwned == false)
        {
            _heroGetPopupObj.gameObject.SetActive(true);
            _heroGetPopupObj.updateHeroGetPopup(eHero);
        }
        UserData._myHeroData[eHero]._bOwned = true;
        
        PlayerPrefEx.setDic("_myHeroData", UserData._myHeroData);
    }

    public void OnClaimPrizeTimedRewards(int index)
    {
        NiobiumStudios.Reward reward = NiobiumStudios.TimedRewards.instance.GetReward(index);

        // The "Wood&Ore" unit credits the same amount to both wood and jewel. Other units credit
        // nothing here.
        if (reward.unit.Equals("Wood&Ore"))
        {
            GameSceneClass._gUiCurrency.UpdateWood(reward.reward, true, false);
            GameSceneClass._gUiCurrency.UpdateJewel(reward.reward, true, false);
        }

        string msg1 = Global.getText("Alarm_Reward_Title");
        string msg2 = Global.getText("Alarm_Reward_Script");
        // Schedules a local notification that fires Environments.LocalPushRewardTime seconds from
        // now.
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(Environments.LocalPushRewardTime), msg1, msg2, new Color(0, 0.6f, 1), NotificationIcon.Bell);
        MGSound._instance.playEff("effect_tower_build", 1, false);
        CheckMinon();
    }

    //-------------테스트용-----------
    public void btnClickGold()
    {
        // The test buttons set absolute amounts from the input field. Convert throws on
        // non-numeric text.
        if (_testCntInput.text.Length > 0)
        {
            double total = System.Convert.ToDouble(_testCntInput.text);
            UserData._myRealGold = total;
            GameSceneClass._gUiCurrency.UpdateGold(0);
            UserData.SaveAllData();
        }
    }
    public void btnClickRes()
    {
        if (_testCntInput.text.Length > 0)
        {
            int total = System.Convert.ToInt32(_testCntInput.text);
            UserData._myJewel = total;
            UserData._myWood = total;
            GameSceneClass._gUiCurrency.UpdateJewel(0);
            GameSceneClass._gUiCurrency.UpdateWood(0);
            UserData.SaveAllData();
        }
    }

    public void btnClickStone()
    {
        if (_testCntInput.text.Length > 0)
        {
            double total = System.Convert.ToDouble(_testCntInput.text);
            UserData._myRealEnhanceStone = total;
            GameSceneClass._gUiCurrency.UpdateEnhanceStone(0);
            UserData.SaveAllData();
        }
    }

    public void btnClickKey()
    {
        if (_testCntInput.text.Length > 0)
        {
            int total = System.Convert.ToInt32(_testCntInput.text);
            UserItemData._keyCnt = total;
            // Below the maximum, restarts the key refill timer from now.
            if (UserItemData._keyCnt < UserItemData.GetKeyMaxCnt())
            {
                UserItemData._keyEndTime = Util.GetUnixTime() + DBLoader.itemEtcDts[0].KeyCoolTime;
            }
            UserItemData.SaveData();
        }
    }
    public void btnClickStamina()
    {
        if (_testCntInput.text.Length > 0)
        {
            int total = System.Convert.ToInt32(_testCntInput.text);
            UserStageData._staminaCnt = total;
            // Below the maximum, restarts the stamina refill timer from now.
            if (UserStageData._staminaCnt < UserStageData._staminaMax)
            {
                UserStageData._staminaEndTime = Util.GetUnixTime() + UserStageData._staminaReloadTime;
            }
            UserStageData.SaveData();
        }
    }
    public void DeleteSaveData()
    {
        // Wipes every PlayerPrefs key, not only the lobby's own keys.
        PlayerPrefs.DeleteAll();
    }

    public void ShowCastleLvUp()
    {
        
        // Anchors the bulk level-up button at the gate upgrade button, with callbacks for the
        // 10-level and 100-level buys and for closing.
        GameSceneClass._gLevelUpBtn.OnShow(_myButtons[(int)eLobbyButtons.UpgradeGate].transform.position, ePrefabs.Castle, OnCallbackLv10, OnCallbackLv100, OnCallBackEnd, _myButtons[(int)eLobbyButtons.UpgradeGate].name);
    }

    public void GetMyPlayerPrefData()
    {
    }

    public void GPGSLogout()
    {
    }

    public void GPGS_Save()
    {
    }

    public void GPGS_Load()
    {
    }

    void OnCallBackEnd()
    {
        _castleBtnCnt = 0;
    }

    void OnCallbackLv10()
    {
        // Price and level count come from the level-up button itself. There is no cap check here
        // and no coin sound.
        if (UserData._myRealGold >= GameSceneClass._gLevelUpBtn._priceLv10)
        {
            GameSceneClass._gUiCurrency.UpdateGold(-GameSceneClass._gLevelUpBtn._priceLv10);
            UserData._GateLevel += GameSceneClass._gLevelUpBtn._upCnt10;
            
            // When the batch is not exactly 10 levels, the level-up button closes.
            if (GameSceneClass._gLevelUpBtn._upCnt10 != 10)
            {
                GameSceneClass._gLevelUpBtn.OnClose();
            }

            int num = UserData._GateLevel;
            if (num >= 45)
                num = 45;

            _sb.Remove(0, _sb.Length);
            _sb.AppendFormat("Base_{0}", num);
            GameSceneClass._gMGGame._gStageManager.getBaseDecoEntity().changeAnimationWithBase(_sb.ToString());

            CONCharacter _baseCon = (CONBoss)GameSceneClass._gMGGame._gStageManager._baseEn[0];
            _baseCon.initChar(UserData._GateLevel);
            _baseCon._myCharDt.initEnhanceHp(UserData._myGateData.enhanceLv);

            _baseCon._myCurHP = _baseCon._myCharDt.getHP();
            GamePlayData._castleMaxHp = _baseCon._myCurHP;
            _gateHpText.text = Util.GetNumberByKMBT(GamePlayData._castleMaxHp);

            checkTowerSlots();
            refreshUpgradePrice();
            PlayerPrefEx.setInt("_GateLevel", UserData._GateLevel);

            
        }
    }

    void OnCallbackLv100()
    {
        // Same rebuild as the 10-level path, but the level-up button always closes afterwards.
        if (UserData._myRealGold >= GameSceneClass._gLevelUpBtn._priceLv100)
        {
            GameSceneClass._gUiCurrency.UpdateGold(-GameSceneClass._gLevelUpBtn._priceLv100);
            UserData._GateLevel += GameSceneClass._gLevelUpBtn._upCnt100;

            int num = UserData._GateLevel;
            if (num >= 45)
                num = 45;

            _sb.Remove(0, _sb.Length);
            _sb.AppendFormat("Base_{0}", num);
            GameSceneClass._gMGGame._gStageManager.getBaseDecoEntity().changeAnimationWithBase(_sb.ToString());

            CONCharacter _baseCon = (CONBoss)GameSceneClass._gMGGame._gStageManager._baseEn[0];
            _baseCon.initChar(UserData._GateLevel);
            _baseCon._myCharDt.initEnhanceHp(UserData._myGateData.enhanceLv);

            _baseCon._myCurHP = _baseCon._myCharDt.getHP();
            GamePlayData._castleMaxHp = _baseCon._myCurHP;
            _gateHpText.text = Util.GetNumberByKMBT(GamePlayData._castleMaxHp);

            checkTowerSlots();
            refreshUpgradePrice();
            PlayerPrefEx.setInt("_GateLevel", UserData._GateLevel);
            GameSceneClass._gLevelUpBtn.OnClose();
        }
    }

    public void TownLocalPushCheck()
    {
        // Runs once until a building is recorded. Among buildings with a nonzero number and at
        // least 1780 s (29 min 40 s) left, it picks the one that ends soonest. With 2000 s and
        // 5000 s left, the 2000 s building is chosen.
        if (UserData._bldgLocalPush == 0)
        {
            string tempName = string.Empty;
            int tempEndTime = 0;
            int tempBldgNo = -1;
            foreach (KeyValuePair<int, Bldg> _bldgs in UserData._myBldgData)
            {
                if (_bldgs.Value._bldgNo != 0)
                {
                    int remainTime = _bldgs.Value._endTime - Util.GetUnixTime();
                    if (remainTime >= 1780)
                    {
                        if (tempEndTime == 0 || tempEndTime > _bldgs.Value._endTime)
                        {
                            if (_bldgs.Value._endTime > 0)
                            {
                                tempBldgNo = _bldgs.Value._bldgNo;
                                tempEndTime = _bldgs.Value._endTime;
                                tempName = _bldgs.Value.GetBldgData().IndexName;
                            }
                        }
                    }
                }
            }

            print("------------------------------------------30분 이상짜리 로컬 푸쉬 보낼 건물 : " + tempName);
            // Schedules a single notification at the chosen building's end time and stores its
            // number so the scan is skipped next time.
            if (tempName != string.Empty && tempBldgNo != -1)
            {
                int restTime = tempEndTime - Util.GetUnixTime();
                UserData._bldgLocalPush = tempBldgNo;
                PlayerPrefEx.setInt("_bldgLocalPush", UserData._bldgLocalPush);

                string settingMessage1 = string.Format(Global.getText("LocalPush_Title"), Global.getText(UserData._myBldgData[tempBldgNo].GetBldgData().IndexName));
                string settingMessage2 = string.Format(Global.getText("LocalPush_desc"), Global.getText(UserData._myBldgData[tempBldgNo].GetBldgData().IndexName));
                NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(restTime), settingMessage1, settingMessage2, new Color(0, 0.6f, 1), NotificationIcon.Bell);
            }
        }

        // Building entry 0 gets its own one-time notification, flagged by _hallLocalPush, when at
        // least 1780 s remain.
        int hallRemainTime = UserData._myBldgData[0]._endTime - Util.GetUnixTime();
        if (UserData._hallLocalPush == 0)
        {
            if (hallRemainTime >= 1780)
            {
                print("회관 로컬 푸쉬 보낸다.");
                string settingMessage11 = string.Format(Global.getText("LocalPush_Title"), Global.getText(UserData._myBldgData[0].GetBldgData().IndexName));
                string settingMessage21 = string.Format(Global.getText("LocalPush_desc"), Global.getText(UserData._myBldgData[0].GetBldgData().IndexName));
                NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(hallRemainTime), settingMessage11, settingMessage21, new Color(0, 0.6f, 1), NotificationIcon.Bell);
                UserData._hallLocalPush = 1;
                PlayerPrefEx.setInt("_hallLocalPush", 1);
            }
        }
        else
        {
            print("회관은 이미 로컬푸쉬 보냈음");
        }
    }

    public void PlayClickSound()
    {
        MGSound._instance.playEff("fx_click_02",1,false);
    }

    public void OnClickIfStart()
    {
        // Clears the infinite-mode "new" badge once, the first time the button is used after it is
        // unlocked. It then saves and opens or reuses the infinity popup.
        if(!_btnIfLock.activeSelf && UserStageData._newIcon == 0)
        {
            _btnIfNew.SetActive(false);
            UserStageData._newIcon = 1;
        }
        UserStageData.SaveData();
        MGSound._instance.playEff("NEW_Infinite_Popup", 1f, false);
        if (GameSceneClass._gUIInfinityPopup == null)
        {
            GameObject UIInfinityPop = Instantiate(Global._prefabDic[ePrefabs.UIInfinityPopup]);
            UIInfinityPop.transform.SetParent(MGScene.instance._uiRootTransform, false);
            UIInfinityPop.transform.localPosition = Vector3.zero;
            UIInfinityPop.transform.localScale = new Vector3(1, 1, 1);
            UIInfinityPopup infinityPopup = UIInfinityPop.GetComponent<UIInfinityPopup>();
            infinityPopup.Init();
        }
        else
        {
            GameSceneClass._gUIInfinityPopup.gameObject.SetActive(true);
        }
    }

    public void OnClickBoss()
    {
        MGSound._instance.playEff("NEW_Champ_Popup", 1f, false);
        // Clears the champion "new" badge once, the first time the button is used after it is
        // unlocked, then creates or reactivates the boss popup.
        if (!_btnChampLock.activeSelf && UserStageData._champNewIcon == 0)
        {
            _btnChampNew.SetActive(false);
            UserStageData._champNewIcon = 1;
        }
        if (GameSceneClass._gUIBossPopup == null)
        {
            GameObject UIBossPopup = Instantiate(Global._prefabDic[ePrefabs.UIBossPopup]);
            UIBossPopup.transform.SetParent(MGScene.instance._uiRootTransform, false);
            UIBossPopup.transform.localPosition = Vector3.zero;
            UIBossPopup.transform.localScale = new Vector3(1, 1, 1);
            UIBossPopup.SetActive(true);
        }
        else
        {
            GameSceneClass._gUIBossPopup.gameObject.SetActive(true);
        }
    }
}
