/*
 * Redraws each equipment cell that already holds an item by passing that item back to SetItem;
 * empty cells are left as they are.
 */
using UnityEngine;

public class UIEquipment : MonoBehaviour
{
    public UIItemCell[] _cellList;

    //장착 칸 갱신
    public void UpdateEquipment()
    {
        for (int i = 0; i < _cellList.Length; i++)
        {
            if (_cellList[i]._item != null)
                _cellList[i].SetItem(_cellList[i]._item);
        }
    }
}
