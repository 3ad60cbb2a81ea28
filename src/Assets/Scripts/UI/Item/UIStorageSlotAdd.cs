/*
 * Panel for unlocking another storage tab. Init shows it only when the item board's selected tab
 * lies past the unlocked count for the current category. SetTextColor prices the unlock and marks
 * each cost the player cannot afford in red. OnClickExtension relies on the affordability flag
 * computed there, then spends gold, wood and jewel, raises the storage count and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStorageSlotAdd : MonoBehaviour
{
    public Text _txtGold;
    public Text _txtWood;
    public Text _txtJewel;

    /// <summary>
    /// True only when the last SetTextColor found every cost affordable; OnClickExtension does not
    /// check again.
    /// </summary>
    bool _needCheck = false;

    public void Init()
    {
        // Stays -1 for tabs other than 0 (items) and 1 (gems); in that case any non-negative tab
        // index shows the panel.
        int cnt = -1;
        if (GameSceneClass._gUIItemBoard._tabIdx == 0)
        {
            cnt = UserItemData._itemStorageCnt;
        }
        else if (GameSceneClass._gUIItemBoard._tabIdx == 1)
        {
            cnt = UserItemData._gemStorageCnt;
        }
        
        // Tabs 0 to cnt-1 are unlocked: with cnt 2, tab index 2 exceeds 1 and the unlock panel
        // appears.
        if(GameSceneClass._gUIItemBoard._storageTabIdx > cnt - 1)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }

        SetTextColor();
    }

    public void SetTextColor()
    {
        int gold = DBLoader.itemEtcDts[0].StorageNeedGold;
        int wood = DBLoader.itemEtcDts[0].StorageNeedRes;

        _txtGold.text = Util.GetThousandCommaText(gold);
        _txtWood.text = Util.GetThousandCommaText(wood);
        // The jewel cost uses the same StorageNeedRes amount as wood.
        _txtJewel.text = Util.GetThousandCommaText(wood);

        // Starts true and any shortfall clears it, so all three costs must be covered.
        _needCheck = true;

        if(gold > UserData._myRealGold)
        {
            _txtGold.color = Color.red;
            _needCheck = false;
        }
        else
        {
            _txtGold.color = Color.white;
        }

        if (wood > UserData._myWood)
        {
            _txtWood.color = Color.red;
            _needCheck = false;
        }
        else
        {
            _txtWood.color = Color.white;
        }

        if (wood > UserData._myJewel)
        {
            _txtJewel.color = Color.red;
            _needCheck = false;
        }
        else
        {
            _txtJewel.color = Color.white;
        }
    }

    public void OnClickExtension()
    {
        if(!_needCheck)
        {
            GameSceneClass._gUiRoot.ShowSimpleAlert(Global.getText("UI_Item_35"));
            return;
        }

        int gold = DBLoader.itemEtcDts[0].StorageNeedGold;
        int wood = DBLoader.itemEtcDts[0].StorageNeedRes;

        // All three deductions use the amounts read from the table, with wood's amount also taken
        // from jewel.
        GameSceneClass._gUiCurrency.UpdateGold(-gold);
        GameSceneClass._gUiCurrency.UpdateWood(-wood, true, false);
        GameSceneClass._gUiCurrency.UpdateJewel(-wood, true, false);

        if (GameSceneClass._gUIItemBoard._tabIdx == 0)
        {
            UserItemData._itemStorageCnt++;
        }
        else if (GameSceneClass._gUIItemBoard._tabIdx == 1)
        {
            UserItemData._gemStorageCnt++;
        }

        // The board re-evaluates which tabs are available with the new count before the data is
        // saved.
        GameSceneClass._gUIItemBoard.StorageTabEnableSetting();
        UserItemData.SaveData();
        MGSound._instance.playEff("00_gt_sfx_item_storage_extend");

        this.gameObject.SetActive(false);
    }
}
