/*
 * Confirmation popup for discarding one item. Init shows the item's icon, name and rating colours,
 * and stores one callback in removeEvent. OnClickRemove passes the item to that callback, plays a
 * sound and closes. Awake registers the popup globally and keeps it across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UIItemRemovePopup : UIPopup
{
    public delegate void RemoveItemDelegate(Item item);
    /// <summary>
    /// Holds at most the callback from the latest Init, because Init clears it before subscribing.
    /// </summary>
    public event RemoveItemDelegate removeEvent;

    public Item _item;

    public Image[] _itemImgList;

    public GameObject _goGemItem;
    public GameObject _goBox;

    public Text _itemName;
    public Text _txtTime;

    public Image _itemBg1;
    public Image _itemBg2;

    public Sprite _blueBg;
    public Sprite _whiteBg;

    public Sprite _goldBg;

    public override void Awake()
    {
        base.Awake();

        GameSceneClass._gUIItemRemovePopup = this;
        DontDestroyOnLoad(gameObject);
        _txtTime.gameObject.SetActive(false);
    }

    void SetRating(eRating _rating)
    {
        // Gems are coloured without a tier (-1). Other items use their equipment tier.
        if (_item.GetItemData().Type == "Gem")
        {
            _itemBg1.color = Util.GetRatingTextColor(_item.GetRating(), true, -1);
            _itemBg2.sprite = _whiteBg;
            _itemBg2.color = Util.GetRatingTextColor(_item.GetRating(), true, -1);
        }
        else
        {
            _itemBg1.color = Util.GetRatingTextColor(_item.GetRating(), false, DBLoader.GetEquipmentData(_item._iNo).Tier);
            _itemBg2.sprite = _whiteBg;
            _itemBg2.color = Util.GetRatingTextColor(_item.GetRating(), false, DBLoader.GetEquipmentData(_item._iNo).Tier);

        }

        SetTextColor(_rating);
    }

    void OnDisable()
    {

    }

    void SetTextColor(eRating _rating)
    {
        if (_item.GetItemData().Type == "Gem")
        {
            _itemName.color = Util.GetRatingTextColor(_item.GetRating(), true, -1);
        }
        else
        {
            _itemName.color = Util.GetRatingTextColor(_item.GetRating(), false, DBLoader.GetEquipmentData(_item._iNo).Tier);
        }
    }

    public void LayoutActive()
    {
        int iIdx = 0;

        // Item boxes use image slot 1 and the box object. Everything else uses slot 0 and gets
        // rating colours.
        if (_item.GetItemData().Type == "ItemBox")
        {
            _goBox.SetActive(true);
            _goGemItem.SetActive(false);
            iIdx = 1;
        }
        else
        {
            _goBox.SetActive(false);
            _goGemItem.SetActive(true);
            iIdx = 0;
            SetRating(_item.GetRating());
        }

        _itemImgList[iIdx].sprite = MGRes.instance.GetItemSprite(_item._iNo);

        if (_item._unknown)
        {
            // Unidentified items show as a black silhouette.
            _itemImgList[iIdx].color = Color.black;
        }
        else
        {
            _itemImgList[iIdx].color = Color.white;
        }

        _itemImgList[iIdx].SetNativeSize();

        if (Util.GetSystemLanguage() == "KOR")
        {

            _itemName.text = DBLoader.GetItemData(_item._iNo).NameKor;

        }
        else
        {
            _itemName.text = DBLoader.GetItemData(_item._iNo).NameEng;
        }
    }

    public void Init(Item item, RemoveItemDelegate onEnd)
    {
        _item = null;
        // Clearing first means a reused popup never calls an earlier caller's callback.
        removeEvent = null;

        gameObject.SetActive(true);
        _item = item;

        LayoutActive();

        removeEvent += onEnd;
    }

    public void OnClickRemove()
    {
        // Without a callback, the popup only plays the sound and closes.
        if (removeEvent != null)
        {
            removeEvent(_item);
        }

        MGSound._instance.playEff("00_gt_sfx_item_trash");

        OnClose();
    }

    public override void OnClose()
    {
        base.OnClose();
        // The click sound plays on every close, so removing plays both the trash and click sounds.
        MGSound._instance.playEff("fx_click_02");
    }
}
