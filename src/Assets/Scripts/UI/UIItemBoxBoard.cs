/*
 * Runs the key recharge timer and lets the player open item boxes with keys. Update counts down to
 * _keyEndTime and adds one key each time the countdown runs out. Opening a box removes it, adds
 * random items of its tier, spends a key and saves through AddKey.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class UIItemBoxBoard : MonoBehaviour
{
    public Text _txtKeyTime;
    public Text _txtKeyCnt;
    public List<UIItemBox> _boxList;

    void Awake()
    {
        GameSceneClass._gUIItemBoxBoard = this;
    }

    void OnEnable()
    {
        UpdateKey();
        UpdateCell();
    }

    //열쇠 충전 시간
    void Update()
    {
        // At the cap the timer is not advanced.
        if (UserItemData._keyCnt >= UserItemData.GetKeyMaxCnt())
        {
            _txtKeyTime.text = "MAX";
            return;
        }
        // A zero end time starts a new countdown of KeyCoolTime seconds.
        if (UserItemData._keyEndTime == 0)
            UserItemData._keyEndTime = Util.GetUnixTime() + DBLoader.itemEtcDts[0].KeyCoolTime;

        int remain = UserItemData._keyEndTime - Util.GetUnixTime();
        // Adds one key per expiry, and the next countdown is measured from the current time.
        if (remain <= 0)
        {
            UserItemData._keyEndTime = Util.GetUnixTime() + DBLoader.itemEtcDts[0].KeyCoolTime;
            AddKey(1);
            UpdateCell();
            return;
        }
        _txtKeyTime.text = Util.GetReplaceTime(remain);
    }

    public void UpdateKey()
    {
        _txtKeyCnt.text = string.Format("{0}/{1}", UserItemData._keyCnt, UserItemData.GetKeyMaxCnt());
    }

    public void AddKey(int cnt)
    {
        UserItemData._keyCnt += cnt;
        UserItemData.SaveData();
        UpdateKey();
    }

    //상자 열기 버튼은 상자가 있고 열쇠가 있을 때만
    public void UpdateCell()
    {
        for (int i = 0; i < _boxList.Count; i++)
        {
            // A box view is shown only for slots that have a box; e.g. 2 boxes shows views 0 and
            // 1.
            _boxList[i].gameObject.SetActive(i < UserItemData._myItemBoxList.Count);
            _boxList[i]._btnOpen.interactable = UserItemData._keyCnt > 0;
        }
    }

    //열쇠 하나로 상자를 연다: 상자의 등급에서 미확인 장비와 보석을 보관함에 넣는다
    public void OnClickOpen(int idx)
    {
        if (UserItemData._keyCnt <= 0)
            return;

        GDEItemBoxData boxData = DBLoader.GetItemBoxData(UserItemData._myItemBoxList[idx]._iNo);
        // idx must be a valid box position; the box data is read before the entry is removed.
        UserItemData._myItemBoxList.RemoveAt(idx);
        // Equipment is added unidentified; gems are added already known.
        AddItems(DBLoader.GetItemTierList(boxData.Tier), boxData.ItemCnt, true);
        AddItems(DBLoader.GetGemTierList(boxData.Tier), boxData.GemCnt, false);
        // AddKey saves UserItemData, which also stores the box removal and the new items.
        AddKey(-1);
        UpdateCell();
        GameSceneClass._gUIItemBoard.RefreshList();
    }

    void AddItems(List<GDEItemData> list, int cnt, bool unknown)
    {
        for (int i = 0; i < cnt; i++)
        {
            Item item = new Item();
            // Random.Range with ints excludes the upper bound, so any list entry can be picked;
            // the list must not be empty when cnt is above zero.
            item._iNo = list[Random.Range(0, list.Count)].Index;
            item._unknown = unknown;
            UserItemData._myItemList.Add(item);
        }
    }
}
