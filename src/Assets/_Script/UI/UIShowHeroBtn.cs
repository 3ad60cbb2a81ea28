/*
 * Shows one hero's card in the lobby and runs its level-up, enhance, equip and remove actions. The
 * hero is always taken from the GameObject's name, which must parse as an ePrefabs member, and
 * every action writes to the shared UserData._myHeroData entry for that hero and saves it through
 * PlayerPrefEx. After a change, updateHeroData redraws the lock overlay, the buttons and the
 * stats. The multi-level button overlay (GameSceneClass._gLevelUpBtn) calls back into
 * OnCallbackLv10, OnCallbackLv100 and OnCallBackEnd, and a visible detail popup is refreshed after
 * each level change.
 */
using System;
using System.Text;
using GameDataEditor;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UIShowHeroBtn : MonoBehaviour
{
	private StringBuilder _mySb;

	private ePrefabs eHeroName;

	public Text attackPowerText;

	public Text levelText;

	public Text enhanceLvText;

	public Text _txtName;

	public Text _txtNeedStone;

	public GameObject levelupOnBtnObj;

	public GameObject equipBtnObj;

	public GameObject removeBtnObj;

	public GameObject fixedBtnObj;

	public Button _btnEnhanceUp;

	public Text levelupOnCostText;

	public Sprite _sprGrayBtn;

	public Sprite _sprGreenBtn;

	/// <summary>
	/// Holds the stats for the current hero and level; it is rebuilt by getCharDB and initData on
	/// every updateHeroData call.
	/// </summary>
	private MyCharacterData _myHeroDt;

	private int myLv;

	private int levelupCost;

	private int heroEnhanceLv;

	/// <summary>
	/// Counts single level-up clicks since the multi-level overlay last ended; OnCallBackEnd resets
	/// it to 0.
	/// </summary>
	private int _btnCnt;

	private UIHeroDetailPopup detailPopupObj;

	public GameObject lockObj;

	public Button lockHeroBtn;

	public Text lockNameText;

	public Text lockDetailText;

	/// <summary>
	/// Set while a lock-button click is being handled; a timer clears it 0.3 seconds after each
	/// click, so repeated taps are ignored.
	/// </summary>
	private bool _lockBtn;

	public GameObject _goStoneLock;

	public Text _txtStoneLock;

	private void Awake()
	{
		_mySb = new StringBuilder();
		_myHeroDt = new MyCharacterData();
		detailPopupObj = GameSceneClass._gLobbyUiRoot.heroDetailPopupObj.GetComponent<UIHeroDetailPopup>();
		_btnEnhanceUp.onClick.AddListener(delegate
		{
			OnClickEnhanceUp();
		});
		lockHeroBtn.onClick.AddListener(delegate
		{
			OnClickLockHero();
		});
		// The lock overlay starts visible; updateHeroData hides it once the hero is owned and
		// never shows it again.
		lockObj.SetActive(true);
		_goStoneLock.SetActive(!UserStageData._stageDataList[49]._clear);
		// The stone-lock text names the stage at index stageDts.Count, using the Korean name only
		// when the system language is "KOR".
		GDEStageData stageData = DBLoader.GetStageData(DBLoader.stageDts.Count);
		_txtStoneLock.text = string.Format(Global.getText("UI_Stage_09"), Util.GetSystemLanguage() != "KOR" ? stageData.StageIndexENG : stageData.StageIndexKOR);
	}

	private void OnEnable()
	{
		// updateHeroData parses the object's name with Enum.Parse, so objects whose name contains
		// this text are not refreshed here.
		if (!name.Contains("NewHeroUx"))
		{
			updateHeroData();
		}
	}

	public void InitHeroData(ePrefabs eSpineName)
	{
		// The hero comes from the object's name; eSpineName only selects the skeleton asset below.
		eHeroName = (ePrefabs)Enum.Parse(typeof(ePrefabs), gameObject.name);
		fixedBtnObj.SetActive(false);
		_txtName.text = Global.getText($"UI_Hero_Name_{eHeroName}");
		if (levelupOnBtnObj != null)
		{
			// Listeners are cleared first so repeated InitHeroData calls don't add duplicate
			// handlers.
			levelupOnBtnObj.GetComponent<Button>().onClick.RemoveAllListeners();
			levelupOnBtnObj.GetComponent<Button>().onClick.AddListener(delegate
			{
				btnLevelUp();
			});
			levelupOnCostText = levelupOnBtnObj.transform.Find("moneyText").GetComponent<Text>();
		}
		if (equipBtnObj != null)
		{
			equipBtnObj.SetActive(false);
			equipBtnObj.GetComponent<Button>().onClick.RemoveAllListeners();
			equipBtnObj.GetComponent<Button>().onClick.AddListener(delegate
			{
				btnClickEquip();
			});
			// Paladin can't be equipped or removed, so both buttons are disabled and the fixed
			// marker is shown instead.
			if (eHeroName.Equals(ePrefabs.Paladin))
			{
				equipBtnObj.GetComponent<Button>().interactable = false;
				fixedBtnObj.SetActive(true);
			}
		}
		if (removeBtnObj != null)
		{
			removeBtnObj.SetActive(false);
			removeBtnObj.GetComponent<Button>().onClick.RemoveAllListeners();
			removeBtnObj.GetComponent<Button>().onClick.AddListener(delegate
			{
				btnClickRemove();
			});
			if (eHeroName.Equals(ePrefabs.Paladin))
			{
				removeBtnObj.GetComponent<Button>().interactable = false;
				fixedBtnObj.SetActive(true);
			}
		}
		updateHeroData();
		SkeletonGraphic heroSkeleton = gameObject.transform.Find("Frame/IMG_Icon/Hero").GetComponent<SkeletonGraphic>();
		heroSkeleton.startingAnimation = "Idle";
		heroSkeleton.startingLoop = true;
		heroSkeleton.skeletonDataAsset = Global._SSdDic[eSpineName.ToString()];
		heroSkeleton.Initialize(true);
		heroSkeleton.gameObject.SetActive(false);
		heroSkeleton.gameObject.SetActive(true);
		// This name is passed to the level-up overlay in ShowLevelUpBtn as the button's
		// identifier.
		levelupOnBtnObj.name = $"BTN_{eHeroName}";
	}

	public void updateHeroData()
	{
		eHeroName = (ePrefabs)Enum.Parse(typeof(ePrefabs), gameObject.name);
		if (UserData._myHeroData[eHeroName]._bOwned)
		{
			lockObj.SetActive(false);
		}
		lockNameText.text = Global.getText($"UI_Hero_Name_{eHeroName}");
		lockDetailText.text = string.Empty;
		// If several stages reward this hero, the last match sets the text; with no match the
		// fallback text below is used.
		for (int i = 0; i < DBLoader.stageDts.Count; i++)
		{
			if (gameObject.name == DBLoader.stageDts[i].StageRewardHero)
			{
				lockDetailText.text = string.Format(Global.getText("UI_Stage_09"), Util.GetSystemLanguage() != "KOR" ? DBLoader.stageDts[i].StageIndexENG : DBLoader.stageDts[i].StageIndexKOR);
			}
		}
		if (lockDetailText.text.Length == 0)
		{
			lockDetailText.text = Global.getText("UI_LockButtonText2");
		}
		_myHeroDt.getCharDB(eHeroName.ToString());
		myLv = UserData._myHeroData[eHeroName]._myLv;
		_myHeroDt.initData(myLv, UserData._myHeroData[eHeroName]._enhanceLv, 0, 0, eHeroName);
		// Must run before refreshStatText, which writes the levelupCost value that this call
		// loads.
		refreshPriceColorText();
		// A _myDeckNum greater than 0 means the hero is in the deck, so Remove is offered instead
		// of Equip.
		if (UserData._myHeroData[eHeroName]._myDeckNum > 0)
		{
			equipBtnObj.SetActive(false);
			removeBtnObj.SetActive(true);
		}
		else
		{
			removeBtnObj.SetActive(false);
			equipBtnObj.SetActive(true);
		}
		if (eHeroName == ePrefabs.Paladin)
		{
			equipBtnObj.SetActive(false);
			removeBtnObj.SetActive(false);
			fixedBtnObj.SetActive(true);
		}
		refreshStatText();
		SetEnhanceUI();
	}

	public void updateHeroData2()
	{
		eHeroName = (ePrefabs)Enum.Parse(typeof(ePrefabs), gameObject.name);
	}

	public void refreshPriceColorText()
	{
		levelupCost = UserData._myHeroData[eHeroName]._levelUpCost;
		// The button is grayed and the cost turns red when gold is zero or less, or below the
		// cost.
		if (UserData._myRealGold <= 0.0 || UserData._myRealGold < levelupCost)
		{
			levelupOnBtnObj.GetComponent<Button>().image.sprite = MGRes.instance._grayBtn;
			levelupOnCostText.color = Color.red;
		}
		else
		{
			levelupOnBtnObj.GetComponent<Button>().image.sprite = MGRes.instance._greenBtn;
			levelupOnCostText.color = Color.white;
		}
		// At the level cap from GetStageLimitIdx(true), "MAX" replaces the cost whatever the gold.
		if (UserData._myHeroData[eHeroName]._myLv >= Util.GetStageLimitIdx(true))
		{
			levelupOnCostText.color = Color.red;
			levelupOnCostText.text = "MAX";
			levelupOnBtnObj.GetComponent<Button>().image.sprite = MGRes.instance._grayBtn;
		}
	}

	public void refreshStatText()
	{
		heroEnhanceLv = UserData._myHeroData[eHeroName]._enhanceLv;
		_mySb.Remove(0, _mySb.Length);
		_mySb.AppendFormat("{0}", _myHeroDt.getAttackDamage().ToString("##.#"));
		enhanceLvText.text = heroEnhanceLv.ToString();
		attackPowerText.text = Util.GetNumberByKMBT(_myHeroDt.getAttackDamage());
		levelText.text = UserData._myHeroData[eHeroName]._myLv.ToString();
		levelupOnCostText.text = Util.GetNumberByKMBT(levelupCost);
		// The cap check is repeated because the cost text was just overwritten above.
		if (UserData._myHeroData[eHeroName]._myLv >= Util.GetStageLimitIdx(true))
		{
			levelupOnCostText.color = Color.red;
			levelupOnCostText.text = "MAX";
			levelupOnBtnObj.GetComponent<Button>().image.sprite = MGRes.instance._grayBtn;
		}
	}

	private void btnLevelUp()
	{
		// Returns without acting when gold is short or the hero is already at the level cap.
		if (!(UserData._myRealGold >= levelupCost) || UserData._myHeroData[eHeroName]._myLv >= Util.GetStageLimitIdx(true))
		{
			return;
		}
		MGSound.instance.playEff("effect_etc_coin");
		_btnCnt++;
		GameSceneClass._gUiCurrency.UpdateGold(-levelupCost);
		UserData._myHeroData[eHeroName]._myLv++;
		int myLv = UserData._myHeroData[eHeroName]._myLv;
		// While still under the cap, the multi-level overlay opens at this button; at the cap it
		// is closed.
		if (myLv < Util.GetStageLimitIdx(true))
		{
			ShowLevelUpBtn();
		}
		else
		{
			GameSceneClass._gLevelUpBtn.OnClose();
		}
		if (detailPopupObj != null && detailPopupObj.gameObject.activeSelf)
		{
			UICursorData._pickHeroName = eHeroName;
			detailPopupObj.setHeroEnDt();
			detailPopupObj.refreshHeroPopupData(null, true);
		}
		// Cost uses the new level: with CostFirst 100, CostIncrease 10 and new level 5, the cost
		// is 100 + 10 × 4 = 140.
		levelupCost = DBLoader.upgradeDts[5].CostFirst + DBLoader.upgradeDts[5].CostIncrease * (myLv - 1);
		UserData._myHeroData[eHeroName]._levelUpCost = levelupCost;
		PlayerPrefEx.setDic("_myHeroData", UserData._myHeroData);
		GameSceneClass._gLobbyUiRoot.RefreshBoardTextColor();
		updateHeroData();
	}

	/// <summary>
	/// Adds plusLv levels with no gold or cap check; the callers charge the gold themselves before
	/// calling it.
	/// </summary>
	public void LevelUp(int plusLv)
	{
		UserData._myHeroData[eHeroName]._myLv += plusLv;
		int myLv = UserData._myHeroData[eHeroName]._myLv;
		if (detailPopupObj != null && detailPopupObj.gameObject.activeSelf)
		{
			UICursorData._pickHeroName = eHeroName;
			detailPopupObj.setHeroEnDt();
			detailPopupObj.refreshHeroPopupData(null, true);
		}
		// Same cost formula as btnLevelUp, based on the level after the increase.
		levelupCost = DBLoader.upgradeDts[5].CostFirst + DBLoader.upgradeDts[5].CostIncrease * (myLv - 1);
		UserData._myHeroData[eHeroName]._levelUpCost = levelupCost;
		PlayerPrefEx.setDic("_myHeroData", UserData._myHeroData);
		GameSceneClass._gLobbyUiRoot.RefreshBoardTextColor();
		updateHeroData();
	}

	public void ShowLevelUpBtn()
	{
		GameSceneClass._gLevelUpBtn.OnShow(levelupOnBtnObj.transform.position, eHeroName, delegate
		{
			OnCallbackLv10();
		}, delegate
		{
			OnCallbackLv100();
		}, delegate
		{
			OnCallBackEnd();
		}, levelupOnBtnObj.name);
	}

	private void OnCallBackEnd()
	{
		_btnCnt = 0;
	}

	private void OnCallbackLv10()
	{
		GameSceneClass._gUiCurrency.UpdateGold(-GameSceneClass._gLevelUpBtn._priceLv10);
		LevelUp(GameSceneClass._gLevelUpBtn._upCnt10);
		// The overlay stays open only when this option grants exactly 10 levels.
		if (GameSceneClass._gLevelUpBtn._upCnt10 != 10)
		{
			GameSceneClass._gLevelUpBtn.OnClose();
		}
	}

	private void OnCallbackLv100()
	{
		GameSceneClass._gUiCurrency.UpdateGold(-GameSceneClass._gLevelUpBtn._priceLv100);
		LevelUp(GameSceneClass._gLevelUpBtn._upCnt100);
		GameSceneClass._gLevelUpBtn.OnClose();
	}

	private void btnClickEquip()
	{
		MGSound._instance.playEff("fx_click_02");
		UICursorData._pickHeroName = eHeroName;
		// The deck holds at most 5 heroes; a full deck only logs and returns.
		if (UserData._myHeroDeckList.Count >= 5)
		{
			Debug.Log("출전 슬롯이 꽉 찼단다.");
			return;
		}
		UserData._myHeroDeckList.Add(UICursorData._pickHeroName);
		PlayerPrefEx.setList("_myHeroDeckList", UserData._myHeroDeckList);
		GameSceneClass._gMGGame._gStageManager.addHero(UICursorData._pickHeroName);
		GameSceneClass._gLobbyUiRoot.SetHeroFaceCut(UICursorData._pickHeroName.ToString(), true);
		updateHeroData();
	}

	private void btnClickRemove()
	{
		UICursorData._pickHeroName = eHeroName;
		UserData._myHeroDeckList.Remove(UICursorData._pickHeroName);
		PlayerPrefEx.setList("_myHeroDeckList", UserData._myHeroDeckList);
		GameSceneClass._gMGGame._gStageManager.delHero(UICursorData._pickHeroName);
		GameSceneClass._gLobbyUiRoot.SetHeroFaceCut(UICursorData._pickHeroName.ToString(), false);
		// The deck number is cleared so that updateHeroData shows Equip again.
		UserData._myHeroData[eHeroName]._myDeckNum = 0;
		PlayerPrefEx.setDic("_myHeroData", UserData._myHeroData);
		updateHeroData();
		MGSound._instance.playEff("fx_click_02");
	}

	public void SetEnhanceUI()
	{
		heroEnhanceLv = UserData._myHeroData[eHeroName]._enhanceLv;
		double needStoneCnt = DBLoader.GetNeedStoneData(heroEnhanceLv).NeedStoneCnt;
		// The lab upgrade count raises the stone cost: 10 stones with 3 upgrades of 0.05 gives
		// ceil(10 × 1.15) = 12.
		double enhanceStonePrice = Math.Ceiling(needStoneCnt * (1f + UserTownData.GetUpgradeCnt("bldg_lab_05") * DBLoader.GetBldgData("bldg_lab_05").UpgradeVal));
		_txtNeedStone.text = Util.GetNumberByKMBT(enhanceStonePrice);
		if (UserData._myRealEnhanceStone >= enhanceStonePrice)
		{
			_btnEnhanceUp.GetComponent<Image>().sprite = MGRes.instance._enhanceBtn;
			_txtNeedStone.color = Color.white;
		}
		else
		{
			_btnEnhanceUp.GetComponent<Image>().sprite = _sprGrayBtn;
			_txtNeedStone.color = Color.red;
		}
		// At the enhance cap from GetStageLimitIdx(false), "MAX" overrides the affordability state
		// set above.
		if (heroEnhanceLv >= Util.GetStageLimitIdx(false))
		{
			_btnEnhanceUp.GetComponent<Image>().sprite = _sprGrayBtn;
			_txtNeedStone.color = Color.red;
			_txtNeedStone.text = "MAX";
		}
	}

	public void OnClickEnhanceUp()
	{
		heroEnhanceLv = UserData._myHeroData[eHeroName]._enhanceLv;
		if (heroEnhanceLv >= Util.GetStageLimitIdx(false))
		{
			return;
		}
		double needStoneCnt = DBLoader.GetNeedStoneData(heroEnhanceLv).NeedStoneCnt;
		// Recomputes the same price as SetEnhanceUI, so the charge matches the displayed amount.
		double enhanceStonePrice = Math.Ceiling(needStoneCnt * (1f + UserTownData.GetUpgradeCnt("bldg_lab_05") * DBLoader.GetBldgData("bldg_lab_05").UpgradeVal));
		if (UserData._myRealEnhanceStone >= enhanceStonePrice)
		{
			UICursorData._pickHeroName = eHeroName;
			GameSceneClass._gUiCurrency.UpdateEnhanceStone(-enhanceStonePrice);
			UserData._myHeroData[eHeroName]._enhanceLv++;
			PlayerPrefEx.setDic("_myHeroData", UserData._myHeroData);
			updateHeroData();
			detailPopupObj.refreshHeroPopupData();
			GameSceneClass._gLobbyUiRoot.RefreshBoardTextColor();
			MGSound._instance.playEff("gt_sfx_main_levelup");
		}
	}

	private void OnClickLockHero()
	{
		// The reset is scheduled on every click, including ignored ones.
		Util.CallFuncAfterTime(0.3f, delegate
		{
			_lockBtn = false;
		});
		// Switches to the town and opens the guild building only when the town is open and no
		// click is pending.
		if (!_lockBtn && UserData._TownOpen >= 1)
		{
			_lockBtn = true;
			GameSceneClass._gTownSubUi.changeTown();
			GameSceneClass._gTownUiRoot.OnShowBldgInfo("bldg_guild", true);
		}
		Debug.LogWarning("타운 퀵 메뉴 호출");
	}
}
