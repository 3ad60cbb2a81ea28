/*
 * Shows one shop product. After a successful store purchase it grants keys or a box, then closes
 * and opens the purchase result popup with itself.
 */
using UnityEngine.UI;
using GameDataEditor;

public class UIPopupShop : UIPopup
{
    public GDEShopData _shopData;
    public Text _txtDesc;
    public Text _txtPrice;
    public int _iconType;

    public void DrawUI(GDEShopData shopData)
    {
        _shopData = shopData;
        gameObject.SetActive(true);
        // A non-numeric IconName leaves _iconType at 0.
        int.TryParse(shopData.IconName, out _iconType);
        _txtDesc.text = Global.getText(shopData.Name);
        _txtPrice.text = string.Format("$ {0}", shopData.Price);
    }

    //스토어 결제가 되면 상품(열쇠/상자)을 지급하고 구매 결과 팝업
    public void OnClickBuy()
    {
        // Nothing is granted when Billing.Buy returns false.
        if (!Billing.Buy(_shopData.Name))
            return;

        if (_shopData.Type == "key")
        {
            GameSceneClass._gUIItemBoxBoard.AddKey((int)_shopData.BasicVal[0]);
        }
        else if (_shopData.Type == "box")
        {
            Item box = new Item();
            box._iNo = (int)_shopData.BasicVal[0];
            // The new box's _idx is its position in the list.
            box._idx = UserItemData._myItemBoxList.Count;
            UserItemData._myItemBoxList.Add(box);
            UserItemData.SaveData();
        }
        GameSceneClass._gUIItemBoxBoard.UpdateCell();

        OnClose();
        GameSceneClass._gLobbyUiRoot._purchasedPopupObj.DrawUI(this);
    }
}
