/*
 * Drives the key popup: key count, refill timer, ad reward, key purchases, and raising the key cap
 * with enhance stones. Init fills every label and greys out buttons whose action is unavailable,
 * and it runs again after each upgrade or ad reward to refresh them. Update refreshes the key
 * count and timer every frame. The grey sprite that Init sets also acts as the upgrade button's
 * enabled check, so Init must run before that button is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIKeyPopup : UIPopup
{
    public Button _btnEnhance;
    public Button _btnAds;
    public Button _btnShop;

    public Text _txtMyKey;
    public Text _txtTime;
    public Text _txtNeedStone;
    public Text _txtPlusKey;
    public Text _txtAdsBtn;
    public Text _txtEnhanceDesc;
    public Text[] _txtPriceList;
    public Text[] _txtDescList;

    /// <summary>
    /// Shop data ids for the three purchase slots; entry i feeds the price and description labels
    /// and OnClickKeyBuy(i).
    /// </summary>
    int[] _shopIdx = { 22, 23, 24 };

    public override void Awake()
    {
        base.Awake();

        _btnEnhance.onClick.AddListener(() => OnClickMaxUpgrade());
        _btnAds.onClick.AddListener(() => OnClickAds());

        GameSceneClass._gUIKeyPopup = this;
        // Kept across scene loads, so the static reference stays valid.
        DontDestroyOnLoad(this.gameObject);
    }

    public void OnClickKeyBuy(int idx)
    {
        GameSceneClass._gLobbyUiRoot._shopPopupObj.DrawUI(DBLoader.GetShopData(_shopIdx[idx]));
        this.gameObject.SetActive(false);
    }

    public void Init()
    {
        this.gameObject.SetActive(true);

        _txtPlusKey.text = string.Format("X{0}", DBLoader.itemEtcDts[0].KeyAdsPlusCnt);
        _txtAdsBtn.text = string.Format("({0}/{1})", UserData._keyAdsCnt, DBLoader.itemEtcDts[0].KeyAdsMaxCnt);
        // Upgrade cost grows linearly as (upgrades done + 1) × KeyNeedStone; for example, after 2
        // upgrades at 100 each the next costs 300.
        _txtNeedStone.text = Util.GetThousandCommaText((UserItemData._keyMaxUpgradeCnt + 1) * DBLoader.itemEtcDts[0].KeyNeedStone);
        _txtEnhanceDesc.text = string.Format(Global.getText("UI_Item_1"), DBLoader.itemEtcDts[0].KeyUpMaxCnt);

        if (UserItemData._keyMaxUpgradeCnt >= DBLoader.itemEtcDts[0].KeyMaxCnt || UserData._myRealEnhanceStone < (UserItemData._keyMaxUpgradeCnt + 1) * DBLoader.itemEtcDts[0].KeyNeedStone)
        {
            _btnEnhance.image.sprite = MGRes.instance._grayBtn1;
        }
        else
        {
            _btnEnhance.image.sprite = MGRes.instance._enhanceBtn;
        }

        // At the cap, the description and cost labels set above are overwritten with the max text.
        if(UserItemData._keyMaxUpgradeCnt >= DBLoader.itemEtcDts[0].KeyMaxCnt)
        {
            _txtEnhanceDesc.text = Global.getText("UI_Item_37");
            _txtNeedStone.text = "MAX";
        }

        if(UserData._keyAdsCnt >= DBLoader.itemEtcDts[0].KeyAdsMaxCnt)
        {
            _btnAds.image.sprite = MGRes.instance._grayBtn1;
        }
        else
        {
            _btnAds.image.sprite = MGRes.instance._greenBtn1;
        }

        // Assumes both text lists hold at least three entries.
        for (int i = 0; i < 3; i++)
        {
            GameDataEditor.GDEShopData _shopData = DBLoader.GetShopData(_shopIdx[i]);
            _txtDescList[i].text = string.Format("X{0}", _shopData.BasicVal[0]);
            _txtPriceList[i].text = string.Format("$ {0}", _shopData.Price);
        }
    }

    public void UpdateText()
    {
        _txtMyKey.text = string.Format("({0}/{1})", UserItemData._keyCnt, UserItemData.GetKeyMaxCnt());
        if(GameSceneClass._gUIItemBoxBoard != null)
        {
            // Timer text is copied from the item box board and left unchanged when that board is
            // not registered.
            _txtTime.text = GameSceneClass._gUIItemBoxBoard._txtKeyTime.text;
        }
    }

    public void OnClickMaxUpgrade()
    {
        MGSound._instance.playEff("fx_click_02");
        
        if (UserData._myRealEnhanceStone >= (UserItemData._keyMaxUpgradeCnt + 1) * DBLoader.itemEtcDts[0].KeyNeedStone)
        {
            // Rejects the upgrade when Init greyed the button, which, given enough stones, means
            // the cap is reached.
            if (_btnEnhance.image.sprite == MGRes.instance._grayBtn1)
                return;

            // Stones are deducted through the currency UI with a negative amount; the upgrade
            // count then rises and is saved.
            GameSceneClass._gUiCurrency.UpdateEnhanceStone(-(UserItemData._keyMaxUpgradeCnt + 1) * DBLoader.itemEtcDts[0].KeyNeedStone);
            UserItemData._keyMaxUpgradeCnt++;
            UserItemData.SaveData();

            GameSceneClass._gUIItemBoxBoard.UpdateKey();
            Init();
        }
    }

    public void OnClickAds()
    {
        if(UserData._keyAdsCnt >= DBLoader.itemEtcDts[0].KeyAdsMaxCnt)
        {
            return;
        }

        // Keys are granted only in CompleteRewardAD, which is passed as the completion callback.
        AdNetworkManager.instance.ShowRewardAd("Key", DBLoader.itemEtcDts[0].KeyAdsPlusCnt, CompleteRewardAD);
    }

    public void CompleteRewardAD()
    {
        MGSound._instance.playEff("00_gt_sfx_item_key_get");

		GameSceneClass._gUIItemBoxBoard.AddKey(DBLoader.itemEtcDts[0].KeyAdsPlusCnt);        
        GameSceneClass._gUIItemBoxBoard.UpdateCell();

        // The ad count rises after the keys are granted and is saved, so the cap checked in
        // OnClickAds and Init holds.
        UserData._keyAdsCnt++;
        UserData.SaveAllData();
        Init();
    }

    /// <summary>
    /// This parameterless overload opens the shop on tab 2 and closes the popup through the base
    /// OnClose.
    /// </summary>
    public void OnClickKeyBuy()
    {
        MGSound._instance.playEff("fx_click_02");

        GameSceneClass._gTopBarUiRoot.OnClickShop(2);
        OnClose();
    }

    public void OnClickSound()
    {
        MGSound._instance.playEff("fx_click_02");
    }

    private void Update()
    {
        UpdateText();      
    }
}
