/*
 * Drives the talent tree screen: cell states, level and experience display, spending points and
 * paying stone to reset. _cellList is indexed by talent index, so cell i shows
 * DBLoader.GetTalentsData(i). Start caches the original reset colour and sprite and hooks the
 * buttons once, then Init refreshes cells, updates the header and selects talent 0. An upgrade
 * spends a point, saves, refreshes cells so the next talent can unlock, and reselects the cell. A
 * reset charges an increasing stone cost, refunds points and rebuilds everything through Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UITalents : MonoBehaviour
{
	public Sprite[] _sprIconList;
	public GameObject[] _lineList;

	public Text _txtBeforeDesc;
	public Text _txtLv;
	public Text _txtExp;
	public Text _txtPoint;
	public Text _txtNeedStone;
	public Text _txtNextStone;
	public Text _txtNextDesc;

	public Slider _slider;

	public Transform _selectOutLine;

	public int _lv;
	public int _userExp;
	/// <summary>
	/// Talent index currently shown in the description area; OnClickUpgrade acts on this talent.
	/// </summary>
	public int _selectIdx = 0;

	public Image _plusBtn;
	public GameObject _resetPopup;

	public Button _btnPlus;
	public Button _btnReset;

	public Sprite _yellowBtn;
	public Sprite _greenBtn;
	public Color _baseColor;

	public GameObject[] _lblDesc;


	public List<UITalentsCell> _cellList = new List<UITalentsCell>();

	public void LabelActive(bool active)
	{
		for(int i=0; i < _lblDesc.Length; i++)
			_lblDesc[i].SetActive(active);
	}
	public void SetResetUI()
	{
		// The reset cost grows linearly with past resets, e.g. TalResetStone 100 and two earlier
		// resets cost 300 now and show 400 as the next cost.
		int needStone = (UserData._talResetCnt+1) * DBLoader.extraValDts[0].TalResetStone;

		_txtNeedStone.text = needStone.ToString();
		_txtNextStone.text = string.Format(Global.getText("UI_Talents_Reset3"), needStone + DBLoader.extraValDts[0].TalResetStone);
		
		if(UserData._myRealEnhanceStone >= needStone)
		{
			_btnReset.image.sprite = _yellowBtn;
			_txtNextStone.color = _baseColor;
		}
		else
		{
			_btnReset.image.sprite = MGRes.instance._grayBtn1;
			_txtNextStone.color = new Color32(219, 204, 194, 255);
		}

	}

	void Start()
	{
		// Captured before any change so SetResetUI can restore the scene's original colour and
		// button sprite.
		_baseColor = _txtNextStone.color;
		_yellowBtn = _btnReset.image.sprite;

		// btnPlus click event 
		_btnPlus.onClick.AddListener(() => OnClickUpgrade());
		_btnReset.onClick.AddListener(() => OnClickReset());

		Init();
	}

	void Init()
	{
		MakeCell();
		UpdateUI();
		OnClickCell(0);
	}

	void OnEnable()
	{
		GameSceneClass._gLobbyUiRoot._goNewTalIcon.SetActive(false);
		GameSceneClass._gLobbyUiRoot._goTabTalNew.SetActive(false);
	}

	public void AddExp()
	{
		// Only TEST builds grant the 5000 experience.
		if(DBLoader.gameVersionDts[0].BuildType.Equals("TEST"))
		{
			UserData.UpdateTalExp( 5000 );

			UpdateUI();
		}
	}

	public void UpdateUI()
	{
		// lv 정보 불러와서 적용
		_txtLv.text = UserData._talLv.ToString();

		// levelUpExp is a float, so the ratio below uses float division; e.g. 250 of 1000 gives
		// "EXP 25%" and a slider value of 0.25.
		float levelUpExp = DBLoader.GetTalentsExpData(UserData._talLv);

		// At level 50 and above the label reads "MAX", but the slider still uses the ratio.
		if(UserData._talLv >= 50)
		{
			_txtExp.text = "MAX";
		}
		else
			_txtExp.text = "EXP " + ((UserData._talExp / levelUpExp ) * 100).ToString("#0.#") + "%";

		_slider.value = UserData._talExp / levelUpExp;

		_txtPoint.text = string.Format("{0}", UserData._talPoint);
	}



	public void MakeCell()
	{
		for(int i=0; i < _cellList.Count; i++)
		{
			// 쓰잘데기 이벤트 제거
			int idx = i;
			_cellList[i].UpdateCell(i);
			// MakeCell runs again after every upgrade and reset; clearing listeners first keeps
			// one click handler per cell.
			_cellList[i]._btnIcon.onClick.RemoveAllListeners();
			_cellList[i]._btnIcon.onClick.AddListener(()=> OnClickCell(idx));
		}
	}
		

	public void OnClickUpgrade()
	{
		GameDataEditor.GDETalentsData talDt = DBLoader.GetTalentsData(_selectIdx);
		if(talDt == null) return;

		// Locked cells cannot be upgraded, and the sound plays only after this check and the point
		// check pass.
		if(_cellList[_selectIdx]._goLock != null)
			if(_cellList[_selectIdx]._goLock.activeSelf) return;


		if(UserData._talPoint == 0) return;

		MGSound.instance.playEff("effect_minion_attackMelee",1.0f,false);

		int upgradeCnt = UserData.GetTalentsUpgrade(talDt.IndexName);
		int maxCnt = talDt.MaxCnt;

		// The point is spent only below MaxCnt; cells are refreshed before saving so a talent that
		// reaches its max unlocks the next cell.
		if(upgradeCnt < maxCnt)
		{
			UserData._talPoint--;
			UserData.SetTalentsUpgrade(talDt.IndexName);
			MakeCell();
			UpdateUI();

			UserData.SaveAllData();

			GameSceneClass._gMGGame._gTeamManager.InitMyTeamTalentsData();
			GameSceneClass._gLobbyUiRoot.refreshGate();

			_txtBeforeDesc.color = Color.white;

			OnClickCell(_selectIdx);
		}
	}

	public void OnClickReset()
	{
		int needStone = (UserData._talResetCnt+1) * DBLoader.extraValDts[0].TalResetStone;

		if(UserData._myRealEnhanceStone >= needStone)
		{
			GameSceneClass._gUiCurrency.UpdateEnhanceStone( -needStone, true);
			UserData._talResetCnt++;
			// All points are refunded as level plus one, e.g. level 10 gives 11 points, and every
			// talent's upgrades are cleared.
			UserData._talPoint = (UserData._talLv+1);

			for(int i=0; i < DBLoader.talentsDts.Count; i++)
			{
				UserData.SetTalentsReset(DBLoader.talentsDts[i].IndexName);
			}

			// Init reselects talent 0, so the previous selection is not kept.
			Init();
			UserData.SaveAllData();
			_resetPopup.SetActive(false);
		}
	}

	public void OnClickCell(int idx)
	{
		_selectOutLine.position = _cellList[idx].transform.position;
		_selectIdx = idx;

		GameDataEditor.GDETalentsData talDt = DBLoader.GetTalentsData(idx);

		var descStr = talDt.DescKOR;
		if(Util.GetSystemLanguage() != "KOR")
			descStr = talDt.DescENG;

		MGSound._instance.playEff("fx_click_02", 1.0f, false);

		_txtNextDesc.gameObject.SetActive(true);
		LabelActive(true);
		// text 정보 변경
		_txtBeforeDesc.text = string.Format(descStr, talDt.IncreaseValue * (UserData.GetTalentsUpgrade(talDt.IndexName ) + 1) );

		// The upgrade button is gray when the talent is locked, already at MaxCnt, or no points
		// are left.
		if(_cellList[idx]._goLock != null && _cellList[idx]._goLock.activeSelf)
		{
			_txtBeforeDesc.color = new Color32(219, 204, 194, 255);
			_plusBtn.sprite = MGRes.instance._grayBtn1;
		}
		else
		{
			_txtBeforeDesc.color = Color.white;
			_plusBtn.sprite = _greenBtn;

			if(talDt.MaxCnt > UserData.GetTalentsUpgrade(talDt.IndexName) && UserData._talPoint > 0)
			{
				_plusBtn.sprite = _greenBtn;
			}
			else
			{	
				_plusBtn.sprite = MGRes.instance._grayBtn1;
			}
		}


		// At max only the current total shows; otherwise the current total and the next level's
		// value, e.g. IncreaseValue 5 with 2 upgrades shows 10 and 15.
		if( UserData.GetTalentsUpgrade(talDt.IndexName )  >= talDt.MaxCnt)
		{
			_txtBeforeDesc.text =  string.Format(descStr, Mathf.Abs(talDt.IncreaseValue * (UserData.GetTalentsUpgrade(talDt.IndexName))) );	
			_txtNextDesc.gameObject.SetActive(false);
			LabelActive(false);
		}
		else
		{	
			_txtBeforeDesc.text =  string.Format(descStr, Mathf.Abs(talDt.IncreaseValue * (UserData.GetTalentsUpgrade(talDt.IndexName))) );	
			_txtNextDesc.text = string.Format(descStr, Mathf.Abs(talDt.IncreaseValue * (UserData.GetTalentsUpgrade(talDt.IndexName) + 1) ));
		}


		// With no upgrades the first level's value is shown dimmed as a preview, and the
		// next-level line is hidden.
		if(UserData.GetTalentsUpgrade(talDt.IndexName) == 0)
		{
			_txtBeforeDesc.color = new Color32(219, 204, 194, 255);
			_txtBeforeDesc.text = string.Format(descStr, Mathf.Abs(talDt.IncreaseValue * (UserData.GetTalentsUpgrade(talDt.IndexName) +1) )); 
			_txtNextDesc.gameObject.SetActive(false);
			LabelActive(false);
		}
		
	}


}
