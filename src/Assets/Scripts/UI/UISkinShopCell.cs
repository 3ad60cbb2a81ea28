/*
 * Renders one skin-shop entry and handles buying and equipping it. SetCell stores the skin data
 * and owning popup, then fills the buttons, ability lines, preview, name and price. SetTextColor
 * runs last because its red price colour is what grays the buy button, and OnClickBuy checks that
 * same colour and sprite. Buying deducts currency by NeedIndex and marks the skin owned. Equipping
 * writes the skin to UserSkinData._eqDataList for the popup's selected slot and updates the lobby
 * preview. Both then call the popup's OnClickSkin, which destroys and rebuilds every cell, this
 * one included.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class UISkinShopCell : MonoBehaviour 
{
	/// <summary>
	/// Preview graphics indexed by GetTypeIndex; element 0 is hidden in Awake and skipped in
	/// SetSpine, because type 0 is drawn with _imgBase instead.
	/// </summary>
	public SkeletonGraphic[] _spine;

	public Image _imgNeedIcon;
	public Image _imgBase;
	public Text _txtName;
	public Text _txtPrice;
	public Text _txtAbil1;
	public Text _txtAbil2;
	public Text _txtWave;

	public GameObject _goLock;

	public GameDataEditor.GDESkinShopData _skinData;

	public Button _btnBuy;
	public Button _btnEq;
	public Button _btnUnEq;

	/// <summary>
	/// Set in SetCell; its _selectIdx is the lobby slot whose skins are listed and which equip and
	/// unequip act on.
	/// </summary>
	UISkinShopPopup _uiSkinPopup;

	void Awake()
	{
		_spine[0].gameObject.SetActive(false);

		_btnBuy.onClick.AddListener(() => OnClickBuy());
		_btnEq.onClick.AddListener(()=> OnClickEq());	
	}

	public void SetAbillText()
	{
		// Each ability line may have a suffix row; when it does, the suffix's target name is
		// passed to the template as the first argument and the value as the second.
		var abState1 = DBLoader.GetAbilData(_skinData.AbilitiesIndex1);
		var abState2 = DBLoader.GetAbilData(_skinData.AbilitiesIndex2);

		var suffixState1 = DBLoader.GetSuffixData(_skinData.SuffixIndex1);
		var suffixState2 = DBLoader.GetSuffixData(_skinData.SuffixIndex2);

		// Ability indices 1 and 3 get a leading "+", and the formatted template is appended after
		// it.
		if(_skinData.AbilitiesIndex1 == 1 || _skinData.AbilitiesIndex1 == 3)
			_txtAbil1.text = "+";
		else
			_txtAbil1.text = "";

		if(_skinData.AbilitiesIndex2 == 1 || _skinData.AbilitiesIndex2 == 3)
			_txtAbil2.text = "+";
		else
			_txtAbil2.text = "";

		// A missing ability row clears the line, dropping any "+" already set.
		if(abState1 != null)
		{
			if(suffixState1 != null)
			{
				_txtAbil1.text += string.Format( (Util.GetSystemLanguage() != "KOR")?abState1.AbiltiesENG:abState1.Abilties, 
					(Util.GetSystemLanguage() != "KOR")?suffixState1.ItemTargetEng:suffixState1.ItemTarget, _skinData.AbilitiesValue1);
			}
			else
			{
				_txtAbil1.text += string.Format( (Util.GetSystemLanguage() != "KOR")?abState1.AbiltiesENG:abState1.Abilties, _skinData.AbilitiesValue1);
			}
		}
		else
			_txtAbil1.text = "";

		if(abState2 != null)
		{
			if(suffixState2 != null)
			{
				_txtAbil2.text +=  string.Format( (Util.GetSystemLanguage() != "KOR")?abState2.AbiltiesENG:abState2.Abilties, 
					(Util.GetSystemLanguage() != "KOR")?suffixState2.ItemTargetEng:suffixState2.ItemTarget, _skinData.AbilitiesValue2);
			}
			else
			{
				_txtAbil2.text +=  string.Format( (Util.GetSystemLanguage() != "KOR")?abState2.AbiltiesENG:abState2.Abilties, _skinData.AbilitiesValue2);
			}
		}
		else
			_txtAbil2.text = "";
	}

	public void SetTextColor()
	{
		// NeedIndex selects the currency: -1 hides the buy button, 0 gold, 3 enhance stone, 5 wood
		// and jewel; any other index leaves the price colour unchanged.
		if(_skinData.NeedIndex == -1)
			_btnBuy.gameObject.SetActive(false);

		else if(_skinData.NeedIndex == 0)
		{
			if(_skinData.NeedValue > UserData._myRealGold)
				_txtPrice.color = Color.red;
			else
				_txtPrice.color = Color.white;
		}

		else if(_skinData.NeedIndex == 3)
		{
			if(_skinData.NeedValue > UserData._myRealEnhanceStone)
				_txtPrice.color = Color.red;
			else
				_txtPrice.color = Color.white;
		}

		else if(_skinData.NeedIndex == 5)
		{
			// Both wood and jewel must cover the same NeedValue, e.g. NeedValue 50 with wood 80
			// and jewel 30 turns the price red.
			if((_skinData.NeedValue > UserData._myWood) || (_skinData.NeedValue > UserData._myJewel))
				_txtPrice.color = Color.red;
			else
				_txtPrice.color = Color.white;
		}

		// Only grays the button; SetCell resets it to green before calling this, so a cell that
		// becomes affordable returns to green.
		if(_txtPrice.color == Color.red)
		{
			_btnBuy.image.sprite = MGRes.instance._grayBtn;
		}

	}

	public void SetBtnActive()
	{
		// An upgrade count of 1 means the skin is owned, so there is nothing left to buy.
		if(UserSkinData.GetUpgradeCnt(_skinData.Index) == 1)
			_btnBuy.gameObject.SetActive(false);
		else
			_btnBuy.gameObject.SetActive(true);

		// The unequip button shows only on the cell whose skin is equipped in the popup's current
		// slot.
		if(UserSkinData._eqDataList[_uiSkinPopup._selectIdx] == _skinData.Index)
			_btnUnEq.gameObject.SetActive(true);
		else
			_btnUnEq.gameObject.SetActive(false);
	}

	public void SetCell(GameDataEditor.GDESkinShopData skinData, UISkinShopPopup uiSkin)
	{
		_skinData = skinData;
		_uiSkinPopup = uiSkin;

		// Runs before SetTextColor, so for NeedIndex -1 the buy button ends hidden even when the
		// skin is not yet owned.
		SetBtnActive();

		// 색 초기화
		_btnBuy.image.sprite = MGRes.instance._greenBtn;
		_goLock.SetActive(false);

		SetAbillText();
		SetSpine(skinData);

		if(Util.GetSystemLanguage() == "KOR")
			_txtName.text = skinData.NameKor;
		else
			_txtName.text = skinData.NameEng;
		
		// The price label shows NeedValue through Util.GetNumberByKMBT, and the icon comes from
		// the same NeedIndex that SetTextColor and OnClickBuy use.
		_txtPrice.text = Util.GetNumberByKMBT(skinData.NeedValue);
		_imgNeedIcon.sprite = MGRes.instance.GetItemSprite(skinData.NeedIndex);

		// Must stay last: it reads the price colour and grays the buy button after the green reset
		// above.
		SetTextColor();
	}


	public void SetSpine(GameDataEditor.GDESkinShopData skinData)
	{
		int typeIndex = GetTypeIndex(skinData.Type);
		for(int i=0; i <_spine.Length; i++)
		{
			if(i == 0)
				continue;

			if(typeIndex == i )
				_spine[i].gameObject.SetActive(true);
			else
				_spine[i].gameObject.SetActive(false);
		}

		// Types 1–4 configure the matching skeleton with the row's animation and skin;
		// Initialize(true) rebuilds it, and the off/on toggle re-enables the object with the new
		// data.
		if(typeIndex != 0)
		{
			_imgBase.gameObject.SetActive(false);
			_spine[typeIndex].startingAnimation = skinData.SpineName;
			_spine[typeIndex].initialSkinName = skinData.SkinName;
			_spine[typeIndex].startingLoop = true;
			_spine[typeIndex].Initialize(true);

			_spine[typeIndex].gameObject.SetActive(false);
			_spine[typeIndex].gameObject.SetActive(true);
		}
		else// typeIndex == 0
		{
			// Type 0 has no skeleton; SpineName is used as the key for the static base sprite.
			_imgBase.gameObject.SetActive(true);
			_imgBase.sprite = MGRes.instance.GetBaseSprite(skinData.SpineName);
		}
	}

	/// <summary>
	/// Maps a skin Type string to a slot index 0–4, or -1 for unknown types; it mirrors
	/// UISkinShopPopup.GetTypeIndex, so both must change together.
	/// </summary>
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



	public void OnClickBuy()
	{
		if(_skinData == null) return;

		// Refuses when SetTextColor marked the price unaffordable or the button was grayed.
		if(_txtPrice.color == Color.red) return;
		if(_btnBuy.image.sprite == MGRes.instance._grayBtn) return;


		switch(_skinData.NeedIndex)
		{
		case 0:
			GameSceneClass._gUiCurrency.UpdateGold(-_skinData.NeedValue, true);
			break;
		case 3:
			GameSceneClass._gUiCurrency.UpdateEnhanceStone(-_skinData.NeedValue, true);
			break;
		case 5:
			// Wood and jewel are each reduced by the full NeedValue.
			GameSceneClass._gUiCurrency.UpdateWood(-_skinData.NeedValue, true, false);
			GameSceneClass._gUiCurrency.UpdateJewel(-_skinData.NeedValue, true, false);
			break;
		}

		// Marks the skin owned before the list is rebuilt, so the new cell hides its buy button.
		UserSkinData.SetUpgradeCnt(_skinData.Index);
		// Rebuilding the current slot destroys this cell, so nothing on it should be touched after
		// this call.
		_uiSkinPopup.OnClickSkin(_uiSkinPopup._selectIdx);
	}

	public void OnClickEq()
	{				// idx 0 은 구버전 대비한 lobby 기본 캐릭터
		// Slot 0 has a static base image in the lobby; the other slots use entries of
		// _lobbySpineList.
		if(_uiSkinPopup._selectIdx != 0) 
		{
			_uiSkinPopup._lobbySpineList[_uiSkinPopup._selectIdx].startingAnimation = _skinData.SpineName;
			_uiSkinPopup._lobbySpineList[_uiSkinPopup._selectIdx].initialSkinName = _skinData.SkinName;
			_uiSkinPopup._lobbySpineList[_uiSkinPopup._selectIdx].Initialize(true);

			_uiSkinPopup._lobbySpineList[_uiSkinPopup._selectIdx].gameObject.SetActive(false);
			_uiSkinPopup._lobbySpineList[_uiSkinPopup._selectIdx].gameObject.SetActive(true);
		}
		else
		{
			_uiSkinPopup._imgLobbyBase.sprite = MGRes.instance.GetBaseSprite(_skinData.SpineName);
		}
		_uiSkinPopup._lobbyTxtNameList[_uiSkinPopup._selectIdx].text = _txtName.text; 

		// Persists the equip for the current slot before the rebuild, which lets SetBtnActive move
		// the unequip button to this skin.
		UserSkinData._eqDataList[_uiSkinPopup._selectIdx] = _skinData.Index;
		UserSkinData.SaveData();

		_uiSkinPopup.OnClickSkin(_uiSkinPopup._selectIdx);

		// Refreshes team skin and item data so gameplay uses the new equip, then refreshes the
		// lobby gate.
		GameSceneClass._gMGGame._gTeamManager.InitMySkinData();
		GameSceneClass._gMGGame._gTeamManager.InitMyTeamItemData();

		GameSceneClass._gLobbyUiRoot.refreshGate();
	}

}
