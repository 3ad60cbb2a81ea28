/*
 * Builds a scrolling list of upgrade cells for the building in _bldg, taken from DBLoader.bldgDts
 * rows whose BldgType matches that building. Tab 1 lists "upgrade" rows and tab 2 lists "upgrade2"
 * rows. Each cell is then gated by NeedLevelCheck and finished by CellSetting, and both mark a
 * cell unavailable by giving its buy button the cell's gray sprite. OnClickCell treats that gray
 * sprite as the lock, records the purchase in UserTownData or the hero data, then CellReset runs
 * both checks again on every cell and the base popup refreshes its own texts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.Purchasing;
using DataInfos;
using DG.Tweening;

public class UITownSidePopup : MonoBehaviour {
    public UITownBasePopup _basePopup;

    public GameObject _tabObj1;
    public GameObject _tabObj2;
    public GameObject _tabObj3;

    public ScrollRect _scroll;
    public GameObject _goCellClone;

    public List<GameObject> _cellList = new List<GameObject>();

    public Bldg _bldg;
    /// <summary>
    /// Position of the next displayed cell while MakeCells runs, passed to NeedLevelCheck as its
    /// index; it is reset to 0 when the build ends.
    /// </summary>
    int _cellCnt = 0;
    /// <summary>
    /// Tab whose rows are listed; only TabColor reads it.
    /// </summary>
    int _tabNo = 1;

    /// <summary>
    /// _bldg must already be assigned, because MakeCells reads its data at once; the popup always
    /// opens on tab 1.
    /// </summary>
    public void Init(UITownBasePopup basePopup) {
        _basePopup = basePopup;

        MakeCells();
    }

    /// <summary>
    /// Tab 2 is drawn at full white with tab 1 dimmed to 60% gray; any other tab value draws the
    /// reverse.
    /// </summary>
    public void TabColor() {
        if(_tabNo == 2) {
            _tabObj1.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
            _tabObj2.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        } else {
            _tabObj1.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            _tabObj2.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
        }
    }
    /// <summary>
    /// Rebuilds the cell list for the given tab and rewires both tab buttons so that each click
    /// rebuilds with its own tab number.
    /// </summary>
    void MakeCells(int tab=1) {
        _tabNo = tab;
        // Listeners are cleared before they are added, so repeated rebuilds do not stack handlers
        // that would run MakeCells several times per click.
        _tabObj1.GetComponent<Button>().onClick.RemoveAllListeners();
        _tabObj2.GetComponent<Button>().onClick.RemoveAllListeners();
        
        _tabObj1.GetComponent<Button>().onClick.AddListener(() => {
            MakeCells(1);
        });
        _tabObj2.GetComponent<Button>().onClick.AddListener(() => {
            MakeCells(2);
        });
        TabColor();

        // Both tabs start hidden and appear only when the loop meets an "upgrade2" row for this
        // building type, whichever tab is active.
        _tabObj1.SetActive(false);
        _tabObj2.SetActive(false);

        // Old cells are destroyed before the rebuild so that cells do not pile up across tab
        // switches.
        if (_cellList.Count != 0) {
            for (int i = 0; i < _cellList.Count; i++) {
                Destroy(_cellList[i]);
            }
        }
        _cellList.Clear();
        
        for (int i = 0; i < DBLoader.bldgDts.Count; i++) {
            GDEBldgData dt = DBLoader.bldgDts[i];
            GDEBldgData firstCellDt = null;

            // Rows match on BldgType, not IndexName, so every upgrade row of that building type
            // becomes a candidate, filtered by the requested tab.
            if (dt.BldgType == _bldg.GetBldgData().BldgType && dt.Type == "upgrade") {
                if (tab==1)
                    firstCellDt = dt;
            } else if(dt.BldgType == _bldg.GetBldgData().BldgType && dt.Type == "upgrade2") {
                if (tab == 2)
                     firstCellDt = dt;
                _tabObj1.SetActive(true);
                _tabObj2.SetActive(true);
            }
            
            if (firstCellDt != null) {
                // These three rows never get a cell, and the continue also skips the _cellCnt
                // increment, so the index counts shown cells only.
                if(firstCellDt.IndexName == "bldg_forge_07" || firstCellDt.IndexName == "bldg_guild_01"
                    || firstCellDt.IndexName == "bldg_guild_02") {
                    continue;
                }
                GameObject cell = GameObject.Instantiate<GameObject>(_goCellClone);
                Transform cellTs = cell.transform;
                // Reparenting keeps the world transform by default, so the local scale is set back
                // to one to stop the cell inheriting a skewed size.
                cellTs.SetParent(_scroll.content);
                cellTs.localScale = Vector3.one;

                UITownCell cellCs = cellTs.GetComponent<UITownCell>();
                cellCs.MakeCell(firstCellDt, _bldg);
                // Leaves OnClickCell as the only runtime listener on this cell's buy button.
                cellCs._btnBuy.onClick.RemoveAllListeners();
                cellCs._btnBuy.onClick.AddListener(()=> {
                    OnClickCell(cellCs);
                });
                _cellList.Add(cell);
                cell.SetActive(true);

                // NeedLevelCheck runs before CellSetting, so changes CellSetting makes to the same
                // objects, such as the barrack max state, win.
                NeedLevelCheck(_cellCnt, cellCs);
                CellSetting(cellCs);

                _cellCnt++;

            }
        }

        _cellCnt = 0;
    }

    /// <summary>
    /// Refreshes the texts of every existing cell, then reapplies both checks. The list index i is
    /// the same index MakeCells gave each cell, because cells were added in display order.
    /// </summary>
    public void CellReset() {
        for (int i = 0; i < _cellList.Count; i++) {
            UITownCell cell = _cellList[i].GetComponent<UITownCell>();
            cell.NeedTextSetting();
            cell.NeedCheck();
            cell.DescTextSetting();

            NeedLevelCheck(i, cell);
            CellSetting(cell);
        }
    }

    /// <summary>
    /// For manatree and lab, the cell at index n needs building level n+1. For example, with
    /// _upgradeCnt 2, the cells at index 0 and 1 show their cost, while index 2 shows "LV3" plus
    /// the need text and turns gray.
    /// </summary>
    void NeedLevelCheck(int idx, UITownCell cell) {
        if (_bldg.GetBldgData().BldgType == "manatree" || _bldg.GetBldgData().BldgType == "lab") {
            cell._needGroupObj.SetActive(_bldg._upgradeCnt >= (idx + 1));
            cell._needLevelObj.SetActive(_bldg._upgradeCnt < (idx + 1));

            if (_bldg._upgradeCnt < (idx + 1)) {
                cell._txtNeedLevel.text = string.Format("LV{0} {1}", (idx + 1), Global.getText("UI_NeedUpgrade"));
                cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;
            }
        } else if(_bldg.GetBldgData().BldgType == "barrack" && cell._upgradeData.Type=="upgrade2") {
            if (_bldg._upgradeCnt < 2) {
                cell._needGroupObj.SetActive(false);
                cell._needLevelObj.SetActive(true);
                cell._txtNeedLevel.text = string.Format("LV{0} {1}", 2, Global.getText("UI_NeedUpgrade"));
                cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;
            } else {
                string needIndexName = string.Empty;
                switch (cell._upgradeData.IndexName) {
                    case "bldg_barrack_04":
                        return;
                    case "bldg_barrack_05":
                        needIndexName = "bldg_barrack_01";
                        break;
                    case "bldg_barrack_06":
                        needIndexName = "bldg_barrack_02";
                        break;
                    case "bldg_barrack_07":
                        needIndexName = "bldg_barrack_03";
                        break;
                }

                if (UserTownData.GetUpgradeCnt(needIndexName) <= 0) {
                    cell._needGroupObj.SetActive(false);
                    cell._needLevelObj.SetActive(true);
                    cell._txtNeedLevel.text = string.Format("{0} {1}", Global.getText(needIndexName), Global.getText("UI_Need_Desc"));
                    cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;
                }
            }
        } else { 
            // Every other building uses the generic gate, which only checks whether the building
            // exists yet.
            NeedLevel(cell);
        }

        // The guild 04 and 05 cells are always locked with the "coming" text, overriding whatever
        // the branches above set.
        if(cell._upgradeData.IndexName == "bldg_guild_05" || cell._upgradeData.IndexName == "bldg_guild_04") {
            cell._needGroupObj.SetActive(false);
            cell._needLevelObj.SetActive(true);
            cell._txtNeedLevel.text = Global.getText("UI_Lobby_Comming");
            cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;
        }
    }

    /// <summary>
    /// Sets the count text and the max state, with three cases: worker huts, uncapped upgrades
    /// (UpgradeCnt -1) and capped upgrades.
    /// </summary>
    void CellSetting(UITownCell cell) {
        // A worker hut cell is capped by the building's own level. For example, with a building
        // level of 3 and a cell count of 3, it shows "3/3", grays out and shows the max layout. At
        // building level 0 it never maxes here, but NeedLevel has already grayed it.
        if (_bldg.GetBldgData().BldgType == "workerhut") {
            cell._txtUpCnt.text = string.Format("{0}/{1}", cell._upgradeCnt, _bldg._upgradeCnt);
            if (_bldg._upgradeCnt != 0 && _bldg._upgradeCnt<=cell._upgradeCnt) {
                cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;
                cell._needGroupObj.SetActive(false);
                cell._maxLaoutObj.SetActive(true);
            }
        } else if(cell._upgradeData.UpgradeCnt==-1) {
            cell._txtUpCnt.text = string.Format("+{0}", cell._upgradeCnt);

            // Once a guild hire has happened (count not 0), the cell is grayed and its name and
            // description turn into the hired message for that hero kind.
            if (_bldg.GetBldgData().IndexName == "bldg_guild") {
                cell._txtUpCnt.text = string.Empty;
                if (cell._upgradeCnt != 0) {
                    cell._txtPercentVal.gameObject.SetActive(true);
                    cell._txtPercentVal.text = string.Empty;
                    cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;

                    cell._txtDesc.text = Global.getText("UI_Unit_Get");

                    // Picks the hero name for guild 01, 02 or 03; other guild rows leave it empty.
                    string unitKindName = string.Empty;
                    if(cell._upgradeData.IndexName == "bldg_guild_01") {
                        unitKindName = Global.getText("UI_Hero_Name_Archer");
                    }

                    if (cell._upgradeData.IndexName == "bldg_guild_02") {
                        unitKindName = Global.getText("UI_Hero_Name_Monk");
                    }

                    if (cell._upgradeData.IndexName == "bldg_guild_03") {
                        unitKindName = Global.getText("UI_Hero_Name_FrostMage");
                    }

                    cell._txtDesc.text = Global.getText("UI_Unit_Get02_Desc");
                    cell._txtName.text = string.Format(Global.getText("UI_Unit_Get02"), unitKindName);
                    cell._needGroupObj.SetActive(false);
                }
            }
        } else {
            // A capped upgrade is maxed once its count reaches UpgradeCnt, for example 5 of 5.
            if (cell._upgradeCnt >= cell._upgradeData.UpgradeCnt) {
                cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;
                cell._needGroupObj.SetActive(false);
                cell._maxLaoutObj.SetActive(true);
            }
 
            cell._txtUpCnt.text = string.Format("{0}/{1}", cell._upgradeCnt, cell._upgradeData.UpgradeCnt);
        }

        // When a barrack 01, 02 or 03 cell is capped, it shows the "UI_Unit_Get" text in the need
        // area instead of the max layout, and its lock icon is hidden.
        if(cell._upgradeData.IndexName == "bldg_barrack_01" || cell._upgradeData.IndexName == "bldg_barrack_02" || cell._upgradeData.IndexName == "bldg_barrack_03") {
            if (cell._upgradeCnt >= cell._upgradeData.UpgradeCnt)
            {
                cell._needGroupObj.SetActive(false);
                cell._needLevelObj.SetActive(true);
                cell._maxLaoutObj.SetActive(false);
                cell._txtNeedLevel.text = Global.getText("UI_Unit_Get");
                cell._imgLock.gameObject.SetActive(false);
                cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;
            }
        }
    }

    /// <summary>
    /// While the building is unbuilt (level 0), the cell is grayed with the "UI_Need_Bldg" text.
    /// Otherwise only the need-level object is hidden, and the sprite is left as it is.
    /// </summary>
    void NeedLevel(UITownCell cell) {
        if (_bldg._upgradeCnt == 0) {
            cell._btnBuy.GetComponent<Image>().sprite = cell._btnGray;

            cell._txtNeedLevel.text = Global.getText("UI_Need_Bldg");
            cell._needGroupObj.SetActive(false);
            cell._needLevelObj.SetActive(true);
            
        } else
            cell._needLevelObj.SetActive(false);
    }

    //클릭
    public virtual void OnClickCell(UITownCell cell) {
        // The gray sprite is the sole availability flag, so any check above that grays a cell also
        // blocks its purchase here.
        if (cell._btnBuy.GetComponent<Image>().sprite == cell._btnGray) {
            return;
        }

        // Barrack 02 has one more condition, gate level 3, which is checked only at click time and
        // shown through the town notice.
        if(cell._upgradeData.IndexName == "bldg_barrack_02" && UserData._GateLevel < 3) {
            GameSceneClass._gTownUiRoot.ShowNoti();
            Debug.Log("거점 3레벨 필요 합니다.@@@@@@@@@@@@@@@@@@@@@@");
            return;
        }

        // Forge purchases raise the hero attack maximum for that row to the current count plus
        // one, instead of calling SetUpgradeCnt.
        if (_bldg.GetBldgData().BldgType == "forge") {
            UserTownData.SetHeroAttackMaxCnt(cell._upgradeData.IndexName, cell._upgradeCnt + 1);
        } else if(_bldg.GetBldgData().IndexName == "bldg_guild") {
            // Each guild hire adds the HeroData entry if it is missing and marks it owned. It then
            // saves the whole dictionary under "_myHeroData" and rebuilds the lobby hero views so
            // they show the new hero.
            if(cell._upgradeData.IndexName == "bldg_guild_01") {
                HeroData data = new HeroData(ePrefabs.Archer);
                if (!UserData._myHeroData.ContainsKey(data._myKind))
                    UserData._myHeroData.Add(data._myKind, data);

                UserData._myHeroData[ePrefabs.Archer]._bOwned = true;
                PlayerPrefEx.setDic<ePrefabs, HeroData>("_myHeroData", UserData._myHeroData);

                Debug.Log("-------아처 고용 완료");

                GameSceneClass._gLobbyUiRoot.InitHerosUiData();
                GameSceneClass._gLobbyUiRoot.heroConViewObj.initHeroView();
            }

            if (cell._upgradeData.IndexName == "bldg_guild_02") {
                HeroData data = new HeroData(ePrefabs.Monk);
                if (!UserData._myHeroData.ContainsKey(data._myKind))
                    UserData._myHeroData.Add(data._myKind, data);

                UserData._myHeroData[ePrefabs.Monk]._bOwned = true;
                PlayerPrefEx.setDic<ePrefabs, HeroData>("_myHeroData", UserData._myHeroData);

                Debug.Log("-------몽크 고용 완료");

                GameSceneClass._gLobbyUiRoot.InitHerosUiData();
                GameSceneClass._gLobbyUiRoot.heroConViewObj.initHeroView();
            }

            if (cell._upgradeData.IndexName == "bldg_guild_03") {
                HeroData data = new HeroData(ePrefabs.FrostMage);
                if (!UserData._myHeroData.ContainsKey(data._myKind))
                    UserData._myHeroData.Add(data._myKind, data);

                UserData._myHeroData[ePrefabs.FrostMage]._bOwned = true;
                PlayerPrefEx.setDic<ePrefabs, HeroData>("_myHeroData", UserData._myHeroData);

                Debug.Log("-------냉기법사 고용 완료");

                GameSceneClass._gLobbyUiRoot.InitHerosUiData();
                GameSceneClass._gLobbyUiRoot.heroConViewObj.initHeroView();
            }

            // Guild counts advance by the row's UpgradeVal, truncated to int, rather than by one.
            UserTownData.SetUpgradeCnt(cell._upgradeData.IndexName, cell._upgradeCnt + (int)cell._upgradeData.UpgradeVal);
        } else {
            UserTownData.SetUpgradeCnt(cell._upgradeData.IndexName, cell._upgradeCnt+1);
        }

		// Worker hut purchases also play the hire sound and refresh the worker UI.
		if(cell._upgradeData.IndexName.Contains("bldg_workerhut")){
			// sound feedback
			MGSound._instance.playEff("hire_worker", 1f);
            GameSceneClass._gTownSubUi.UpdateWorkerUI();
            GameSceneClass._gTownSubUi.SoundVolum(true);
		}

        // The cell updates itself first, then CellReset reapplies every gate so that cells
        // unlocked by this purchase become available.
        cell.Buy();
        CellReset();

        _basePopup.NeedTextSetting();
        _basePopup.TextSetting();
        _basePopup.CheckTextColor();

        if (_bldg.GetBldgData().BldgType == "workerhut") {
            // Passes one less than the cell's count as it stands after Buy and CellReset.
            GameSceneClass._gTownUiRoot.MakeWorkerObj(cell._upgradeData.IndexName, cell._upgradeCnt - 1);
        }

        MGSound.instance.playEff("effect_etc_coin");
        Debug.Log("구매 가능");
    }
}
