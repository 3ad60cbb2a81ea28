/*
 * Draws one item slot and opens the item info popup for it when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemCell : MonoBehaviour
{
    public Item _item;
    public Image _imgIcon;
    public Text _txtUpgrade;
    public Button _btnCell;

    void Awake()
    {
        // Reads _item at click time, so the popup gets whatever SetItem last assigned.
        _btnCell.onClick.AddListener(() => GameSceneClass._gUIItemInfoPopup.ShowItemPopup(_item, this));
    }

    public void SetItem(Item item)
    {
        _item = item;
        _imgIcon.sprite = MGRes.instance.GetItemSprite(item._iNo);
        // Unidentified items are tinted black, and the upgrade text shows "+n" only above zero.
        _imgIcon.color = item._unknown ? Color.black : Color.white;
        _txtUpgrade.text = item._upgradeCnt > 0 ? "+" + item._upgradeCnt : string.Empty;
    }
}
