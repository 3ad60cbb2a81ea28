/*
 * Purchase result popup that draws one of three layouts from a shop popup's data, chosen by its
 * Name. Names containing box_ show an item sprite from BasicVal[0] with its Korean or English
 * name. Names containing set_ show the set icon whose index equals IconName parsed as an integer.
 * Any other name copies the shop's description and shows the icon whose index matches its icon
 * type. Each branch turns off the icons it does not use.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopupPurchased : UIPopup
{
    public GameObject[] _iconObjs;
    public GameObject[] _setIcon;
    public Text _txtDesc;
    public Image _imgBox;

    public void DrawUI(UIPopupShop shopPopup)
    {
        // _topUISort is set on every draw and cleared in OnClickBtn only when the map UI is open.
        _topUISort = true;

        gameObject.SetActive(true);

        // box_ is checked first, so a name containing both box_ and set_ takes the box layout.
        if (shopPopup._shopData.Name.Contains("box_"))
        {
            for(int n = 0; n< _iconObjs.Length;n++)
            {
                _iconObjs[n].SetActive(false);
            }
            for (int n = 0; n < _setIcon.Length; n++)
            {
                _setIcon[n].SetActive(false);
            }

            _imgBox.gameObject.SetActive(true);
            _imgBox.sprite = MGRes.instance.GetItemSprite((int)shopPopup._shopData.BasicVal[0]);
            // SetNativeSize resizes the image to the sprite's own pixel size.
            _imgBox.SetNativeSize();

            GameDataEditor.GDEItemData item = DBLoader.GetItemData((int)shopPopup._shopData.BasicVal[0]);
            // Only the exact string KOR picks the Korean name; every other language gets the
            // English one.
            if (Util.GetSystemLanguage() == "KOR")
            {
                _txtDesc.text = item.NameKor;
            }
            else
            {
                _txtDesc.text = item.NameEng;
            }
        }
        else if (shopPopup._shopData.Name.Contains("set_"))
        {
            for (int n = 0; n < _setIcon.Length; n++)
            {
                // IconName must hold an integer string. For example, "2" turns on _setIcon[2]
                // only.
                _setIcon[n].SetActive(System.Convert.ToInt32(shopPopup._shopData.IconName) == n);
            }

            for (int n = 0; n < _iconObjs.Length; n++)
            {
                _iconObjs[n].SetActive(false);
            }

            _txtDesc.text = string.Empty;
            _imgBox.gameObject.SetActive(false);
        }
        else
        {
            _imgBox.gameObject.SetActive(false);
            _txtDesc.text = shopPopup._txtDesc.text;
            for (int n = 0; n < _iconObjs.Length; n++)
            {
                _iconObjs[n].SetActive((int)shopPopup._iconType == n);
            }
            for (int n = 0; n < _setIcon.Length; n++)
            {
                _setIcon[n].SetActive(false);
            }
        }
    }

    public void OnClickBtn()
    {
        MGSound._instance.playEff("fx_click_02");

        if (GameSceneClass._gUIMap != null && GameSceneClass._gUIMap.gameObject.activeSelf)
        {
            _topUISort = false;
        }

        OnClose();
    }
}
