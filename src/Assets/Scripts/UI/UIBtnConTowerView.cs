/*
 * Orders the tower buttons under this object by _sortMode and moves them to match through their
 * sibling index. Each button's TowerData is found through its GameObject name. updateTowerGrid
 * refreshes every button before sorting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBtnConTowerView : MonoBehaviour
{
    public int _sortMode = 0;//0:장착, 1:레벨, 2:등급

    List<UIShowTowerBtn> GetBtns()
    {
        List<UIShowTowerBtn> list = new List<UIShowTowerBtn>();
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i).GetComponent<UIShowTowerBtn>());
        }
        return list;
    }

    static TowerData GetData(UIShowTowerBtn btn)
    {
        // Button names must be ePrefabs names that are keys in _myTowerData, or Enum.Parse or the
        // dictionary lookup throws.
        return UserData._myTowerData[(ePrefabs)Enum.Parse(typeof(ePrefabs), btn.gameObject.name)];
    }

    public void sortTowerListByEquip()
    {
        List<UIShowTowerBtn> list = GetBtns();
        list.Sort((a, b) =>
        {
            TowerData da = GetData(a);
            TowerData db = GetData(b);
            int ret = 0;
            if (_sortMode == 0)
                ret = (db._myDeckNum > 0).CompareTo(da._myDeckNum > 0);
            else if (_sortMode == 1)
                ret = db._myLv.CompareTo(da._myLv);
            else
                ret = db._starGrade.CompareTo(da._starGrade);
            // Ties fall back to ascending kind, so equal keys keep a fixed order.
            return ret != 0 ? ret : da._myKind.CompareTo(db._myKind);
        });
        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.SetSiblingIndex(i);
        }
    }

    public void initTowerView()
    {
        _sortMode = 0;
        sortTowerListByEquip();
    }

    public void updateTowerGrid()
    {
        refreshDeckCheckUi();
        sortTowerListByEquip();
    }

    public void refreshDeckCheckUi()
    {
        List<UIShowTowerBtn> list = GetBtns();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].updateTowerData();
        }
    }
}
