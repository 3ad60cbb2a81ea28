/*
 * Keeps one building's saved upgrade state and shows it in the town. Bldg holds the level, timer
 * values and base costs copied from the building table, and derives each level's gold, wood,
 * jewel, time and stone cost by repeatedly applying the table's multipliers. Building is the scene
 * component that takes a Bldg in Init and chooses between two states. A pending end time shows a
 * construction skeleton and starts a 0.2-second gauge coroutine tagged with the building number.
 * Otherwise it shows the building's own Spine skin and animation for its level. When the gauge
 * finishes, the coroutine clears matching local-push flags and restores the building skin.
 */
using Spine.Unity;
using UnityEngine;
using System;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine.UI;

using Spine;

/// <summary>
/// Serializable save record for one building; the cost fields below are only placeholders until
/// CopyData overwrites them with table values.
/// </summary>
[Serializable]
public class Bldg
{
    public int _bldgNo;
    public string _bldgIndexName;

    public int _startTime;
    public int _endTime;

    /// <summary>
    /// Current level; every cost getter and skin name is derived from it, and SpineSetting clamps
    /// it to the table maximum.
    /// </summary>
    public int _upgradeCnt;

    public int _slotNo = -1;

    public int _needTime = 60;
    public int _needGold = 99999;
    public int _needWood = 1999;
    public int _needJewel = 1999;

    /// <summary>
    /// Both worker huts are free at level 0, and any building at or above the table's UpgradeCnt
    /// (when that is not -1) costs nothing.
    /// </summary>
    public int GetNeedGold()
    {
        var bldgData = GetBldgData();
        if ((bldgData.IndexName == "bldg_workerhut" && _upgradeCnt == 0) || (bldgData.IndexName == "bldg_workerhut_02" && _upgradeCnt == 0))
        {
            return 0;
        }
        if (bldgData.UpgradeCnt != -1 && _upgradeCnt >= bldgData.UpgradeCnt)
        {
            return 0;
        }

        // Above 9, each level's cost is rounded to the nearest hundred, with halves rounded up.
        // Example: base 1500 and MagnifyGold 1.5 at level 2 gives 22.5 → 23 → 2300, then 34.5 → 35
        // → 3500. A value of 9 or less is multiplied without rounding, and the final cast
        // truncates.
        float cost = _needGold;
        for (int i = 0; i < _upgradeCnt; i++)
        {
            if (cost > 9)
            {
                cost = (float)(Math.Round(cost * bldgData.MagnifyGold / 100.0, MidpointRounding.AwayFromZero) * 100.0);
            }
            else
            {
                cost *= bldgData.MagnifyGold;
            }
        }

        return (int)cost;
    }

    public int GetNeedWood()
    {
        var bldgData = GetBldgData();
        if ((bldgData.IndexName == "bldg_workerhut" && _upgradeCnt == 0) || (bldgData.IndexName == "bldg_workerhut_02" && _upgradeCnt == 0))
        {
            return 0;
        }
        if (bldgData.UpgradeCnt != -1 && _upgradeCnt >= bldgData.UpgradeCnt)
        {
            return 0;
        }


        // Same scheme as gold, but using MagnifyRes and rounding to the nearest ten. Example: 250
        // × 1.3 = 325 → 32.5 → 33 → 330 at level 1.
        double cost = _needWood;
        for (int i = 0; i < _upgradeCnt; i++)
        {
            if (cost > 9)
            {
                cost = Math.Round(cost * bldgData.MagnifyRes / 10.0, MidpointRounding.AwayFromZero) * 10.0;
            }
            else
            {
                cost *= bldgData.MagnifyRes;
            }
        }

        return (int)cost;
    }

    public int GetNeedJewel()
    {
        var bldgData = GetBldgData();

        if ((bldgData.IndexName == "bldg_workerhut" && _upgradeCnt == 0) || (bldgData.IndexName == "bldg_workerhut_02" && _upgradeCnt == 0))
        {
            return 0;
        }
        if (bldgData.UpgradeCnt != -1 && _upgradeCnt >= bldgData.UpgradeCnt)
        {
            return 0;
        }

        // Shares the wood multiplier and the rounding to tens.
        double cost = _needJewel;
        for (int i = 0; i < _upgradeCnt; i++)
        {
            if (cost > 9)
            {
                cost = Math.Round(cost * bldgData.MagnifyRes / 10.0, MidpointRounding.AwayFromZero) * 10.0;
            }
            else
            {
                cost *= bldgData.MagnifyRes;
            }
        }

        return (int)cost;
    }

    public int GetNeedTime()
    {
        var bldgData = GetBldgData();

        // The first worker hut takes a fixed 3 at level 0, and this check comes before the
        // instant-build flag, so that flag does not zero it.
        if (bldgData.IndexName == "bldg_workerhut" && _upgradeCnt == 0)
        {
            return 3;
        }
        if (bldgData.IndexName == "bldg_workerhut_02" && _upgradeCnt == 0)
        {
            return 0;
        }
        if (bldgData.UpgradeCnt != -1 && _upgradeCnt >= bldgData.UpgradeCnt)
        {
            return 0;
        }

        int cost = _needTime;
        int upgradeCnt = _upgradeCnt;
        // Level 0 is treated as 1, so the multiplier is applied at least once. Example: 60 with
        // MagnifyTime 1.5 gives 90 at levels 0 and 1, and 135 at level 2, truncating after each
        // step.
        if (upgradeCnt == 0)
        {
            upgradeCnt = 1;
        }
        
        for (int i = 0; i < upgradeCnt; i++)
        {
            cost = (int)(cost * bldgData.MagnifyTime);
        }

        // Instant build is checked only after the loop, so the computed value is discarded and 0
        // returned.
        if (UserData._buildInstantly == 1)
        {
            return 0;
        }

        return cost;
    }

    /// <summary>
    /// Stone is charged only for the first build, never for later upgrades.
    /// </summary>
    public int GetNeedStone()
    {
        if (_upgradeCnt == 0)
        {
            return GetBldgData().NeedStone;
        }

        return 0;
    }

    /// <summary>
    /// Copies only identity and base costs from the table row; the level, slot and timer fields are
    /// left as they are.
    /// </summary>
    public void CopyData(GameDataEditor.GDEBldgData bldgData)
    {
        _bldgIndexName = bldgData.IndexName;
        _bldgNo = bldgData.Index;
        _needTime = bldgData.Time;
        _needGold = bldgData.NeedGold;
        _needWood = bldgData.NeedWood;
        _needJewel = bldgData.NeedJewel;
    }

    public GameDataEditor.GDEBldgData GetBldgData()
    {
        return DBLoader.GetBldgData(_bldgNo);
    }

    /// <summary>
    /// Costs are read from the current _upgradeCnt, so calling this after the level is raised
    /// charges the next level's price.
    /// </summary>
    public void UpdateUserData()
    {
        GameSceneClass._gUiCurrency.UpdateGold(-GetNeedGold());
        GameSceneClass._gUiCurrency.UpdateWood(-GetNeedWood());
        GameSceneClass._gUiCurrency.UpdateJewel(-GetNeedJewel());
    }
}

public class Building : MonoBehaviour
{
    public Bldg _bldg;
    public RectTransform _rtGageBar;
    public Text _txtGageTime;
    public Text _txtName;
    public GameObject _goGage;
    public GameObject _goName;
    public SkeletonAnimation _spineBldg;

    /// <summary>
    /// Clearing the reference means the first OnEnable, before Init, skips setup.
    /// </summary>
    void Awake()
    {
        _bldg = null;
    }

    /// <summary>
    /// When a building already initialised is reactivated, it rebuilds its display from the stored
    /// Bldg.
    /// </summary>
    void OnEnable()
    {
        if (_bldg != null)
        {
            Init(_bldg);
            UpdateLevelText();
        }
    }

    /// <summary>
    /// The end time holds 0 or -1 when no construction is running. Any other value counts as in
    /// progress: the start time is reset to now and the gauge begins. Otherwise the finished skin
    /// is shown, with level 0 displayed as Lv_1.
    /// </summary>
    public void Init(Bldg bldg)
    {
        DontDestroyOnLoad(gameObject);
        
        _bldg = bldg;

        // The name label is visible only while UserTownData._uiActive is 0.
        if(UserTownData._uiActive == 0)
            _goName.SetActive(true);
        else
            _goName.SetActive(false);
        
        _txtName.text = string.Format("LV{0} {1}", _bldg._upgradeCnt, Global.getText(bldg.GetBldgData().IndexName));

        if (_bldg._endTime != 0 && _bldg._endTime != -1)
        {
            _bldg._startTime = Util.GetUnixTime();
            StartGage();
        }
        else
        {
            _goGage.SetActive(false);
            SpineSetting(_bldg.GetBldgData().IndexName, string.Format("Lv_{0}", _bldg._upgradeCnt != 0 ? _bldg._upgradeCnt : 1));
        }
    }
    
    /// <summary>
    /// Swaps the skeleton asset only when it differs, falling back to the "bldg_storage" entry for
    /// names not in the dictionary, such as "Construction".
    /// </summary>
    public void SpineSetting(string spineName, string skinName)
    {
        if (Global._spineBldgDic.ContainsKey(spineName))
        {
            if (_spineBldg.skeletonDataAsset != Global._spineBldgDic[spineName])
            {
                _spineBldg.skeletonDataAsset = Global._spineBldgDic[spineName];
            }
        }
        else
        {
            if (_spineBldg.skeletonDataAsset != Global._spineBldgDic["bldg_storage"])
            {
                _spineBldg.skeletonDataAsset = Global._spineBldgDic["bldg_storage"];
            }
        }
        
        // Writes the clamped level back into the shared Bldg, so later cost and label calls see it
        // too.
        if (_bldg.GetBldgData().UpgradeCnt != -1 && _bldg._upgradeCnt >= _bldg.GetBldgData().UpgradeCnt)
        {
            _bldg._upgradeCnt = _bldg.GetBldgData().UpgradeCnt;
        }

        if (spineName == "Construction")
        {
            _spineBldg.initialSkinName = "default";
        }
        else
        {
            _spineBldg.initialSkinName = skinName;
        }

        _spineBldg.AnimationName = "Idle";
       
        _spineBldg.loop = true;

        // After Initialize rebuilds the skeleton with the new asset and skin, the object is
        // toggled off and on to restart it.
        _spineBldg.Initialize(true);
        _spineBldg.gameObject.SetActive(false);
        _spineBldg.gameObject.SetActive(true);

        // The construction skeleton keeps the plain Idle animation; finished buildings get
        // per-type animation and scale.
        if (spineName == "Construction")
        {
            _spineBldg.AnimationName = "Idle";
        }
        else
        {
            BldgAniSetting();
        }

    }

    /// <summary>
    /// Each known building type sets its own scale and, for some types, a level-specific idle
    /// animation. Types not listed keep "Idle" and their current scale.
    /// </summary>
    private void BldgAniSetting()
    {
        if (_bldg.GetBldgData().IndexName == "bldg_lab")
        {
            // Levels below 4 use the fixed suffix 123 instead of the level number.
            _spineBldg.AnimationName = string.Format("Idle_Lv_{0}", _bldg._upgradeCnt >= 4 ? _bldg._upgradeCnt : 123);
            _spineBldg.transform.localScale = new Vector2(1.2f, 1.2f);

        }

        if (_bldg.GetBldgData().IndexName == "bldg_manatree")
        {
            _spineBldg.AnimationName = string.Format("Idle_Lv_{0}", _bldg._upgradeCnt != 0 ? _bldg._upgradeCnt : 1);
            _spineBldg.transform.localScale = new Vector2(1.1f, 1.1f);
        }

        if (_bldg.GetBldgData().IndexName == "bldg_barrack")
        {
            _spineBldg.AnimationName = string.Format("Idle_Lv_{0}", _bldg._upgradeCnt != 0 ? _bldg._upgradeCnt : 1);
            _spineBldg.transform.localScale = new Vector2(1.3f, 1.3f);
        }

        if (_bldg.GetBldgData().IndexName == "bldg_forge")
        {
            // At or above the table maximum the forge plays "Fx_Smithy"; below it, it keeps
            // "Idle".
            if (_bldg._upgradeCnt >= _bldg.GetBldgData().UpgradeCnt)
            {
                _spineBldg.AnimationName = "Fx_Smithy";
            }

            _spineBldg.transform.localScale = new Vector2(1.1f, 1.1f);
        }

        if (_bldg.GetBldgData().IndexName == "bldg_workerhut")
        {
            _spineBldg.AnimationName = string.Format("Idle_Lv_{0}", _bldg._upgradeCnt >= 4? _bldg._upgradeCnt : 123);
            _spineBldg.transform.localScale = new Vector2(1.3f, 1.3f);
        }

        if (_bldg.GetBldgData().IndexName == "bldg_townhall")
        {
            _spineBldg.AnimationName = string.Format("Idle_Lv_{0}", _bldg._upgradeCnt != 0 ? _bldg._upgradeCnt : 1);
            _spineBldg.transform.localScale = new Vector2(1.4f, 1.4f);
        }

        if (_bldg.GetBldgData().IndexName == "bldg_guild")
        {
            _spineBldg.transform.localScale = new Vector2(1.3f, 1.3f);
        }

        if (_bldg.GetBldgData().IndexName == "bldg_storage")
        {
            _spineBldg.transform.localScale = new Vector2(1.1f, 1.1f);
        }
    }
    
    /// <summary>
    /// The coroutine tag "Gage_Bldg_{number}" is what UpdateGage later uses to kill itself, so two
    /// buildings with the same number would share a tag.
    /// </summary>
    public void StartGage()
    {
        _goGage.SetActive(true);
        GageSetting();
        SpineSetting("Construction", "default");
        MGSound._instance.playEff("building", 1);
        Timing.RunCoroutine(UpdateGage(), string.Format("Gage_Bldg_{0}", _bldg._bldgNo));
        
        GameSceneClass._gLobbyUiRoot.TownLocalPushCheck();
    }

    private void GageSetting()
    {
        // Example: with a need time of 90 and 30 seconds remaining, percent is 1 − 30/90 ≈ 0.667,
        // so the bar is about 153 of its full 230 units wide.
        int remainTime = _bldg._endTime - _bldg._startTime;
        float percent = 1 - (float)remainTime / _bldg.GetNeedTime();

        _rtGageBar.sizeDelta = new Vector2(230f * percent, _rtGageBar.sizeDelta.y);
        _txtGageTime.text = string.Format("{0}", Util.GetReplaceTime(remainTime));
    }

    public void UpdateLevelText()
    {
        _txtName.text = string.Format("LV{0} {1}", _bldg._upgradeCnt, Global.getText(_bldg.GetBldgData().IndexName));
    }

    /// <summary>
    /// Recomputes the remaining time from the stored start and end times every 0.2 seconds and
    /// redraws the bar and label.
    /// </summary>
    private IEnumerator<float> UpdateGage()
    {
        while (true)
        {
            int remainTime = _bldg._endTime - _bldg._startTime;
            float percent = 1 - (float)remainTime / _bldg.GetNeedTime();

            _txtGageTime.text = string.Format("{0}", Util.GetReplaceTime(remainTime));
            _rtGageBar.sizeDelta = new Vector2(230f * percent, _rtGageBar.sizeDelta.y);

            // Completes when the remaining time goes negative, or at once under instant build,
            // except for the first worker hut at level 0.
            if (remainTime < 0 || (UserData._buildInstantly == 1 &&  !(_bldg.GetBldgData().IndexName == "bldg_workerhut" && _bldg._upgradeCnt == 0)))
            {

                if (UserData._bldgLocalPush != 0)
                {
                    // Clears the saved pending-push building only when it is this building, and
                    // persists the change.
                    if (UserData._bldgLocalPush == _bldg._bldgNo)
                    {
                        UserData._bldgLocalPush = 0;
                        PlayerPrefEx.setInt("_bldgLocalPush", UserData._bldgLocalPush);
                    }
                }

                // Building number 0 also owns the separate hall push flag.
                if (_bldg._bldgNo == 0 && UserData._hallLocalPush != 0)
                {
                    UserData._hallLocalPush = 0;
                    PlayerPrefEx.setInt("_hallLocalPush", UserData._hallLocalPush);
                }

                GameSceneClass._gLobbyUiRoot.TownLocalPushCheck();

                // Storage buildings refresh the wood and jewel displays with a zero change.
                if (_bldg.GetBldgData().BldgType == "storage")
                {
                    GameSceneClass._gUiCurrency.UpdateJewel(0);
                    GameSceneClass._gUiCurrency.UpdateWood(0);
                }
                
                // Kills this coroutine by its tag, and the break ends the loop in the same pass.
                Timing.KillCoroutines(string.Format("Gage_Bldg_{0}", _bldg._bldgNo));
                
                _goGage.SetActive(false);
                
                SpineSetting(_bldg.GetBldgData().IndexName, string.Format("Lv_{0}", _bldg._upgradeCnt != 0 ? _bldg._upgradeCnt : 1));
                break;
            }
            yield return MovementEffects.Timing.WaitForSeconds(0.2f);
        }
    }
}
