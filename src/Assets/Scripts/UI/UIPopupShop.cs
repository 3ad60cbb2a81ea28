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
        int.TryParse(shopData.IconName, out _iconType);
        _txtDesc.text = Global.getText(shopData.Name);
        _txtPrice.text = string.Format("$ {0}", shopData.Price);
    }
}
