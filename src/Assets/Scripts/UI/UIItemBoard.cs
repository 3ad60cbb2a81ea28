/*
 * Lists owned items in a paged storage grid, split by the equipment/gem tab and the storage page
 * tab. RefreshList runs again after every tab change, page change or removal.
 * StorageTabEnableSetting limits which pages can be picked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIItemBoard : MonoBehaviour
{
    public int _tabIdx = 0;//0:장비, 1:보석
    public int _storageTabIdx = 0;
    public Toggle[] _tab;
    public Toggle[] _storageTab;
    public UIEquipment _uiEquipment;
    public GameObject _goStoragePopup;
    public UIItemRow[] _rows;

    void Awake()
    {
        GameSceneClass._gUIItemBoard = this;
    }

    void OnEnable()
    {
        StorageTabEnableSetting();
        RefreshList();
    }

    //보유 아이템 중 현재 탭(장비/보석)의 것을 현재 보관함 페이지의 칸에 채운다
    public void RefreshList()
    {
        // Tab 1 keeps only gems; tab 0 keeps every other equipment type.
        List<Item> items = UserItemData._myItemList.FindAll(it => (it.GetEquipmentType() == eEquipment.Gem) == (_tabIdx == 1));
        int n = 0;
        foreach (UIItemRow row in _rows)
            n += row._slotList.Length;
        // Skips the earlier pages: with 10 cells per page, page 2 starts at item 20.
        n *= _storageTabIdx;
        foreach (UIItemRow row in _rows)
        {
            foreach (UIItemCell cell in row._slotList)
            {
                // Cells past the last item are hidden.
                cell.gameObject.SetActive(n < items.Count);
                if (n < items.Count)
                    cell.SetItem(items[n]);
                n++;
            }
        }
    }

    //확장된 보관함 탭과 다음 확장할 탭만 사용 가능
    public void StorageTabEnableSetting()
    {
        int cnt = _tabIdx == 0 ? UserItemData._itemStorageCnt : UserItemData._gemStorageCnt;
        for (int i = 0; i < _storageTab.Length; i++)
        {
            // E.g. 1 expanded storage leaves tabs 0 and 1 usable.
            _storageTab[i].interactable = i <= cnt;
        }
    }

    public void OnClickTab(int idx)
    {
        _tabIdx = idx;
        StorageTabEnableSetting();
        RefreshList();
    }

    //잠긴 탭을 누르면 확장 팝업, 보유한 탭은 그 페이지를 보여준다
    public void OnClickStorageTab(int idx)
    {
        _storageTabIdx = idx;
        _goStoragePopup.GetComponent<UIStorageSlotAdd>().Init();
        // The page is redrawn only if the storage popup is not active after its Init.
        if (!_goStoragePopup.activeSelf)
            RefreshList();
    }

    public void StoragePopupActive(bool active)
    {
        _goStoragePopup.SetActive(active);
    }

    public void Tutorial()
    {
        _tab[0].isOn = true;
    }

    public void CallBackRemoveItem(Item item)
    {
        // Removes the item, saves, then redraws so the grid matches the saved list.
        UserItemData._myItemList.Remove(item);
        UserItemData.SaveData();
        RefreshList();
    }
}
