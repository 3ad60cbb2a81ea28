/*
 * Sets up and runs the battle screen UI. Awake picks the music from the stage and champ-mode
 * flags, registers this object as the scene's UI root, and builds one battle button per deck hero.
 * It also pushes each deck hero and sets it idle, then shows or locks the auto-skill, auto-battle,
 * auto-wave and speed controls for the mode. A hero button click is matched back to a hero kind
 * through _myHeroButtons, and that hero is pushed. A storage popup shows gem and chest counts and
 * slides in or out with a tween. setWinUi shows or hides the result banner and records the outcome
 * in _bWinLose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using DG.Tweening;

namespace UIRootGames
{
    public class UIRootGame : MonoBehaviour
    {
        private StringBuilder _sb;

        [HideInInspector]
        public UIHeroSlotButton[] _myHeroButtons;

        [HideInInspector]
        public Button _autoSkillBtn;
        public bool _bWinLose;
        
        private RectTransform _pauseTrm;
        
        private Button[] heroButtons;
        
        private float tempVal;
        private int _count;


        public Text _txtBoxCnt;
        public Text _txtGemCnt;
        public Text _txtMaxPopup;

        public int _gemCnt;
        public int _stoneCnt;

        public bool _maxGem;
        public bool _maxBox;

        public Transform _maxPopup;
        
        public Text _txtLockAutoWave;
        public Text _txtLockAutoSkill;

        public UIAutoSkill _uiAutoSkill;
        public UIEtcAutoSkillButton _uiEtcAutoSkill;
        /// <summary>
        /// The chest count is the number of entries in UserItemData._waveGetItem, while the gem
        /// count comes from _gemCnt.
        /// </summary>
        public void UpdateText()
        {
            _txtBoxCnt.text = $"{Global.getText("UI_CHEST")} x{UserItemData._waveGetItem.Count}";
            _txtGemCnt.text = $"{Global.getText("UI_Item_15")} x{_gemCnt}";
        }

        /// <summary>
        /// Clears the collected wave items, both counters and both max flags. It puts the popup
        /// back at its resting position at once, with no tween, and then refreshes the labels so
        /// they read x0.
        /// </summary>
        public void ResetStorageMaxPopup()
        {
            UserItemData._waveGetItem.Clear();
            _maxPopup.localPosition = new Vector2(0, 0);

            _gemCnt = 0;
            _stoneCnt = 0;

            _maxGem = false;
            _maxBox = false;

            UpdateText();
        }

        public void OnStorageMaxPopup()
        {
            // Slides up to y 190 over 0.6 seconds. The notice format gets the gem name only when
            // _maxGem is set and the chest name only when _maxBox is set; otherwise it gets empty
            // strings.
            _maxPopup.DOLocalMoveY(190, 0.6f);
            _txtMaxPopup.text = string.Format(Global.getText("UI_Battle_Notice"), _maxGem ? Global.getText("UI_Item_15") : string.Empty, _maxBox ? Global.getText("UI_CHEST") : string.Empty);
        }

        public void OffStorageMaxPopup()
        {
            // Tweens back to y 0, the same resting position that ResetStorageMaxPopup sets. The
            // notice text is left as it is.
            _maxPopup.DOLocalMoveY(0, 0.6f);
        }
        
        public GameObject _heroSlotObj;
        public GameObject _resultObj;
        public GameObject _waveBarObj;

        public GameObject _autoSkillLockObj;
        public GameObject _autoBattleLockObj;
        public GameObject _speedLockObj;
        public GameObject _autoSkillBtnObj;
        public GameObject _autoWaveBtnObj;

        public Button _autoBattleBtn;
        public Button _speedBtn;
        public Text _winText;
        public Text _txtAutoSkill;
        public Text _txtAutoWave;

        public GameObject _getItemBg;

        private void Awake()
        {
            _sb = new StringBuilder();

            _txtLockAutoWave.text = string.Empty;
            _txtLockAutoSkill.text = string.Empty;

            // No selected stage and no champ mode means the infinity mode. Champ mode takes
            // priority over a selected stage, and any other case is a stage battle. The same test
            // decides auto-battle and auto-wave below.
            if (UserStageData._selectStage == null && !Global._bDuringChampMode)
            {
                MGSound.instance.playBgm("BGM_Infinity");
            }
            else if (Global._bDuringChampMode)
            {
                MGSound.instance.playBgm("BGM_Champ");
            }
            else
            {
                MGSound.instance.playBgm("BGM_Battle");
            }
            
            // Other code reaches this UI through this static field.
            GameSceneClass._gGameUiRoot = this;

            // Zero alpha hides the banner until setWinUi makes it opaque.
            _winText.color = new Color(1, 1, 1, 0f);

            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // while this loop clears the old slot children.
            for (int i = 0; i < _heroSlotObj.transform.childCount; i++)
            {
                Transform inTrm = _heroSlotObj.transform.GetChild(i);
                Destroy(inTrm.gameObject);
            }

            int heroButtonsCount = UserData._myHeroDeckList.Count;
            if (heroButtonsCount > 0)
            {
                // The array follows the deck order, so heroButtons[i] and _myHeroButtons[i] belong
                // to the same deck entry i.
                heroButtons = new Button[heroButtonsCount];
                for (int i = 0; i < UserData._myHeroDeckList.Count; i++)
                {
                    HeroData inOutData;
                    if (UserData._myHeroData.TryGetValue(UserData._myHeroDeckList[i], out inOutData) == true)
                    {
                        GameObject callObj = Instantiate(Global._prefabDic[ePrefabs.HeroBtnBattle]);
                        callObj.name = inOutData._myKind.ToString();
                        callObj.transform.SetParent(_heroSlotObj.transform, false);
                        // The button shows face sprite index 1 of the hero's UI data.
                        callObj.transform.Find("Frame/Hero").GetComponent<Image>().sprite = UserData._myHeroUiData[inOutData._myKind]._faceSpr[1];
                        heroButtons[i] = callObj.transform.GetComponent<Button>();
                    }
                }

                foreach (Button button in heroButtons)
                {
                    // Each button object is copied into a local, so every lambda captures its own
                    // button instead of a shared loop variable.
                    var btnObj = button.gameObject;
                    button.GetComponent<Button>().onClick.RemoveAllListeners();
                    button.GetComponent<Button>().onClick.AddListener(() => btnClick(btnObj));
                }

                _myHeroButtons = new UIHeroSlotButton[heroButtons.Length];
                for (int i = 0; i < UserData._myHeroDeckList.Count; i++)
                {
                    HeroData inOutData = null;
                    if (UserData._myHeroData.TryGetValue(UserData._myHeroDeckList[i], out inOutData) == true)
                    {
                        _myHeroButtons[i] = new UIHeroSlotButton();
                        _myHeroButtons[i]._btnObj = heroButtons[i].gameObject;
                        _myHeroButtons[i]._myKind = inOutData._myKind;
                        _myHeroButtons[i]._myButtonBattle = _myHeroButtons[i]._btnObj.GetComponent<UIHeroBtnBattle>();
                        _myHeroButtons[i]._myButtonBattle._myKind = inOutData._myKind;
                    }
                }
            }

            for (int i = 0, length = UserData._myHeroDeckList.Count; i < length; i++)
            {
                //!초기 소환이므로 Push하고 배치.
                GameSceneClass._gMGGame._gHeroManager.sendPushed(UserData._myHeroDeckList[i]);
                GameSceneClass._gMGGame._gHeroManager.getHero(UserData._myHeroDeckList[i], eTeam.Team1).setStatus(eCharacterStatus.Idle);
            }

            _waveBarObj.SetActive(true);

            _autoSkillLockObj.gameObject.SetActive(false);

            _autoSkillBtn.gameObject.SetActive(false);

            // Auto-skill is turned off and saved every time a battle opens.
            UserData._autoSkillOnOff = 0;
            PlayerPrefEx.setInt("_autoSkillOnOff", UserData._autoSkillOnOff);

            _autoBattleLockObj.gameObject.SetActive(true);

            _autoBattleBtn.gameObject.SetActive(false);
            // Auto-battle can be used only in infinity mode. In every other mode it is locked,
            // turned off and saved as off.
            if (UserStageData._selectStage == null && !Global._bDuringChampMode)
            {
                _autoBattleLockObj.gameObject.SetActive(false);

                _autoBattleBtn.gameObject.SetActive(true);
            }
            else
            {
                UserData._autoBattleOnOff = 0;
                PlayerPrefEx.setInt("_autoBattleOnOff", UserData._autoBattleOnOff);
            }

            _autoSkillBtnObj.SetActive(true);
            _autoWaveBtnObj.SetActive(UserStageData._selectStage == null && !Global._bDuringChampMode);

            _speedLockObj.gameObject.SetActive(false);

            _speedBtn.gameObject.SetActive(true);

            // Marks the game as being on the battleground and playing.
            Global._nowGameMode = eNowGameMode.BattleGround;

            Global._gameStat = eGameStatus.Playing;

            // The item background is shown only for a selected stage outside champ mode.
            _getItemBg.SetActive(UserStageData._selectStage != null && !Global._bDuringChampMode);
        }

        /// <summary>
        /// Scans the slots in order, and the first slot whose button object is the clicked one
        /// pushes its hero kind for Team1.
        /// </summary>
        private void btnClick(GameObject inGo)
        {
            if (_myHeroButtons != null)
            {
                foreach (UIHeroSlotButton inSlotBtn in _myHeroButtons)
                {
                    if (inGo == inSlotBtn._btnObj)
                    {
                        GameSceneClass._gMGGame._gHeroManager.pushedHero(inSlotBtn._myKind, eTeam.Team1);
                        break;
                    }
                }
            }
        }

        // eTeam inLoseTeam : 이긴 쪽 말고 진쪽 팀
        public void setWinUi(eTeam inLoseTeam, bool bVal)
        {
            // When bVal is false, only the banner is hidden; its text and _bWinLose stay as they
            // were.
            if (!bVal)
            {
                _winText.color = new Color(1, 1, 1, 0f);
                return;
            }

            _winText.color = new Color(1, 1, 1, 1f);

            // The argument is the losing team. For example, setWinUi(eTeam.Team2, true) shows
            // VICTORY and sets _bWinLose to true, while any other team shows YOU LOSE.
            if (inLoseTeam == eTeam.Team2)
            {
                _bWinLose = true;
                _winText.text = "VICTORY";
            }
            else
            {
                _bWinLose = false;
                _winText.text = "YOU LOSE";
            }
        }
    }
} // namespace UIRootGames
