/*
 * Shows a popup with two upgrade offers for a minion, the castle, a hero or a tower: up to ten
 * levels, or every level up to the stage limit. OnShow places the popup near the pressed point and
 * reads the unit's current level. It works out both level counts and their gold prices from
 * upgradeDts, then fills and colours the labels. A click first checks gold, then runs the caller's
 * callback, then calls OnShow again so the prices follow the new level. Update closes the popup
 * once the UI selection leaves its two buttons and the opening button, and OnClose fades it out
 * before running the end callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UILevelUp : MonoBehaviour
{
    public Text _txtLv10;
    public Text _txtLv100;
    public Text _txtTitle10;
    public Text _txtTitle100;

    public CanvasGroup _cg;
    public int _lv = 0;

    private Action _lv10 = null;
    private Action _lv100 = null;
    private Action _onEnd = null;

    public int _priceLv10;
    public int _priceLv100;

    public int _upCnt100;
    public int _upCnt10;
    
    private GameObject _gameObject;
    private Transform _transform;

    private ePrefabs _eKind;
    
    private Vector3 _pos;

    private string _btnName = "";

    private bool _bClosing = false;
    
    /// <summary>
    /// Registers itself as the scene's single level-up popup and stays across scene loads.
    /// </summary>
    void Awake()
    {
        _cg = GetComponent<CanvasGroup>();

        GameSceneClass._gLevelUpBtn = this;

        _gameObject = gameObject;
        _transform = transform;
        
        DontDestroyOnLoad(_gameObject);
    }

    /// <summary>
    /// Resets the closing guard each time the popup opens, fades it in over 0.2 seconds and draws
    /// it above its siblings.
    /// </summary>
    void OnEnable()
    {
        _bClosing = false;
        _cg.alpha = 0f;
        DOTween.To(() => _cg.alpha, x => _cg.alpha = x, 1f, 0.2f);

        _transform.SetAsLastSibling();
    }

    /// <summary>
    /// Drops the upgrade callbacks so a closed popup cannot run them; _onEnd is kept until the next
    /// OnShow replaces it.
    /// </summary>
    void OnDisable()
    {
        _lv10 = null;
        _lv100 = null;
    }

    /// <summary>
    /// A price higher than UserData._myRealGold turns its label red.
    /// </summary>
    public void SettingTextColor()
    {
        if (_priceLv10 <= UserData._myRealGold)
        {
            _txtLv10.color = Color.white;
        } else
        {
            _txtLv10.color = Color.red;
        }

        if (_priceLv100 <= UserData._myRealGold)
        {
            _txtLv100.color = Color.white;
        }
        else
        {
            _txtLv100.color = Color.red;
        }
        
        GameSceneClass._gLobbyUiRoot.RefreshBoardTextColor();
    }
    
    public void OnShow(Vector3 pos, ePrefabs eKind, Action lv10 = null, Action lv100 = null, Action onEnd = null, string btnName = "")
    {
        _onEnd = onEnd;
        _btnName = btnName;
        _gameObject.SetActive(true);

        _transform.position = pos;

        _eKind = eKind;
        _pos = pos;
        
        // A point in the bottom 15% of the screen moves the popup up 80 units; anywhere else moves
        // it down 80.
        if (GameSceneClass._screenSize.y * 0.15f > pos.y)
        {
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y + 80f);
        }
        else
        {
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y - 80f);
        }

        _lv10 = lv10;
        _lv100 = lv100;

        int type = 0;

        bool inRange = false;

        // Only the four minion kinds set inRange; type selects their row in upgradeDts.
        switch (eKind)
        {
            case ePrefabs.MinionHumanBow:
                inRange = true;
                type = 1;
                break;
            case ePrefabs.MinionHumanSword:
                inRange = true;
                type = 2;
                break;
            case ePrefabs.MinionHumanBomb:
                inRange = true;
                type = 3;
                break;
            case ePrefabs.MinionCatapult:
                inRange = true;
                type = 4;
                break;
            default:
                break;
        }
        
        if (inRange)
        {
            // mLv is the zero-based level. Example: with stage limit 50 and level 20, mLv is 19,
            // _upCnt100 is 30 and _upCnt10 stays 10.
            int mLv = UserData.GetMinionLevel(eKind) - 1;
            _upCnt100 = Util.GetStageLimitIdx(true) - 1 - mLv;
            _upCnt10 = 10;

            // Within ten of the limit, both offers cover the same levels. Example: limit 50 and
            // level 45 gives _upCnt10 = 5, and _priceLv10 = 5 × CostFirst plus the increase term,
            // the same as _priceLv100.
            if (UserData.GetMinionLevel(eKind) > Util.GetStageLimitIdx(true) - 10)
            {
                _priceLv10 = DBLoader.upgradeDts[type].CostFirst * (Util.GetStageLimitIdx(true) - UserData.GetMinionLevel(eKind)) + DBLoader.upgradeDts[type].CostIncrease * Util.GetSumNfromM(mLv, mLv + ((Util.GetStageLimitIdx(true) - 1) - UserData.GetMinionLevel(eKind)));
                _upCnt10 = Util.GetStageLimitIdx(true) - 1 - mLv;
            }
            else
            {
                _priceLv10 = DBLoader.upgradeDts[type].CostFirst * 10 + DBLoader.upgradeDts[type].CostIncrease * Util.GetSumNfromM(mLv, mLv + 9);
            }
            
            // Either price is CostFirst times the level count, plus CostIncrease times
            // Util.GetSumNfromM taken from the zero-based level up to the last level counted.
            _priceLv100 = DBLoader.upgradeDts[type].CostFirst * (Util.GetStageLimitIdx(true) - UserData.GetMinionLevel(eKind)) + DBLoader.upgradeDts[type].CostIncrease * Util.GetSumNfromM(mLv, mLv + ((Util.GetStageLimitIdx(true) - 1) - UserData.GetMinionLevel(eKind)));
        }
        else if (eKind == ePrefabs.Castle)
        {
            // The castle counts from _GateLevel itself rather than a zero-based level. type is
            // still 0 here, so both cost terms read row 0.
            _upCnt100 = Util.GetStageLimitIdx(true) - UserData._GateLevel;
            _upCnt10 = 10;
            
            if (UserData._GateLevel > Util.GetStageLimitIdx(true) - 10)
            {
                _priceLv10 = DBLoader.upgradeDts[0].CostFirst * (Util.GetStageLimitIdx(true)  - UserData._GateLevel) + DBLoader.upgradeDts[type].CostIncrease * Util.GetSumNfromM(UserData._GateLevel - 1, UserData._GateLevel - 1 + ((Util.GetStageLimitIdx(true) - 1) - UserData._GateLevel));
                _upCnt10 = Util.GetStageLimitIdx(true) - UserData._GateLevel;
            }
            else
            {
                _priceLv10 = DBLoader.upgradeDts[0].CostFirst * 10 + DBLoader.upgradeDts[type].CostIncrease * Util.GetSumNfromM(UserData._GateLevel - 1, UserData._GateLevel - 1 + 9);
            }

            _priceLv100 = DBLoader.upgradeDts[0].CostFirst * (Util.GetStageLimitIdx(true)  - UserData._GateLevel) + DBLoader.upgradeDts[type].CostIncrease * Util.GetSumNfromM(UserData._GateLevel - 1, UserData._GateLevel - 1 + ((Util.GetStageLimitIdx(true) - 1) - UserData._GateLevel));
        }
        else if ((int)ePrefabs.heroStart <= (int)eKind && 3000 > (int)eKind)
        {
            int heroLv = UserData._myHeroData[eKind]._myLv;
            heroLv--;
            
            _upCnt100 = Util.GetStageLimitIdx(true) - 1 - heroLv;
            _upCnt10 = 10;

            if (UserData._myHeroData[eKind]._myLv > Util.GetStageLimitIdx(true) - 10)
            {
                _priceLv10 = DBLoader.upgradeDts[5].CostFirst * (Util.GetStageLimitIdx(true) - UserData._myHeroData[eKind]._myLv) + DBLoader.upgradeDts[5].CostIncrease * Util.GetSumNfromM(heroLv, heroLv + ((Util.GetStageLimitIdx(true) - 1) - UserData._myHeroData[eKind]._myLv));
                _upCnt10 = Util.GetStageLimitIdx(true) - 1 - heroLv;
            }
            else
            {
                _priceLv10 = DBLoader.upgradeDts[5].CostFirst * 10 + DBLoader.upgradeDts[5].CostIncrease * Util.GetSumNfromM(heroLv, heroLv + 9);
            }

            _priceLv100 = DBLoader.upgradeDts[5].CostFirst * (Util.GetStageLimitIdx(true) - UserData._myHeroData[eKind]._myLv) + DBLoader.upgradeDts[5].CostIncrease * Util.GetSumNfromM(heroLv, heroLv + ((Util.GetStageLimitIdx(true) - 1) - UserData._myHeroData[eKind]._myLv));
        }
        else if ((int)ePrefabs.Castle <= (int)eKind && (int)ePrefabs.heroStart > (int)eKind)
        {
            int towerLv = UserData._myTowerData[eKind]._myLv;
            towerLv--;
            
            _upCnt100 = Util.GetStageLimitIdx(true) - 1 - towerLv;
            _upCnt10 = 10;

            if (UserData._myTowerData[eKind]._myLv > Util.GetStageLimitIdx(true) - 10)
            {
                _priceLv10 = DBLoader.upgradeDts[6].CostFirst * (Util.GetStageLimitIdx(true) - UserData._myTowerData[eKind]._myLv) + DBLoader.upgradeDts[6].CostIncrease * Util.GetSumNfromM(towerLv, towerLv + ((Util.GetStageLimitIdx(true) - 1) - UserData._myTowerData[eKind]._myLv));
                _upCnt10 = Util.GetStageLimitIdx(true) - 1 - towerLv;
            }
            else
            {
                _priceLv10 = DBLoader.upgradeDts[6].CostFirst * 10 + DBLoader.upgradeDts[6].CostIncrease * Util.GetSumNfromM(towerLv, towerLv + 9);
            }

            _priceLv100 = DBLoader.upgradeDts[6].CostFirst * (Util.GetStageLimitIdx(true) - UserData._myTowerData[eKind]._myLv) + DBLoader.upgradeDts[6].CostIncrease * Util.GetSumNfromM(towerLv, towerLv + ((Util.GetStageLimitIdx(true) - 1) - UserData._myTowerData[eKind]._myLv));
        }
        
        // A kind that matches none of the branches keeps the counts and prices left from the
        // previous OnShow.
        _txtTitle10.text = string.Format("{0} UPGRADE", _upCnt10);
        _txtTitle100.text = string.Format("{0} UPGRADE", _upCnt100);
        
        _txtLv10.text = Util.GetThousandCommaText(_priceLv10);
        _txtLv100.text = Util.GetThousandCommaText(_priceLv100);
        
        SettingTextColor();
    }

    /// <summary>
    /// Without enough gold the click does nothing; otherwise the callback runs before OnShow
    /// recomputes prices from the raised level.
    /// </summary>
    public void OnClickLv10()
    {
        if (_priceLv10 > UserData._myRealGold)
        {
            return;
        }
        
        MGSound.instance.playEff("effect_etc_coin", 1, false);
        
        if (_lv10 != null)
        {
            _lv10();
        }

        OnShow(_pos, _eKind, _lv10, _lv100, _onEnd, _btnName);
    }

    public void OnClickLv100()
    {
        if (_priceLv100 > UserData._myRealGold)
        {
            return;
        }
        
        MGSound.instance.playEff("effect_etc_coin", 1, false);
        
        if (_lv100 != null)
        {
            _lv100();
        } 

        OnShow(_pos, _eKind, _lv10, _lv100, _onEnd, _btnName);
    }

    /// <summary>
    /// The guard keeps the per-frame close calls from Update from stacking fades. The end callback
    /// runs before the popup is deactivated.
    /// </summary>
    public void OnClose()
    {
        if (_bClosing)
            return;
        _bClosing = true;
        DOTween.To(() => _cg.alpha, x => _cg.alpha = x, 0f, 0.2f).OnComplete(() =>
        {
            if (_onEnd != null)
            {
                _onEnd();
            }
            _gameObject.SetActive(false);
        });
    }

    void Update()
    {
        // A click on empty space clears the selection, which closes the popup.
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            OnClose();
            return;
        }
        
        // The popup stays open while either offer button or the button that opened it is selected.
        if (EventSystem.current.currentSelectedGameObject.name == "10LvButton" || EventSystem.current.currentSelectedGameObject.name == "100LvButton" || EventSystem.current.currentSelectedGameObject.name == _btnName)
        {
            return;
        }
        
        OnClose();
    }
}
