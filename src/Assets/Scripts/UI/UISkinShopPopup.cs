/*
 * Lists shop skins for one lobby slot and shows the skins currently equipped in every slot.
 * OnClickSkin sets _selectIdx and rebuilds the scroll list from the skin-shop rows whose type
 * index equals that slot. Cells call OnClickSkin again after a buy or equip to refresh themselves.
 * SetLobbyCell draws each slot's equipped skin, using a static image for slot 0 and a skeleton for
 * the rest.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using System.Collections.Generic;

public class UISkinShopPopup : MonoBehaviour 
{
	public GameObject _cell;
	public ScrollRect _scroll;

	[HideInInspector]
	public int _selectIdx = 0;

	[HideInInspector]
	public SkeletonGraphic[] _lobbySpineList;

	public UnityEngine.UI.Text[] _lobbyTxtNameList;
	public GameObject[] _lobbyLockList;
	public UnityEngine.UI.Text _txtTitle;
	public UnityEngine.UI.Image _imgLobbyBase;

	public List<UISkinShopCell> _cellList = new List<UISkinShopCell>();


	public void LobbyLockSetting()
	{
		// Locks 0–2 hide only when the matching barrack has an upgrade count of 1.
		if(UserTownData.GetUpgradeCnt("bldg_barrack_01") == 1)
			_lobbyLockList[0].SetActive(false);
		else
			_lobbyLockList[0].SetActive(true);	

		if(UserTownData.GetUpgradeCnt("bldg_barrack_02") == 1)
			_lobbyLockList[1].SetActive(false);
		else
			_lobbyLockList[1].SetActive(true);	

		if(UserTownData.GetUpgradeCnt("bldg_barrack_03") == 1)
			_lobbyLockList[2].SetActive(false);
		else
			_lobbyLockList[2].SetActive(true);	
	}

	void Awake()
	{
		SetLobbyCell();
	}

	void Start () 
	{	
	}

	public void Init()
	{

	}

	public void SetLobbyCell()
	{
		LobbyLockSetting();

		// Expects _lobbySpineList and _lobbyTxtNameList to have at least as many entries as
		// _eqDataList.
		for(int i=0; i < UserSkinData._eqDataList.Count; i++)
		{	
			if(i == 0)
			{
				_imgLobbyBase.sprite = MGRes.instance.GetBaseSprite(DBLoader.GetSkinData(UserSkinData._eqDataList[i]).SpineName);
			}
			else
			{

			_lobbySpineList[i].startingAnimation = DBLoader.GetSkinData(UserSkinData._eqDataList[i]).SpineName;
			_lobbySpineList[i].initialSkinName = DBLoader.GetSkinData(UserSkinData._eqDataList[i]).SkinName;
			_lobbySpineList[i].Initialize(true);

			_lobbySpineList[i].gameObject.SetActive(false);
			_lobbySpineList[i].gameObject.SetActive(true);
			}

			if(Util.GetSystemLanguage() == "KOR")
				_lobbyTxtNameList[i].text = DBLoader.GetSkinData(UserSkinData._eqDataList[i]).NameKor;
			else
				_lobbyTxtNameList[i].text = DBLoader.GetSkinData(UserSkinData._eqDataList[i]).NameEng;


		}
	}

	void OnEnable()
	{
		// Moving the top bar to first sibling draws it beneath the popup while open; OnDisable
		// moves it back to last so it draws on top.
		GameSceneClass._gTopBarUiRoot.transform.SetAsFirstSibling();
	}

	void OnDisable()
	{
		GameSceneClass._gTopBarUiRoot.transform.SetAsLastSibling();
		this.gameObject.SetActive(false);
	}

	public void CreateCellList()
	{
		for(int i=0; i < DBLoader.skinShopDts.Count; i++)
		{
			// Only rows whose type maps to the current slot get a cell; unknown types map to -1
			// and never match.
			if(GetTypeIndex(DBLoader.skinShopDts[i].Type) != _selectIdx) continue;

			GameObject cell = Instantiate(_cell);
			// Sets the scale after parenting, so the cell keeps unit scale under the scroll
			// content.
			cell.transform.SetParent(_scroll.content);
			cell.transform.localScale = Vector3.one;

			UISkinShopCell uiSkin = cell.GetComponent<UISkinShopCell>();
			uiSkin.SetCell(DBLoader.skinShopDts[i], this);
			cell.SetActive(true);

			_cellList.Add(uiSkin);
		}
	}

	public int GetTypeIndex(string type)
	{
		switch(type)
		{
		case "BaseBlank":
			return 0;
		case "MinionHumanBow":
			return 1;
		case "MinionHumanSword":
			return 2;
		case "MinionHumanBomb":
			return 3;
		case "MinionCatapult":
			return 4;
		}
		return -1;
	}

	public void RemoveCellList()
	{
		for(int i=0;i < _cellList.Count; i++)
		{
			// Destroy takes effect at the end of the frame, so cells removed here still exist
			// until then.
			Destroy(_cellList[i].gameObject);
		}
		_cellList.Clear();
	}


	public void OnClickSkin(int idx)
	{
		GameSceneClass._gLobbyUiRoot.subPopupObj.SetActive(true);
		gameObject.SetActive(true);

		// Old cells go before _selectIdx changes and new cells are made, so no cell from the
		// previous slot remains; e.g. idx 2 builds "UI_Skin_Title_2" and type-2 cells.
		RemoveCellList();
		_selectIdx = idx;

		_txtTitle.text = Global.getText( string.Format("UI_Skin_Title_{0}", _selectIdx)) ;

		CreateCellList();
	}

	public void OnClickClose()
	{
		GameSceneClass._gLobbyUiRoot.subPopupObj.SetActive(false);
		gameObject.SetActive(false);
	}

	public void OnClickCellBuy()
	{
		
	}
}
